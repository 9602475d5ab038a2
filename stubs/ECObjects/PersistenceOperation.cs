// Stand-in for the EC object framework: the common operations on a repository file, by name.
using Bentley.ECSystem.Operations;

namespace Bentley.EC.Persistence.Operations
{
    public static class PersistenceOperation
    {
        public static readonly ECOperation RetrieveBackingFile = new RetrieveBackingFileOperation (null, true, false);
        public static readonly ECOperation ObtainLock = new ObtainLockOperation (false, true);
        public static readonly ECOperation Update = new UpdateOperation ();
    }
}

// Stand-in for the EC object framework: copies a repository file into the working directory.
using Bentley.ECSystem.Operations;

namespace Bentley.EC.Persistence.Operations
{
    public class RetrieveBackingFileOperation : ECOperation
    {
        public RetrieveBackingFileOperation (object conflictHandler, bool overwriteLocal, bool skipWhenSame)
        {
            OverwriteLocal = overwriteLocal;
        }

        public bool OverwriteLocal { get; private set; }
    }
}

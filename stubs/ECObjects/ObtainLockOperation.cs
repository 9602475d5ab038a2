// Stand-in for the EC object framework: locks (checks out) a repository file for the active user.
using Bentley.ECSystem.Operations;

namespace Bentley.EC.Persistence.Operations
{
    public class ObtainLockOperation : ECOperation
    {
        public ObtainLockOperation (bool stealLock, bool failIfLockedByOther)
        {
            FailIfLockedByOther = failIfLockedByOther;
        }

        public bool FailIfLockedByOther { get; private set; }
    }
}

// Stand-in for the EC object framework: the lock state of a repository file and who holds it, kept in an
// instance's extended data.
namespace Bentley.EC.Persistence.Operations
{
    public class LockDescriptor : Bentley.Collections.NamedValueAccessor<LockDescriptor, LockDescriptor>
    {
        public LockDescriptor (LockState currentState, bool activeUserHoldsLock, bool isLockedByOtherSession, string lockOwner)
        {
            CurrentState = currentState;
            ActiveUserHoldsLock = activeUserHoldsLock;
            LockOwner = lockOwner;
        }

        public LockState CurrentState { get; private set; }

        public bool ActiveUserHoldsLock { get; private set; }

        public string LockOwner { get; private set; }
    }
}

// Stand-in for the EC object framework: whether a repository file is locked (checked out).
namespace Bentley.EC.Persistence.Operations
{
    public enum LockState
    {
        NotLocked = 0,
        Locked = 1,
    }
}

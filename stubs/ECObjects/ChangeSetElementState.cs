// Stand-in for the EC object framework: what happened to an instance of a change set.
namespace Bentley.EC.Persistence
{
    public enum ChangeSetElementState
    {
        Unchanged,
        New,
        Modified,
        Deleted,
    }
}

// Stand-in for the EC object framework: what happened to an instance of a change set.
namespace Bentley.EC.Persistence
{
    public enum ChangeSetElementState
    {
        Unchanged,
        New,
        Modified,
        Deleted,
        /// <summary>Changed: the instance's values as they were when it was added are its baseline.</summary>
        Modified_BeginOnly,
        /// <summary>A record expanded from a change set into one instance's change.</summary>
        Expanded,
    }
}

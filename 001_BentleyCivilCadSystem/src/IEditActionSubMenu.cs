namespace Bentley.Civil.CadSystem
    {
    /// <summary>
    /// An edit action that opens a sub-menu: it takes its place in the parent menu by its priority, and holds its
    /// own edit actions, created and added as in the parent.
    /// </summary>
    public interface IEditActionSubMenu : IEditAction, IEditActionArray
        {
        }
    }

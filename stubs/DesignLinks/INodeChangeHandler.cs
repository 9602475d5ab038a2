// Stand-in for the design-links framework: what is told when nodes of a link tree change.
namespace Bentley.DesignLinks
{
    public interface INodeChangeHandler
    {
        /// <summary>The nodes of a stored tree changed (the tree was written again); events may be null.</summary>
        void OnNodeChange (ILinkTreeSpec treeSpec, ILinkTree tree, Bentley.DesignExplorer.ActionType action, INodeChangeEventArray events);
    }
}

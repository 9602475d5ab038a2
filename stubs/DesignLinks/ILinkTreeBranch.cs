// Stand-in for the design-links framework: a node holding children (a link set).
namespace Bentley.DesignLinks
{
    public interface ILinkTreeBranch : ILinkTreeNode
    {
        int GetChildCount ();
        ILinkTreeNode GetChild (int index);
        void AddChild (ILinkTreeNode child, int index);
    }
}

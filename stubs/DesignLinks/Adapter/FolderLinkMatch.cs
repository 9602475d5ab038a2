// Stand-in for the design-links framework: a match that accepts every node below a tree's root, for templates that
// filter a tree by the kind of its nodes.
namespace Bentley.DesignLinks.Adapter
{
    public class FolderLinkMatch : ILinkTreeNodeMatch
    {
        public bool Match (ILinkTreeNode node)
        {
            return null != node;
        }
    }
}

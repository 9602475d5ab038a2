// Stand-in for the design-links framework: a node of a link tree holding one link.
namespace Bentley.DesignLinks
{
    public class LinkTreeLeaf : LinkTreeNode, ILinkTreeLeaf
    {
        public LinkTreeLeaf (ILinkTree tree, ILink link, ILinkHandler handler, ILinkTreeBranch parent)
            : base (tree, link, handler, parent)
        {
        }
    }
}

// Stand-in for the design-links framework: a node holding one link.
namespace Bentley.DesignLinks
{
    public interface ILinkTreeLeaf : ILinkTreeNode
    {
        ILink GetLink ();
    }
}

// Stand-in for the design-links framework: tells which nodes a template applies to.
namespace Bentley.DesignLinks.Adapter
{
    public interface ILinkTreeNodeMatch
    {
        bool Match (ILinkTreeNode node);
    }
}

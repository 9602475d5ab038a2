// Stand-in for the design-links framework: the node changes one edit of a link tree made.
namespace Bentley.DesignLinks
{
    public interface INodeChangeEventArray
    {
    }
}

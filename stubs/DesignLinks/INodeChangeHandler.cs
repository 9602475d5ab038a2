// Stand-in for the design-links framework: what is told when nodes of a link tree change.
namespace Bentley.DesignLinks
{
    public interface INodeChangeHandler
    {
    }
}

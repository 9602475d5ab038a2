// Stand-in for the design-explorer framework: whether a node can be grouped when the tree is organized.
namespace Bentley.DesignExplorer
{
    public interface IOrganizerHandler
    {
        bool CanBeOrganized (NavigatorNode nodeIn);
    }
}

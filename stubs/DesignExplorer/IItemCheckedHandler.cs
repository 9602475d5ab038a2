// Stand-in for the design-explorer framework: what tells whether a node's check box is ticked.
namespace Bentley.DesignExplorer
{
    public interface IItemCheckedHandler
    {
        bool IsChecked (NavigatorNode nodeIn);
    }
}

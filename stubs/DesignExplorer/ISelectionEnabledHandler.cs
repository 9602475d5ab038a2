// Stand-in for the design-explorer framework: what tells whether a node can be selected.
namespace Bentley.DesignExplorer
{
    public interface ISelectionEnabledHandler
    {
        bool IsSelectionEnabled (NavigatorNode nodeIn);
    }
}

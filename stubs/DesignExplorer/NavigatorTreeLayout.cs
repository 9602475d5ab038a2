// Stand-in for the design-explorer framework: how a navigator tree shows its nodes.
namespace Bentley.DesignExplorer
{
    public enum NavigatorTreeLayout
    {
        Tree = 0,
        Tabular = 1,
        OneColumn = Tree,
        TwoColumn = Tabular,
    }
}

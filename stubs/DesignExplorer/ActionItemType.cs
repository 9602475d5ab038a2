// Stand-in for the design-explorer framework: where an action shows.
namespace Bentley.DesignExplorer
{
    public enum ActionItemType
    {
        TopMenu = 0,
        SubMenu = 1,
    }
}

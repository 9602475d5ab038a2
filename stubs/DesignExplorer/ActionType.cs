// Stand-in for the design-explorer framework: what an action does when picked.
namespace Bentley.DesignExplorer
{
    public enum ActionType
    {
        Function = 0,
        SubMenu = 1,
        Command = 2,
        Keyin = 3,
    }
}

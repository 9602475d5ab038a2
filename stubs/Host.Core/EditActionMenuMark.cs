// Stand-in for the host program: the mark shown beside an edit action's menu item.
namespace Bentley.Ustn
{
    public enum EditActionMenuMark
    {
        None = 0,
        ToggleOut = 1,
        ToggleIn = 2,
        RadioOut = 3,
        RadioIn = 4,
    }
}

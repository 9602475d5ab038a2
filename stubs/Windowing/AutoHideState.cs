// Stand-in for the windowing/docking framework: the auto-hide states of a panel.
namespace Bentley.Windowing
{
    public enum AutoHideState
    {
        Pinned = 0,
        Collapsed = 1,
        Expanded = 2,
        AutoExpanded = 3,
    }
}

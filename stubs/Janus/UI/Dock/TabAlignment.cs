// Stand-in for the Janus docking panels: the side of a group's tabs.
namespace Janus.Windows.UI.Dock
{
    public enum TabAlignment
    {
        Default, Top, Bottom, Left, Right
    }
}

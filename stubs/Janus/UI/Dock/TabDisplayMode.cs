// Stand-in for the Janus docking panels: what an auto-hidden panel's tab shows.
namespace Janus.Windows.UI.Dock
{
    public enum TabDisplayMode
    {
        Default, Icon, Text, IconAndText
    }
}

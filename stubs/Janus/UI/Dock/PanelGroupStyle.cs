// Stand-in for the Janus docking panels: how a group shows its panels.
namespace Janus.Windows.UI.Dock
{
    public enum PanelGroupStyle
    {
        Default, Tab, HorizontalTiles, VerticalTiles, Tabbed, TabGroup, Document, OutlookNavBar
    }
}

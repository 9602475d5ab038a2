// Stand-in for the Janus docking panels: the caption bar of a panel.
namespace Janus.Windows.UI.Dock
{
    public enum PanelCaptionStyle
    {
        Default, None, VS,
        VS2003
    }
}

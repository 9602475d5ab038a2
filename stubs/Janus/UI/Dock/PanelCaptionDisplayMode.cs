// Stand-in for the Janus docking panels: the buttons on a panel caption.
namespace Janus.Windows.UI.Dock
{
    public enum PanelCaptionDisplayMode
    {
        Default, AutoHideButton, CloseButton
    }
}

// Stand-in for the Janus docking panels: what a double click on a caption does.
namespace Janus.Windows.UI.Dock
{
    public enum CaptionDoubleClickAction
    {
        Default, None, Maximize, Float
    }
}

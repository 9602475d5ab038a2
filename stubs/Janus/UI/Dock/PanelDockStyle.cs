// Stand-in for the Janus controls: the side a docking panel is docked to.
namespace Janus.Windows.UI.Dock
{
    public enum PanelDockStyle
    {
        Left, Right, Top, Bottom, Fill
    }
}

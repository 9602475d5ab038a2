// Stand-in for the Janus controls: whether a docking panel is docked, floating or auto-hidden.
namespace Janus.Windows.UI.Dock
{
    public enum PanelDockState
    {
        Docked, Floating, AutoHide
    }
}

// Stand-in for the Janus controls: a group of docking panels.
namespace Janus.Windows.UI.Dock
{
    public class UIPanelGroup : UIPanelBase
    {
    }
}

// Stand-in for the Janus controls: a docking panel.
namespace Janus.Windows.UI.Dock
{
    public class UIPanel : UIPanelBase
    {
    }
}

// Stand-in for the UI control library: the plain look of a group panel (the stand-in draws with WinForms defaults).
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class StandardGroupPanelRenderer
    {
    }
}

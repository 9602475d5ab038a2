// Stand-in for the UI control library: the minimal group-box look of a group panel (the stand-in draws with WinForms defaults).
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public class MinimalGroupBoxRenderer : StandardGroupPanelRenderer
    {
    }
}

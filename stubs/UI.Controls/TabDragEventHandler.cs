// Stand-in for the UI control library: the handler of a TabCtl's TabDrag event.
namespace Bentley.UI.Controls.WinForms.TabControl
{
    public delegate void TabDragEventHandler (object sender, TabDragEventArgs e);
}

// Stand-in for the UI control library: the handler of a TabCtl's TabChange event.
namespace Bentley.UI.Controls.WinForms.TabControl
{
    public delegate void TabChangeEventHandler (object sender, TabChangeEventArgs e);
}

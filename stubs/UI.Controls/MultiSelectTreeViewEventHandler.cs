// Stand-in for the UI control library: handler of MultiSelectTreeView's MultiSelectAdd / MultiSelectRemove.
namespace Bentley.UI.Controls.WinForms
{
    public delegate void MultiSelectTreeViewEventHandler (object sender, MultiSelectTreeViewEventArgs e);
}

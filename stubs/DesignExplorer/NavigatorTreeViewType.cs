// Stand-in for the UI control library (design-explorer framework's tree): how the tree lays out its nodes.
namespace Bentley.UI.Controls.WinForms
{
    public enum NavigatorTreeViewType
    {
        Tree = 0,
        Flat = 1,
    }
}

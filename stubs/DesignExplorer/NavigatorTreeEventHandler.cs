// Stand-in for the UI control library (design-explorer framework's tree): a tree event.
namespace Bentley.UI.Controls.WinForms
{
    public delegate void NavigatorTreeEventHandler (object sender, NavigatorTreeEventArgs e);
}

// Stand-in for the UI control library: handler of a click on a group panel's header.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public delegate void HeaderClickDelegate (GroupHeader sender, HeaderClickEventArgs e);
}

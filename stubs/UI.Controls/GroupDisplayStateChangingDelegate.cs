// Stand-in for the UI control library: handler called before a group panel opens or closes.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public delegate void GroupDisplayStateChangingDelegate (GroupPanel sender, GroupDisplayStateChangingEventArgs e);
}

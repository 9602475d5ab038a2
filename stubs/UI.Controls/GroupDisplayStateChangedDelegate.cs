// Stand-in for the UI control library: handler of a group panel's open/close change.
namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public delegate void GroupDisplayStateChangedDelegate (GroupPanel sender, GroupDisplayStateChangedEventArgs e);
}

// Stand-in for the UI control library: handler of a control's request for its pop-up menu.
namespace Bentley.UI.Controls.WinForms
{
    public delegate void PopupMenuRequested (object sender, PopupMenuRequestedEventArgs args);
}

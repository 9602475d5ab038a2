// Stand-in for the UI control library: handler of a click on a history tab's pop-up arrow.
namespace Bentley.UI.Controls.WinForms.HistoryTab
{
    public delegate void HistoryTabPopupMenuRequestedDelegate<T> (object sender, HistoryTabPopupMenuRequestedEventArgs<T> args) where T : HistoryEntry;
}

// Stand-in for the UI control library: handler of a click on a history tab.
namespace Bentley.UI.Controls.WinForms.HistoryTab
{
    public delegate void HistoryTabClickedDelegate<T> (object sender, HistoryTabClickedEventArgs<T> args) where T : HistoryEntry;
}

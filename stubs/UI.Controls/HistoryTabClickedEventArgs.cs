// Stand-in for the UI control library: a tab of a history tab strip was clicked.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.HistoryTab
{
    public class HistoryTabClickedEventArgs<T> : System.EventArgs where T : HistoryEntry
    {
        public HistoryTabClickedEventArgs (T historyEntry, MouseButtons mouseButtons)
        {
            HistoryEntry = historyEntry;
            MouseButtons = mouseButtons;
        }

        public T HistoryEntry { get; private set; }
        public MouseButtons MouseButtons { get; private set; }
    }
}

// Stand-in for the UI control library: the pop-up arrow of a history tab was clicked.
using System.Drawing;

namespace Bentley.UI.Controls.WinForms.HistoryTab
{
    public class HistoryTabPopupMenuRequestedEventArgs<T> : System.EventArgs where T : HistoryEntry
    {
        public HistoryTabPopupMenuRequestedEventArgs (T historyEntry, Rectangle popupIndicatorBounds)
        {
            HistoryEntry = historyEntry;
            PopupIndicatorBounds = popupIndicatorBounds;
        }

        public T HistoryEntry { get; private set; }
        /// <summary>Set by a handler that will call OnPopupClosedHandler when its pop-up closes.</summary>
        public bool WillBeNotifiedOnClose { get; set; }
        /// <summary>To be called when the handler's pop-up closes (the tab stops showing pressed).</summary>
        public System.EventHandler OnPopupClosedHandler { get; set; }
        /// <summary>The arrow's bounds in screen coordinates.</summary>
        public Rectangle PopupIndicatorBounds { get; private set; }
    }
}

// Stand-in for the UI control library: one tab of a history tab strip: its text, icon and whether it shows a
// pop-up arrow.
using System.Drawing;

namespace Bentley.UI.Controls.WinForms.HistoryTab
{
    public class HistoryEntry
    {
        public HistoryEntry (string text, Image icon, bool showPopupMenuIndicator)
        {
            Text = text;
            Icon = icon;
            ShowPopupMenuIndicator = showPopupMenuIndicator;
        }

        public string Text { get; private set; }
        public Image Icon { get; private set; }
        public bool ShowPopupMenuIndicator { get; private set; }
    }
}

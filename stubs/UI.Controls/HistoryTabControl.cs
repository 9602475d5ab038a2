// Stand-in for the UI control library: a strip of tabs, one per history entry, left to right (a breadcrumb). A
// click on a tab raises HistoryTabClicked; a click on a tab's pop-up arrow raises HistoryTabPopupMenuRequested.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms.HistoryTab
{
    public class HistoryTabControl<T> : FlowLayoutPanel where T : HistoryEntry
    {
        private const int ARROW_WIDTH = 12;
        private readonly List<T> m_entries = new List<T> ();

        public HistoryTabControl ()
        {
            FlowDirection = FlowDirection.LeftToRight;
            WrapContents = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Dock = DockStyle.Top;
        }

        /// <summary>Mono applies no AutoSize to a strip its parent places by hand: it takes its tabs' height here.</summary>
        protected override void OnLayout (LayoutEventArgs levent)
        {
            base.OnLayout (levent);
            if (AutoSize)
                Height = PreferredSize.Height;
        }

        public int TabMinimumWidth { get; set; }

        /// <summary>The entries, first tab first.</summary>
        public IList<T> HistoryEntries
        {
            get { return m_entries.AsReadOnly (); }
        }

        public event HistoryTabClickedDelegate<T> HistoryTabClicked;
        public event HistoryTabPopupMenuRequestedDelegate<T> HistoryTabPopupMenuRequested;

        /// <summary>Puts the entry in front of the others.</summary>
        public void PushHistoryEntryAtHead (T entry)
        {
            m_entries.Insert (0, entry);
            Control tab = CreateTab (entry);
            Controls.Add (tab);
            Controls.SetChildIndex (tab, 0);
        }

        /// <summary>Removes every entry.</summary>
        public void PopHistoryEntries ()
        {
            m_entries.Clear ();
            while (Controls.Count > 0)
            {
                Control tab = Controls[0];
                Controls.RemoveAt (0);
                tab.Dispose ();
            }
        }

        private Control CreateTab (T entry)
        {
            Label tab = new Label ();
            tab.AutoSize = false;
            tab.Text = entry.Text;
            tab.Image = entry.Icon;
            tab.ImageAlign = ContentAlignment.MiddleLeft;
            tab.TextAlign = ContentAlignment.MiddleRight;
            tab.BorderStyle = BorderStyle.FixedSingle;
            tab.Tag = entry;
            int iconWidth = null == entry.Icon ? 0 : entry.Icon.Width + 2;
            int arrowWidth = entry.ShowPopupMenuIndicator ? ARROW_WIDTH : 0;
            tab.Padding = new Padding (0, 0, arrowWidth, 0);
            tab.Size = new Size (Math.Max (TabMinimumWidth, TextRenderer.MeasureText (entry.Text ?? string.Empty, Font).Width + iconWidth + arrowWidth + 8), Font.Height + 8);
            tab.Paint += (s, e) =>
            {
                if (!entry.ShowPopupMenuIndicator)
                    return;
                int x = tab.Width - ARROW_WIDTH / 2 - 1, y = tab.Height / 2;
                e.Graphics.FillPolygon (SystemBrushes.ControlText, new[] { new Point (x - 3, y - 1), new Point (x + 3, y - 1), new Point (x, y + 2) });
            };
            tab.MouseUp += (s, e) => OnTabMouseUp (tab, entry, e);
            return tab;
        }

        private void OnTabMouseUp (Control tab, T entry, MouseEventArgs e)
        {
            if (entry.ShowPopupMenuIndicator && MouseButtons.Left == e.Button && e.X >= tab.Width - ARROW_WIDTH)
            {
                Rectangle arrow = tab.RectangleToScreen (new Rectangle (tab.Width - ARROW_WIDTH, 0, ARROW_WIDTH, tab.Height));
                if (null != HistoryTabPopupMenuRequested)
                    HistoryTabPopupMenuRequested (this, new HistoryTabPopupMenuRequestedEventArgs<T> (entry, arrow));
                return;
            }
            if (null != HistoryTabClicked)
                HistoryTabClicked (this, new HistoryTabClickedEventArgs<T> (entry, e.Button));
        }
    }
}

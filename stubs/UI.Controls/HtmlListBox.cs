// Stand-in for the UI control library: an owner-drawn list box whose items' text (ToString) is simple HTML; the
// <a ... info="..."> spans are drawn as links and a click on one raises LinkClicked (right click: LinkRightClicked).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class HtmlListBox : ListBox
    {
        public class LinkClickedEventArgs : EventArgs
        {
            public LinkClickedEventArgs (string info, string linkText, int x, int y)
            {
                Info = info;
                LinkText = linkText;
                X = x;
                Y = y;
            }

            public string Info { get; private set; }
            public string LinkText { get; private set; }
            public int X { get; private set; }
            public int Y { get; private set; }
        }

        public delegate void HtmlListBoxLinkClickedEventHandler (object sender, LinkClickedEventArgs e);

        public event HtmlListBoxLinkClickedEventHandler LinkClicked;
        public event HtmlListBoxLinkClickedEventHandler LinkRightClicked;

        private static readonly Regex s_part = new Regex ("<a\\b(?<attrs>[^>]*)>(?<link>.*?)</a>|<[^>]+>|[^<]+", RegexOptions.Singleline);
        private static readonly Regex s_info = new Regex ("info=\"(?<info>[^\"]*)\"");

        public HtmlListBox ()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
            LinkColor = Color.Blue;
            HighlightColor = SystemColors.Highlight;
        }

        public Color LinkColor { get; set; }
        public Color HighlightColor { get; set; }
        public int Indent { get; set; }

        public void ResetHorizontalScrollBar ()
        {
            HorizontalExtent = 0;
        }

        private struct Span
        {
            public string Text;
            public string Info;
        }

        private static List<Span> Parse (string html)
        {
            List<Span> spans = new List<Span> ();
            foreach (Match m in s_part.Matches (html ?? ""))
            {
                if (m.Groups["link"].Success)
                {
                    Match info = s_info.Match (m.Groups["attrs"].Value);
                    spans.Add (new Span { Text = Regex.Replace (m.Groups["link"].Value, "<[^>]+>", ""), Info = info.Success ? info.Groups["info"].Value : "" });
                }
                else if (!m.Value.StartsWith ("<", StringComparison.Ordinal))
                    spans.Add (new Span { Text = System.Net.WebUtility.HtmlDecode (m.Value) });
            }
            return spans;
        }

        protected override void OnDrawItem (DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
                return;
            bool selected = (e.State & DrawItemState.Selected) != 0;
            using (Brush back = new SolidBrush (selected ? HighlightColor : BackColor))
                e.Graphics.FillRectangle (back, e.Bounds);
            float x = e.Bounds.X + Indent;
            foreach (Span span in Parse (Convert.ToString (Items[e.Index])))
            {
                Font font = null == span.Info ? Font : new Font (Font, FontStyle.Underline);
                TextRenderer.DrawText (e.Graphics, span.Text, font, new Point ((int)x, e.Bounds.Y), null == span.Info ? ForeColor : LinkColor, TextFormatFlags.NoPadding);
                x += TextRenderer.MeasureText (e.Graphics, span.Text, font, Size.Empty, TextFormatFlags.NoPadding).Width;
            }
        }

        /// <summary>The link under the point in the item at that point; null when there is none.</summary>
        private LinkClickedEventArgs LinkAt (int x, int y)
        {
            int index = IndexFromPoint (x, y);
            if (index < 0 || index >= Items.Count)
                return null;
            float left = GetItemRectangle (index).X + Indent;
            using (Graphics g = CreateGraphics ())
                foreach (Span span in Parse (Convert.ToString (Items[index])))
                {
                    float width = TextRenderer.MeasureText (g, span.Text, Font, Size.Empty, TextFormatFlags.NoPadding).Width;
                    if (null != span.Info && x >= left && x < left + width)
                        return new LinkClickedEventArgs (span.Info, span.Text, x, y);
                    left += width;
                }
            return null;
        }

        protected override void OnMouseUp (MouseEventArgs e)
        {
            base.OnMouseUp (e);
            LinkClickedEventArgs link = LinkAt (e.X, e.Y);
            if (null == link)
                return;
            if (e.Button == MouseButtons.Left && null != LinkClicked)
                LinkClicked (this, link);
            else if (e.Button == MouseButtons.Right && null != LinkRightClicked)
                LinkRightClicked (this, link);
        }
    }
}

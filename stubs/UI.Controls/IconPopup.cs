// Stand-in for the UI control library: an icon button with a drop-down arrow at its right: a click on the button
// raises ButtonClick, a click on the arrow raises DropDownClick (the handler shows its pop-up).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class IconPopup : IconToggle
    {
        private const int ARROW_WIDTH = 12;

        public IconPopup (Size iconSize) : base (iconSize)
        {
            AutoCheck = false;
        }

        public DividerDrawOption DividerDrawOption { get; set; }

        public StringAlignment ButtonTextAlignment { get; set; }

        /// <summary>Draws the arrow pointing left (for pop-ups that open to the left).</summary>
        public bool MirrorPopupMenuArrow { get; set; }

        public PresentationMode PresentationMode { get; set; }

        public bool UseDarkGrayIcon { get; set; }

        /// <summary>Whether the pop-up the arrow opened is showing (set by the pop-up's owner through RegisterPopupMenu).</summary>
        public bool IsPopupOpen
        {
            get { return m_isPopupMenuOpen; }
            set { m_isPopupMenuOpen = value; Invalidate (); }
        }

        public event EventHandler ButtonClick;
        public event EventHandler DropDownClick;

        protected override void OnMouseUp (MouseEventArgs e)
        {
            base.OnMouseUp (e);
            if (MouseButtons.Left != e.Button || !Enabled)
                return;
            EventHandler handler = e.X >= Width - ARROW_WIDTH ? DropDownClick : ButtonClick;
            if (null != handler)
                handler (this, EventArgs.Empty);
        }

        public override Size GetPreferredSize (Size proposedSize)
        {
            Size size = base.GetPreferredSize (proposedSize);
            return new Size (size.Width + ARROW_WIDTH, size.Height);
        }

        protected override void OnPaint (PaintEventArgs e)
        {
            base.OnPaint (e);
            int x = Width - ARROW_WIDTH / 2 - 1, y = Height / 2;
            e.Graphics.FillPolygon (SystemBrushes.ControlText, new[] { new Point (x - 3, y - 1), new Point (x + 3, y - 1), new Point (x, y + 2) });
            if (DividerDrawOption.AlwaysDraw == DividerDrawOption || (DividerDrawOption.WhenMouseOver == DividerDrawOption && IsMouseOver))
                e.Graphics.DrawLine (SystemPens.ControlDark, Width - ARROW_WIDTH, 2, Width - ARROW_WIDTH, Height - 3);
        }
    }
}

// Stand-in for the UI control library: a panel that draws a one-pixel border in its border colour.
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class BorderedPanel : Panel
    {
        private Color m_borderColor = SystemColors.ControlDark;

        public BorderedPanel ()
        {
            Padding = new Padding (1);
        }

        public Color BorderColor
        {
            get { return m_borderColor; }
            set { m_borderColor = value; Invalidate (); }
        }

        /// <summary>Width of the border on every side; the per-side widths below draw over it.</summary>
        public int BorderWidth { get; set; } = 1;
        public Color BorderLeftColor { get; set; } = SystemColors.ControlDark;
        public int BorderLeftWidth { get; set; }
        public Color BorderRightColor { get; set; } = SystemColors.ControlDark;
        public int BorderRightWidth { get; set; }
        public Color BorderTopColor { get; set; } = SystemColors.ControlDark;
        public Color BorderBottomColor { get; set; } = SystemColors.ControlDark;

        protected override void OnPaint (PaintEventArgs e)
        {
            base.OnPaint (e);
            if (BorderWidth > 0)
                using (Pen pen = new Pen (m_borderColor, BorderWidth))
                    e.Graphics.DrawRectangle (pen, 0, 0, Width - 1, Height - 1);
            if (BorderLeftWidth > 0)
                using (Brush brush = new SolidBrush (BorderLeftColor))
                    e.Graphics.FillRectangle (brush, 0, 0, BorderLeftWidth, Height);
            if (BorderRightWidth > 0)
                using (Brush brush = new SolidBrush (BorderRightColor))
                    e.Graphics.FillRectangle (brush, Width - BorderRightWidth, 0, BorderRightWidth, Height);
        }
    }
}

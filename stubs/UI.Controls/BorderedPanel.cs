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

        protected override void OnPaint (PaintEventArgs e)
        {
            base.OnPaint (e);
            using (Pen pen = new Pen (m_borderColor))
                e.Graphics.DrawRectangle (pen, 0, 0, Width - 1, Height - 1);
        }
    }
}

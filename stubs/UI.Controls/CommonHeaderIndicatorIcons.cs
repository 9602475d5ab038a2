// Stand-in for the UI control library: the small layout buttons drawn in group headers (icons, list, panels).
using System.Drawing;

namespace Bentley.UI.Controls.WinForms.GroupPanel
{
    public static class CommonHeaderIndicatorIcons
    {
        /// <summary>A 2x2 grid of squares.</summary>
        public static void PaintIconIndicator (Rectangle rect, Graphics graphics, bool isActive, Color strokeColor, Color shadowColor, Color outlineColor)
        {
            PaintFrame (rect, graphics, isActive, outlineColor);
            int w = (rect.Width - 6) / 2, h = (rect.Height - 6) / 2;
            using (Brush brush = new SolidBrush (strokeColor))
            {
                graphics.FillRectangle (brush, rect.X + 2, rect.Y + 2, w, h);
                graphics.FillRectangle (brush, rect.X + 4 + w, rect.Y + 2, w, h);
                graphics.FillRectangle (brush, rect.X + 2, rect.Y + 4 + h, w, h);
                graphics.FillRectangle (brush, rect.X + 4 + w, rect.Y + 4 + h, w, h);
            }
        }

        /// <summary>Three lines, each with a dot before it.</summary>
        public static void PaintListIndicator (Rectangle rect, Graphics graphics, bool isActive, Color strokeColor, Color shadowColor, Color outlineColor)
        {
            PaintFrame (rect, graphics, isActive, outlineColor);
            using (Pen pen = new Pen (strokeColor))
            using (Pen shadow = new Pen (shadowColor))
            {
                for (int i = 1; i <= 3; ++i)
                {
                    int y = rect.Y + i * rect.Height / 4;
                    graphics.DrawLine (pen, rect.X + 2, y, rect.X + 3, y);
                    graphics.DrawLine (pen, rect.X + 5, y, rect.Right - 3, y);
                    graphics.DrawLine (shadow, rect.X + 5, y + 1, rect.Right - 3, y + 1);
                }
            }
        }

        /// <summary>A wide bar over a row of squares.</summary>
        public static void PaintPanelIndicator (Rectangle rect, Graphics graphics, bool isActive, Color strokeColor, Color shadowColor, Color outlineColor)
        {
            PaintFrame (rect, graphics, isActive, outlineColor);
            using (Brush brush = new SolidBrush (strokeColor))
            {
                graphics.FillRectangle (brush, rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height / 3);
                int side = (rect.Width - 8) / 3;
                for (int i = 0; i < 3; ++i)
                    graphics.FillRectangle (brush, rect.X + 2 + i * (side + 2), rect.Bottom - side - 2, side, side);
            }
        }

        private static void PaintFrame (Rectangle rect, Graphics graphics, bool isActive, Color outlineColor)
        {
            if (!isActive)
                return;
            using (Pen pen = new Pen (outlineColor))
                graphics.DrawRectangle (pen, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }
    }
}

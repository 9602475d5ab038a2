// Stand-in for the UI control library: layout helpers for WinForms control trees.
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public static class ControlUtilities
    {
        /// <summary>Sets AutoSize on the control and every control under it.</summary>
        public static void RecursivelySetAutoSize (Control control, bool autoSize)
        {
            control.AutoSize = autoSize;
            foreach (Control child in control.Controls)
                RecursivelySetAutoSize (child, autoSize);
        }

        /// <summary>A copy of the padding with the given sides replaced (null keeps a side).</summary>
        public static Padding MutatePadding (Padding padding, int? left, int? top, int? right, int? bottom)
        {
            return new Padding (left ?? padding.Left, top ?? padding.Top, right ?? padding.Right, bottom ?? padding.Bottom);
        }

        /// <summary>Fixes the control's height: minimum, maximum and current height all become the given value.</summary>
        public static void SetFixedHeight (Control control, int height)
        {
            control.MinimumSize = new System.Drawing.Size (control.MinimumSize.Width, height);
            control.MaximumSize = new System.Drawing.Size (control.MaximumSize.Width, height);
            control.Height = height;
        }
    }
}

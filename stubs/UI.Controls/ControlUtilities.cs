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

        /// <summary>A copy of the size with the given dimensions replaced (null keeps a dimension).</summary>
        public static System.Drawing.Size MutateSize (System.Drawing.Size size, int? width, int? height)
        {
            return new System.Drawing.Size (width ?? size.Width, height ?? size.Height);
        }

        /// <summary>Suspends layout of the control and every control under it.</summary>
        public static void RecursiveSuspendLayout (Control control)
        {
            control.SuspendLayout ();
            foreach (Control child in control.Controls)
                RecursiveSuspendLayout (child);
        }

        /// <summary>Resumes layout of the control and every control under it, innermost first; performLayout lays them out now.</summary>
        public static void RecursiveResumeLayout (Control control, bool performLayout)
        {
            foreach (Control child in control.Controls)
                RecursiveResumeLayout (child, performLayout);
            control.ResumeLayout (performLayout);
        }

        /// <summary>Resumes layout of the control and every control under it and lays them out.</summary>
        public static void RecursiveResumeLayout (Control control)
        {
            RecursiveResumeLayout (control, true);
        }

        /// <summary>Disposes the control the reference holds (if any) and sets the reference to null.</summary>
        public static void DisposeAndNullControl<T> (ref T control) where T : Control
        {
            if (null != control)
                control.Dispose ();
            control = null;
        }

        /// <summary>The smallest rectangle holding all the rectangles; empty for none.</summary>
        public static System.Drawing.Rectangle RectangleUnion (System.Collections.Generic.IEnumerable<System.Drawing.Rectangle> rectangles)
        {
            System.Drawing.Rectangle? union = null;
            foreach (System.Drawing.Rectangle rect in rectangles)
                union = union.HasValue ? System.Drawing.Rectangle.Union (union.Value, rect) : rect;
            return union ?? System.Drawing.Rectangle.Empty;
        }

        /// <summary>Fixes the control's width: minimum, maximum and current width all become the given value.</summary>
        public static void SetFixedWidth (this Control control, int width)
        {
            control.MinimumSize = new System.Drawing.Size (width, control.MinimumSize.Height);
            control.MaximumSize = new System.Drawing.Size (width, control.MaximumSize.Height);
            control.Width = width;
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

using Bentley.Ustn;
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Bentley.ViewAttributesDialog.Core
{
    sealed class HudMarkersPopupHostForm : Form
    {
        // =====================================================================================
        // Constructor
        // =====================================================================================
        public HudMarkersPopupHostForm()
        {
            try
            {
                // We cannot have a control box for the popup.
                ControlBox = false;

                // Use a thin, fixed border.
                FormBorderStyle = FormBorderStyle.FixedSingle;
                Margin = new Padding(0);
                const int BOOKMARK_INDENT = 16;
                // The extra bottom padding leaves room for the size grip drawn in the bottom-right
                // corner.
                Padding = new Padding(2, 2, 2, BOOKMARK_INDENT+2);
                ResizeRedraw = true;
                SizeGripStyle = SizeGripStyle.Show;

                // Don't show it in the task-bar.
                ShowInTaskbar = false;
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        private static int SIZE_GRIP_SIZE = 16;

        // =====================================================================================
        // Protected Member Functions
        // =====================================================================================
        Rectangle ComputeSizeGripRect()
        {
            // The grip is a 16 × 16 square in the client area's bottom-right corner.
            Rectangle bottomRight = ClientRectangle;

            return new Rectangle(bottomRight.Right - SIZE_GRIP_SIZE,
                                 bottomRight.Bottom - SIZE_GRIP_SIZE,
                                 SIZE_GRIP_SIZE, SIZE_GRIP_SIZE);
        }

        protected override sealed void WndProc(ref Message m)
        {
            // Handle the WM_NCHITTEST message for the form.
            if ((0x84 /*WM_NCHITTEST*/) == m.Msg)
            {
                // Determine if the point is within the grip.
                Point pt = new Point(unchecked((int)m.LParam.ToInt64()));
                Point relativePt = PointToClient(pt);
                Rectangle gripRect = ComputeSizeGripRect();
                if (gripRect.Contains(relativePt))
                {
                    // Report the bottom-right sizing border so the form can be resized from the grip.
                    const int HTBOTTOMRIGHT = 17;
                    // Reporting HTBOTTOMRIGHT lets Windows treat the painted grip as a resize
                    // corner even though the border is fixed.
                    m.Result = new System.IntPtr(HTBOTTOMRIGHT /*NON CLIENT AREA*/);
                    return;
                }
            }

            // Otherwise, let the base form deal with it.
            base.WndProc(ref m);
        }

        protected override sealed void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Draw the size grip.
            Rectangle gripRect = ComputeSizeGripRect();
            // Falls back to the classic grip when visual styles are not available.
            if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported)
            {
                System.Windows.Forms.VisualStyles.VisualStyleRenderer renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(System.Windows.Forms.VisualStyles.VisualStyleElement.Status.Gripper.Normal);
                renderer.DrawBackground(e.Graphics, gripRect);
            }
            else
            {
                Color backgroundColor = this.BackColor;
                ControlPaint.DrawSizeGrip(e.Graphics, backgroundColor, gripRect);
            }
        }
    }
}

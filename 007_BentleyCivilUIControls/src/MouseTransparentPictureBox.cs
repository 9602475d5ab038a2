/*
 * Paints itself as a push button around its image when tagged with a LockablePropertyGridRow whose
 * border is not FixedSingle. The mouse handlers track the pressed and hover states for that
 * drawing. When Clickable and showing an image, a press swaps the back color to the highlight
 * color until release. Hit testing defers to the parent: if the parent implements
 * IMouseTransparent and reports true, WndProc marks the control transparent for the message it
 * checks.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Bentley.UI.Controls.PropertyGrid;

namespace Bentley.Civil.UI.Controls
{
    [ToolboxItem(false)]
    public class MouseTransparentPictureBox : System.Windows.Forms.PictureBox, IMouseTransparent
    {
        /// <summary>
        /// Clickable
        /// </summary>
        private bool m_clickable = false;
        public bool Clickable
        {
            get { return m_clickable; }
            set { m_clickable = value; }
        }

        private Color m_prevBackColor;
        /// <summary>
        /// Set only by a press on a clickable box that has an image. It drives the Pressed paint
        /// state and tells OnMouseUp whether m_prevBackColor holds a saved color to restore.
        /// </summary>
        private bool m_down = false;
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (m_clickable && Image != null)
            {
                m_down = true;
                m_prevBackColor = BackColor;
                BackColor = Color.FromKnownColor(KnownColor.Highlight);
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_down)
            {
                BackColor = m_prevBackColor;
            }
            m_down = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            LockablePropertyGridRow row = this.Tag as LockablePropertyGridRow;
            if (row != null && row.BorderStyle != BorderStyle.FixedSingle)
            {
                // Invalidate to make border go away
                Invalidate();
            }
        }

        /// <summary>
        /// Repainting on enter and leave lets OnPaint switch between the Hot and Normal states.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            LockablePropertyGridRow row = this.Tag as LockablePropertyGridRow;
            if (row != null && row.BorderStyle != BorderStyle.FixedSingle)
            {
                // Invalidate to make border visible
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            LockablePropertyGridRow row = this.Tag as LockablePropertyGridRow;
            if (row != null && row.BorderStyle != BorderStyle.FixedSingle)
            {
                Rectangle r;

                // Disabled remains when the control is disabled. Otherwise Pressed wins over Hot,
                // and Hot needs the cursor inside the control's screen rectangle.
                System.Windows.Forms.VisualStyles.PushButtonState state = System.Windows.Forms.VisualStyles.PushButtonState.Disabled;

                if (this.Enabled)
                {
                    if (m_down)
                    {
                        state = System.Windows.Forms.VisualStyles.PushButtonState.Pressed;
                    }
                    else if (RectangleToScreen(ClientRectangle).Contains(MousePosition))
                    {
                        state = System.Windows.Forms.VisualStyles.PushButtonState.Hot;
                    }
                    else
                    {
                        state = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
                    }
                }

                if (Visible && Image != null)
                {
                    r = ClientRectangle;
                    // The image is drawn 2 pixels in from each side. For example, a 20x20 box
                    // draws it in a 16x16 rectangle at offset (2,2).
                    r.Inflate(-2, -2);
                    ButtonRenderer.DrawButton(pe.Graphics, ClientRectangle, Image, r, false, state);
                }
                else
                {
                    base.OnPaint(pe);
                }
                return;
            }

            base.OnPaint(pe);
        }
        #region IMouseTransparent Members

        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name = "FullTrust")]
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            // Default handling runs first. Its result is then replaced with -1 for this message
            // only, and only while the parent reports mouse transparency.
            if (m.Msg == 0x0084 && IsMouseTransparent)
            {
                m.Result = new IntPtr(-1);
            }
        }

        /// <summary>
        /// False when the parent is null or does not implement IMouseTransparent.
        /// </summary>
        public bool IsMouseTransparent
        {
            get 
            {
                IMouseTransparent mouseTransparent = this.Parent as IMouseTransparent;
                return (mouseTransparent != null) && mouseTransparent.IsMouseTransparent;
           }
        }
        #endregion
    }
}

/*
 * Shows a small popup editor for one line of text and blocks the caller until the edit ends.
 * DoEdit builds the control, and CreateControl sizes it, parents it to the root window under the
 * cursor and places it near the cursor. MessageLoop then pumps messages itself until m_rtValue
 * leaves None or a leaving message arrives. Enter or a click on the OK button sets OK. Escape or a
 * click on the Cancel button sets Cancel. A click elsewhere or a wheel turn ends it with None. The
 * mouse handlers keep the state of each ButtonInf and repaint, and DrawThisControl draws the
 * buttons from that state.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

using System.Resources;

namespace Bentley.APModeling.Controls
{
	public class InplaceEdit : UserControl
	{
        class TextCtrl : TextBox
        {
            /// <summary>
            /// Draws a 1-pixel black border over the finished text box paint, inset by one pixel on
            /// the right and bottom so it stays inside the client area.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                Size size = this.Size;
                e.Graphics.DrawRectangle(s_edgePen, 0, 0, size.Width - 1, size.Height - 1);
            }
            protected override void OnPaintBackground(PaintEventArgs e)
            {
                base.OnPaintBackground(e);
                Size size = this.Size;
                // Fills from (1,1) with the base brush, so the outermost pixel row and column are
                // left for the border drawn in OnPaint.
                e.Graphics.FillRectangle(s_backGroupBr, 1, 1, size.Width - 1, this.Size.Height - 1);
            }
        }
        static Pen s_edgePen = Pens.Black;

        static Brush s_backGroupBr = Brushes.AliceBlue;
        /// <summary>
        /// Static fields initialize in text order, so s_backGroupBr is already set when this line
        /// reads it. Moving this line above it would leave the brush null.
        /// </summary>
        static Brush s_backGroupBr_leave = InplaceEdit.s_backGroupBr;
        static Brush s_backGroupBr_enter = Brushes.LightBlue;
        static Brush s_backGroupBr_down = Brushes.LightSeaGreen;
        /// <summary>
        /// A released button uses the same brush as a hovered one.
        /// </summary>
        static Brush s_backGroupBr_up = InplaceEdit.s_backGroupBr_enter;

        /// <summary>
        /// Loaded once and shared by every instance, together with the two button images it
        /// supplies.
        /// </summary>
        static ResourceManager s_resources;
        static Image s_okImage;
        static Image s_cancelImage;

        enum ReturnReason
        {
            None = 0,
            OK = 1,
            Cancel = 2,
        };

        /// <summary>
        /// Stays None while editing. A mouse-up on a button or an Enter or Escape key changes it,
        /// and MessageLoop checks it to stop.
        /// </summary>
        ReturnReason m_rtValue;

        TextCtrl m_textBox;
        ButtonInf m_okButton;
        ButtonInf m_cancelButton;

        /// <summary>
        /// Constructor of InplaceEdit.
        /// </summary>
        public InplaceEdit()
		{
            if (s_resources == null)
            {
                // Runs only for the first instance. Later instances reuse the cached images that
                // DrawImage_ok and DrawImage_cancel read.
                s_resources = new ResourceManager("Bentley.APModeling.Controls.Controls", typeof(InplaceEdit).Assembly);

                s_okImage = (Image)s_resources.GetObject("ok");
                s_cancelImage = (Image)s_resources.GetObject("cancel");
            }
            m_rtValue = ReturnReason.None;
            m_okButton = new ButtonInf();
            m_cancelButton = new ButtonInf();
        }
        /// <summary>
        /// Reset sizes of ok, cancel and TextBox based on the given size of the TextBox.
        /// Note that the location of the TextBox will be changed.
        /// </summary>
        public void ResetSize()
        {
            // Needs m_textBox to exist, so it must run after InitializeComponent. With the default
            // 100x26 text box, buttonSize is 26, OK sits at (105,3), Cancel at (133,3), and the
            // control becomes 162x32.
            Size size = m_textBox.Size;
            int borderWidth = 3;
            int capitalHeight = 3;
            int gap = 2;
            int buttonSize = size.Height;

            m_okButton.m_pos.X = borderWidth + size.Width + gap;
            m_okButton.m_pos.Y = capitalHeight;
            m_okButton.m_size.Width = buttonSize;
            m_okButton.m_size.Height = buttonSize;

            // Copies the OK position, because Point is a value type, and then moves Cancel right
            // by one button plus the gap.
            m_cancelButton.m_pos = m_okButton.m_pos;
            m_cancelButton.m_pos.X += buttonSize + gap;
            m_cancelButton.m_size.Width = buttonSize;
            m_cancelButton.m_size.Height = buttonSize;

            // For a width of 100: 100 + 52 + 6 + 6 - 2 = 162. Cancel ends at 133 + 26 = 159, which
            // leaves a 3-pixel margin.
            size.Width += buttonSize * 2 + gap * 3 + capitalHeight * 2 - 2;
            size.Height += borderWidth * 2;
            this.Size = size;

            m_textBox.Location = new Point(borderWidth, capitalHeight);
        }
        void DrawThisControl(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            Size size = this.Size;

            // Paints the control interior first, then the outer frame, then a frame around the
            // text box, and finally the buttons on top.
            e.Graphics.FillRectangle(s_backGroupBr, 1, 1, size.Width - 3, this.Size.Height - 3);
            e.Graphics.DrawRectangle(s_edgePen, 0, 0, size.Width - 1, size.Height - 1);

            size = m_textBox.Size;
            Point pt = m_textBox.Location;
            e.Graphics.DrawRectangle(s_edgePen, pt.X, pt.Y, size.Width - 1, size.Height - 1);

            DrawButton(e.Graphics);
        }
        void DrawButton(Graphics g)
        {
            m_okButton.Draw(g);
            m_okButton.DrawImage_ok(g);

            m_cancelButton.Draw(g);
            m_cancelButton.DrawImage_cancel(g);
        }
        /// <summary>
        /// Holds the layout and hover or press state of one button. The mouse handlers write these
        /// fields and DrawButton reads them.
        /// </summary>
        class ButtonInf
        {
            public enum Status
            {
                e_mouseLeave,
                e_mouseEnter,
                e_mouseDown,
                e_mouseUp,
            }
            public Point m_pos = new Point();
            public Size m_size = new Size();
            public Status m_status;

            public bool IsPointIn(int x , int y)
            {
                // The bounds are inclusive on both ends. With pos X 105 and width 26, x = 131
                // still counts as inside, one pixel past the drawn frame.
                if (x < m_pos.X)
                    return false;

                if (x > m_pos.X + m_size.Width)
                    return false;

                if (y < m_pos.Y)
                    return false;

                if (y > m_pos.Y + m_size.Height)
                    return false;

                return true;
            }
            public void Draw(Graphics g)
            {
                // An idle button draws no frame or fill, so only its image shows on the control
                // background.
                if (m_status == Status.e_mouseLeave)
                    return;

                g.DrawRectangle(s_edgePen, m_pos.X, m_pos.Y, m_size.Width - 1, m_size.Height - 1);

                Brush brush;
                switch (m_status)
                {
                case Status.e_mouseEnter:
                    brush = s_backGroupBr_enter;
                    break;
                case Status.e_mouseDown:
                    brush = s_backGroupBr_down;
                    break;
                case Status.e_mouseUp:
                    brush = s_backGroupBr_up;
                    break;
                default:
                    brush = s_backGroupBr_leave;
                    break;
                }

                g.FillRectangle(brush, m_pos.X + 1, m_pos.Y + 1, m_size.Width - 2, m_size.Height - 2);
            }
            public void DrawImage_ok(Graphics g)
            {
                // Insets the image by 4 pixels on each side. A 26-pixel button gets an 18x18
                // image.
                Rectangle rect = new Rectangle(m_pos.X + 4, m_pos.Y + 4, m_size.Width - 8, m_size.Height - 8);
                g.DrawImage(s_okImage, rect);
            }
            public void DrawImage_cancel(Graphics g)
            {
                Rectangle rect = new Rectangle(m_pos.X + 4, m_pos.Y + 4, m_size.Width - 8, m_size.Height - 8);
                g.DrawImage(s_cancelImage, rect);
            }
        };

        /// To handle the event that mouse is down, mouse is moving, mouse is up, when mouse is on the buttons.
        void OnControlMouseDown(object sender, MouseEventArgs e)
        {
            // The two buttons never overlap after ResetSize, so at most one of these is true.
            bool isOk = m_okButton.IsPointIn(e.X, e.Y);
            bool isCancel = m_cancelButton.IsPointIn(e.X, e.Y);
            if (isOk)
            {
                m_okButton.m_status = ButtonInf.Status.e_mouseDown;
                m_cancelButton.m_status = ButtonInf.Status.e_mouseLeave;
                // Invalidate followed by Update repaints at once instead of waiting for a later
                // WM_PAINT.
                Invalidate();
                Update();
                return;
            }
            if (isCancel)
            {
                m_okButton.m_status = ButtonInf.Status.e_mouseLeave;
                m_cancelButton.m_status = ButtonInf.Status.e_mouseDown;
                Invalidate();
                Update();
            }
        }
        void OnControlMouseLeave(object sender, EventArgs e)
        {
            // True when both buttons are already idle. In that case the repaint is skipped.
            bool hasDown = m_okButton.m_status == ButtonInf.Status.e_mouseLeave && m_cancelButton.m_status == ButtonInf.Status.e_mouseLeave;
            if (!hasDown)
            {
                m_okButton.m_status = ButtonInf.Status.e_mouseLeave;
                m_cancelButton.m_status = ButtonInf.Status.e_mouseLeave;
                Invalidate();
                Update();
            }
        }
        void OnControlMouseMove(object sender, MouseEventArgs e)
        {
            bool isOk = m_okButton.IsPointIn(e.X, e.Y);
            bool isCancel = m_cancelButton.IsPointIn(e.X, e.Y);
            // Holding the left button while moving shows the hovered button as pressed.
            bool isDown = e.Button == MouseButtons.Left;
            ButtonInf.Status okStatus = isOk ? (isDown ? ButtonInf.Status.e_mouseDown : ButtonInf.Status.e_mouseEnter) : ButtonInf.Status.e_mouseLeave;
            ButtonInf.Status cancelStatus = isCancel ? (isDown ? ButtonInf.Status.e_mouseDown : ButtonInf.Status.e_mouseEnter) : ButtonInf.Status.e_mouseLeave;
            // Repaints only when a status changes, so ordinary mouse movement causes no redraw.
            bool isEqual = m_okButton.m_status == okStatus && m_cancelButton.m_status == cancelStatus;
            if (!isEqual)
            {
                m_okButton.m_status = okStatus;
                m_cancelButton.m_status = cancelStatus;
                Invalidate();
                Update();
            }
        }
        void OnControlMouseUp(object sender, MouseEventArgs e)
        {
            bool isOk = m_okButton.IsPointIn(e.X, e.Y);
            bool isCancel = m_cancelButton.IsPointIn(e.X, e.Y);
            if (isOk)
            {
                m_okButton.m_status = ButtonInf.Status.e_mouseUp;
                m_cancelButton.m_status = ButtonInf.Status.e_mouseLeave;
                Invalidate();
                Update();
                // MessageLoop reads this at the start of its next pass and exits, and DoEdit then
                // returns the text.
                m_rtValue = ReturnReason.OK;
                return;
            }
            if (isCancel)
            {
                m_okButton.m_status = ButtonInf.Status.e_mouseLeave;
                m_cancelButton.m_status = ButtonInf.Status.e_mouseUp;
                Invalidate();
                Update();
                m_rtValue = ReturnReason.Cancel;
                return;
            }
            // A release away from both buttons only clears the highlight and does not end editing.
            m_okButton.m_status = ButtonInf.Status.e_mouseLeave;
            m_cancelButton.m_status = ButtonInf.Status.e_mouseLeave;
            Invalidate();
            Update();
        }
        private System.ComponentModel.IContainer m_components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (m_components != null))
            {
                m_components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.m_textBox = new TextCtrl();

            this.SuspendLayout();
            // 
            // m_textBox
            // 
            this.m_textBox.BorderStyle = BorderStyle.FixedSingle;
            this.m_textBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.m_textBox.Location = new System.Drawing.Point(3, 3);
            this.m_textBox.Size = new System.Drawing.Size(100, 26);
            // 
            // InplaceEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.Controls.Add(this.m_textBox);
            this.Size = new System.Drawing.Size(245, 32);
            this.MouseLeave += new System.EventHandler(this.OnControlMouseLeave);
            this.Paint += new PaintEventHandler(this.DrawThisControl);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseMove);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnControlMouseUp);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        void CreateControl(string text)
        {
            // InitializeComponent creates m_textBox, which ResetSize reads, so this order is
            // required.
            InitializeComponent();

            ResetSize();

            //add current control as the child of active window that seize the mouse.
            IntPtr activeMouseHandle = Win32.GetCapture();
            if (activeMouseHandle != IntPtr.Zero)
            {
                // Sends WM_CANCELMODE to the window that holds the mouse capture and then releases
                // the capture, so that window ends its own capture mode before the editor appears.
                Win32.SendMessage(new HandleRef(null, activeMouseHandle), (int)Win32.WindowMessage.WM_CANCELMODE, IntPtr.Zero, IntPtr.Zero);
                Win32.ReleaseCapture();
            }
            Point lptResult = Cursor.Position;
            IntPtr hWndp2 = Win32.WindowFromPoint(lptResult.X, lptResult.Y);
            // Finds the top-level window under the cursor. This window is then set as the
            // GWL_HWNDPARENT of the new handle.
            IntPtr ancestorHwnd = Win32.GetAncestor(new HandleRef(null, hWndp2), Win32.GA_ROOT);
            // The handle must exist before Handle is read for GetWindowLong and SetWindowLong.
            base.CreateControl();
            IntPtr ret = Win32.GetWindowLong(new HandleRef(this, Handle), Win32.GWL_HWNDPARENT);
            Win32.SetWindowLong(new HandleRef(this, Handle), Win32.GWL_HWNDPARENT, new HandleRef(this, ancestorHwnd));

            //Adjust the location of the control
            Point c = PointToClient(lptResult);
            // Moves the control so that the cursor lands 16 pixels right and 12 pixels down from
            // its top-left corner. For example, a cursor at client point (200,100) gives c =
            // (184,88), and Location shifts by that amount.
            c.X -= 16;
            c.Y -= 12;
            Point pt = Location;
            pt.X += c.X;
            pt.Y += c.Y;
            Location = pt;

            BringToFront();

            // initializing editing
            this.m_textBox.Text = text;

            this.m_textBox.Focus();
            // Selects the whole text so the first keystroke replaces it.
            this.m_textBox.SelectAll();
        }
        private static bool PreTranslateMessage(ref Win32.MSG msg)
        {
            // Only messages in this range are inspected. All others return false and are
            // translated and dispatched normally.
            if ((msg.message >= 0x100) && (msg.message <= 0x109))
            {
                if (msg.message == 0x102)
                {
                    int bitsSetWhenF6HasFocus = 0x1460000;
                    // Breaks into an attached debugger only when the character message has exactly
                    // these wParam and lParam bits set.
                    if ((((int)msg.wParam) == 3) && ((((int)msg.lParam) & bitsSetWhenF6HasFocus) == bitsSetWhenF6HasFocus) && Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }
                }
                Control control = Control.FromChildHandle(msg.hwnd);
                bool isReturn = false;
                Message processMsg = Message.Create(msg.hwnd, msg.message, msg.wParam, msg.lParam);
                // Windows that have no WinForms control go through IsDialogMessage on their root
                // window. A true result tells MessageLoop to skip translating and dispatching the
                // message.
                if (control == null)
                {
                    IntPtr hWnd = Win32.GetAncestor(new HandleRef(null, msg.hwnd), Win32.GA_ROOT);
                    if (hWnd != IntPtr.Zero && Win32.IsDialogMessage(new HandleRef(null, hWnd), ref msg))
                    {
                        return true;
                    }
                }
                msg.wParam = processMsg.WParam;
                msg.lParam = processMsg.LParam;
                if (isReturn)
                {
                    return true;
                }
            }
            return false;
        }
        static void MessageLoop(InplaceEdit ctrl)
        {
            try
            {
                Win32.MSG msg = new Win32.MSG();
                bool isWinUnicodeWindow = false;
                // Uses its own modal loop, so DoEdit does not return until editing ends.
                for (; ; )
                {
                    if (ctrl.m_rtValue != ReturnReason.None)
                    {
                        break;
                    }
                    // Peeks without removing the message, so a click that ends editing stays
                    // queued and still reaches its target after the loop exits.
                    if (Win32.PeekMessage(ref msg, Win32.NullHandleRef, 0, 0, 0))
                    {
                        if (IsLeaveMessage(ref msg, ctrl))
                        {
                            break;
                        }
                        // Removes the message with the Unicode or ANSI API to match the target
                        // window, and dispatches it with the same choice below.
                        if (msg.hwnd != IntPtr.Zero && Win32.IsWindowUnicode(new HandleRef(null, msg.hwnd)))
                        {
                            isWinUnicodeWindow = true;
                            if (!Win32.GetMessageW(ref msg, Win32.NullHandleRef, 0, 0))
                            {
                                continue;
                            }
                        }
                        else
                        {
                            isWinUnicodeWindow = false;
                            if (!Win32.GetMessageA(ref msg, Win32.NullHandleRef, 0, 0))
                            {
                                continue;
                            }
                        }
                        // Runs after removal, so Enter and Escape are used up here and never reach
                        // the text box.
                        if (DillLeaveMessage(ref msg, ctrl))
                        {
                            break;
                        }
                        if (!PreTranslateMessage(ref msg))
                        {
                            Win32.TranslateMessage(ref msg);
                            if (isWinUnicodeWindow)
                            {
                                Win32.DispatchMessageW(ref msg);
                            }
                            else
                            {
                                Win32.DispatchMessageA(ref msg);
                            }
                        }
                    }
                    else
                    {
                        // Peeks again and then blocks in WaitMessage until new input arrives,
                        // instead of spinning.
                        if (!Win32.PeekMessage(ref msg, Win32.NullHandleRef, 0, 0, 0))
                        {
                            Win32.WaitMessage();
                        }
                    }
                }
            }
            catch
            {
            }
        }
        private static bool IsLeaveMessage(ref Win32.MSG msg, InplaceEdit ctrl)
        {
            //close the editor when the mouse wheel is used
            if (msg.message == (int)Win32.WindowMessage.WM_MOUSEWHEEL)
            {
                return true;
            }
            // Covers mouse button messages in both the client range and the non-client range.
            if ((msg.message >= (int)Win32.WindowMessage.WM_LBUTTONDOWN) && (msg.message <= (int)Win32.WindowMessage.WM_XBUTTONDBLCLK) || (msg.message >= (int)Win32.WindowMessage.WM_NCLBUTTONDOWN) && (msg.message <= (int)Win32.WindowMessage.WM_NCMBUTTONDBLCLK))
            {
                // Clicks on the text box or on the control itself, including its buttons, keep
                // editing going. Clicks on any other window end it with m_rtValue still None.
                if (msg.hwnd == ctrl.m_textBox.Handle || msg.hwnd == ctrl.Handle)
                {
                     return false;
	            }
                return true;
            }
            return false;
        }
        private static bool DillLeaveMessage(ref Win32.MSG msg, InplaceEdit ctrl)
        {
            if (msg.message == (int)Win32.WindowMessage.WM_KEYDOWN)
            {
                // Enter accepts the edit and Escape cancels it. No other key ends editing.
                if (msg.wParam == new IntPtr((int)Win32.VirtualKeyStates.VK_RETURN))
                {
                    ctrl.m_rtValue = ReturnReason.OK;
                    return true;
                }
                if (msg.wParam == new IntPtr((int)Win32.VirtualKeyStates.VK_ESCAPE))
                {
                    ctrl.m_rtValue = ReturnReason.Cancel;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the edited text only when editing ends with OK. Cancel, Escape, an outside
        /// click, a wheel turn or an exception all return string.Empty, so an accepted empty text
        /// looks the same as a cancel.
        /// </summary>
        public static string DoEdit(string text)
        {
            InplaceEdit ipe = new InplaceEdit();
            ipe.CreateControl(text);

            MessageLoop(ipe);

            string name = string.Empty;
            if (ipe.m_rtValue == ReturnReason.OK)
            {
                name = ipe.m_textBox.Text;
            }
            // Removes the window handle once the result has been read. The text box text must be
            // read before this line.
            ipe.DestroyHandle();
            return name;
        }
    }
}

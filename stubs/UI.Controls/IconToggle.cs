// Stand-in for the UI control library: a button with an icon (and optional text) that stays pressed or released;
// a click flips it (when AutoCheck) and raises ToggleStateChanged. One that supports a pop-up menu asks for it
// when the mouse is held on it or its right edge is clicked.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class IconToggle : Control
    {
        private IconToggleState m_toggleState = IconToggleState.Unchecked;
        private readonly ToolTip m_toolTip = new ToolTip ();
        private bool m_isMouseOver;
        private bool m_isMouseDown;
        private Size m_cachedPreferredSize = Size.Empty;
        /// <summary>Whether the pop-up menu registered with RegisterPopupMenu is showing.</summary>
        protected bool m_isPopupMenuOpen;

        public IconToggle (Size iconSize)
        {
            IconSize = iconSize;
            AutoCheck = true;
            ShowButtonText = true;
        }

        public virtual Size IconSize { get; set; }
        public virtual Bitmap ButtonIcon { get; set; }
        public virtual string ButtonText { get { return Text; } set { Text = value; } }
        public bool ShowButtonText { get; set; }
        public virtual string CustomToolTipText { get; set; }
        public bool AutoCheck { get; set; }
        public BorderDrawOption BorderDrawOption { get; set; }
        public CheckedPresentationMode CheckedPresentationMode { get; set; }
        /// <summary>Whether the icon is left out (its area stays).</summary>
        public bool ConcealIcon { get; set; }
        /// <summary>Whether a click on the control also activates the window it is in.</summary>
        public bool AllowClickThrough { get; set; }
        /// <summary>Whether the control has a pop-up menu: a small arrow at its right edge asks for it.</summary>
        public bool SupportsPopupMenu { get; set; }

        public bool IsMouseOver { get { return m_isMouseOver; } }
        public bool IsMouseDown { get { return m_isMouseDown; } }

        /// <summary>Space between the border and the icon and text.</summary>
        protected virtual int ContentPadding { get { return 4; } }

        /// <summary>The preferred size last computed; Size.Empty when it must be computed again.</summary>
        protected Size CachedPreferredSize
        {
            get { return m_cachedPreferredSize; }
            set { m_cachedPreferredSize = value; }
        }

        /// <summary>Where the icon is drawn.</summary>
        protected virtual Rectangle IconRectangle
        {
            get { return new Rectangle (ContentPadding, (Height - IconSize.Height) / 2, IconSize.Width, IconSize.Height); }
        }

        /// <summary>Where the text is drawn: right of the icon.</summary>
        protected virtual Rectangle TextRectangle
        {
            get
            {
                Rectangle icon = IconRectangle;
                int left = icon.Right + ContentPadding;
                return new Rectangle (left, 0, Math.Max (0, ClientSize.Width - left - ContentPadding), ClientSize.Height);
            }
        }

        public event PopupMenuRequested PopupMenuRequested;

        /// <summary>Keeps track of the menu shown for the control so it draws pressed while the menu is open.</summary>
        public void RegisterPopupMenu (ToolStripDropDown menu)
        {
            m_isPopupMenuOpen = true;
            menu.Closed += (s, e) => { m_isPopupMenuOpen = false; Invalidate (); };
            Invalidate ();
        }

        protected virtual void OnPopupMenuRequested (PopupMenuRequestedEventArgs args)
        {
            if (null != PopupMenuRequested)
                PopupMenuRequested (this, args);
        }

        /// <summary>Sets the tool tip again from CustomToolTipText (or the text).</summary>
        public void ResetToolTip ()
        {
            m_toolTip.SetToolTip (this, CustomToolTipText ?? ButtonText);
        }

        /// <summary>Forgets the cached size and draws the control again.</summary>
        public void Redraw ()
        {
            m_cachedPreferredSize = Size.Empty;
            Invalidate ();
        }

        /// <summary>The size the control needs for the given text.</summary>
        protected virtual Size ComputePreferredSizeBasedOnString (string txt)
        {
            int textWidth = ShowButtonText && !string.IsNullOrEmpty (txt) ? TextRenderer.MeasureText (txt, Font).Width + ContentPadding : 0;
            return new Size (IconSize.Width + 2 * ContentPadding + textWidth, Math.Max (IconSize.Height, Font.Height) + 2 * ContentPadding);
        }

        /// <summary>How the text is laid out: left, centred vertically, on one line.</summary>
        protected virtual StringFormat CreateButtonTextStringFormat ()
        {
            StringFormat format = new StringFormat (StringFormatFlags.NoWrap);
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
            return format;
        }

        protected override void OnMouseEnter (EventArgs e)
        {
            m_isMouseOver = true;
            if (null == m_toolTip.GetToolTip (this) || 0 == m_toolTip.GetToolTip (this).Length)
                ResetToolTip ();
            Invalidate ();
            base.OnMouseEnter (e);
        }

        protected override void OnMouseLeave (EventArgs e)
        {
            m_isMouseOver = false;
            Invalidate ();
            base.OnMouseLeave (e);
        }

        protected override void OnMouseDown (MouseEventArgs e)
        {
            m_isMouseDown = true;
            Invalidate ();
            base.OnMouseDown (e);
        }

        protected override void OnMouseUp (MouseEventArgs e)
        {
            m_isMouseDown = false;
            Invalidate ();
            base.OnMouseUp (e);
            // A click on the pop-up arrow (the right edge) asks for the menu.
            if (SupportsPopupMenu && MouseButtons.Left == e.Button && e.X >= Width - 2 * ContentPadding)
                OnPopupMenuRequested (new PopupMenuRequestedEventArgs (PointToScreen (new Point (Width, Height))));
        }

        public IconToggleState ToggleState
        {
            get { return m_toggleState; }
            set
            {
                if (m_toggleState == value)
                    return;
                m_toggleState = value;
                Invalidate ();
                OnToggleStateChanged (EventArgs.Empty);
            }
        }

        /// <summary>Whether the button is pressed.</summary>
        public bool Toggled
        {
            get { return IconToggleState.Checked == (m_toggleState & IconToggleState.Checked); }
            set { ToggleState = value ? (m_toggleState | IconToggleState.Checked) : (m_toggleState & ~IconToggleState.Checked); }
        }

        public event EventHandler ToggleStateChanged;

        protected virtual void OnToggleStateChanged (EventArgs e)
        {
            if (null != ToggleStateChanged)
                ToggleStateChanged (this, e);
        }

        protected override void OnClick (EventArgs e)
        {
            if (AutoCheck && Enabled)
                Toggled = !Toggled;
            base.OnClick (e);
        }

        public override Size GetPreferredSize (Size proposedSize)
        {
            return ComputePreferredSizeBasedOnString (ButtonText);
        }

        protected override void OnPaintBackground (PaintEventArgs e)
        {
            base.OnPaintBackground (e);
            if (m_isMouseDown || m_isMouseOver || Toggled || m_isPopupMenuOpen)
                using (Brush brush = new SolidBrush (Toggled || m_isMouseDown || m_isPopupMenuOpen ? SystemColors.ControlDark : SystemColors.ControlLight))
                    e.Graphics.FillRectangle (brush, ClientRectangle);
        }

        protected override void OnPaint (PaintEventArgs e)
        {
            base.OnPaint (e);
            if (Toggled)
                ControlPaint.DrawBorder3D (e.Graphics, ClientRectangle, Border3DStyle.Sunken);
            Bitmap icon = ButtonIcon;
            if (null != icon && !ConcealIcon)
                e.Graphics.DrawImage (icon, IconRectangle);
            if (ShowButtonText && !string.IsNullOrEmpty (ButtonText))
                using (StringFormat format = CreateButtonTextStringFormat ())
                using (Brush brush = new SolidBrush (Enabled ? ForeColor : SystemColors.GrayText))
                    e.Graphics.DrawString (ButtonText, Font, brush, TextRectangle, format);
            if (SupportsPopupMenu)
            {
                int x = Width - ContentPadding - 1, y = Height - ContentPadding - 1;
                e.Graphics.FillPolygon (SystemBrushes.ControlText, new[] { new Point (x - 4, y - 2), new Point (x, y - 2), new Point (x - 2, y) });
            }
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing)
                m_toolTip.Dispose ();
            base.Dispose (disposing);
        }
    }
}

// Stand-in for the UI control library: a button with an icon (and optional text) that stays pressed or released;
// a click flips it (when AutoCheck) and raises ToggleStateChanged.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class IconToggle : Control
    {
        private IconToggleState m_toggleState = IconToggleState.Unchecked;

        public IconToggle (Size iconSize)
        {
            IconSize = iconSize;
            AutoCheck = true;
            ShowButtonText = true;
        }

        public virtual Size IconSize { get; set; }
        public virtual Image ButtonIcon { get; set; }
        public virtual string ButtonText { get { return Text; } set { Text = value; } }
        public bool ShowButtonText { get; set; }
        public virtual string CustomToolTipText { get; set; }
        public bool AutoCheck { get; set; }
        public BorderDrawOption BorderDrawOption { get; set; }
        public CheckedPresentationMode CheckedPresentationMode { get; set; }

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
            int textWidth = ShowButtonText && !string.IsNullOrEmpty (Text) ? TextRenderer.MeasureText (Text, Font).Width + 4 : 0;
            return new Size (IconSize.Width + 8 + textWidth, Math.Max (IconSize.Height, Font.Height) + 8);
        }

        protected override void OnPaint (PaintEventArgs e)
        {
            base.OnPaint (e);
            if (Toggled)
                ControlPaint.DrawBorder3D (e.Graphics, ClientRectangle, Border3DStyle.Sunken);
            if (null != ButtonIcon)
                e.Graphics.DrawImage (ButtonIcon, 4, (Height - IconSize.Height) / 2, IconSize.Width, IconSize.Height);
            if (ShowButtonText)
                TextRenderer.DrawText (e.Graphics, Text, Font, new Point (IconSize.Width + 8, (Height - Font.Height) / 2), ForeColor);
        }
    }
}

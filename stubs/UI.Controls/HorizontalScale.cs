// Stand-in for the UI control library: a horizontal slider over a range of whole numbers; ValueChangeComplete tells
// when a drag or a step has ended (not every value passed on the way).
using System;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class HorizontalScale : TrackBar
    {
        public HorizontalScale ()
        {
            Orientation = Orientation.Horizontal;
            TickStyle = TickStyle.None;
        }

        public int MinimumValue
        {
            get { return Minimum; }
            set { Minimum = value; }
        }

        public int MaximumValue
        {
            get { return Maximum; }
            set { Maximum = value; }
        }

        public event EventHandler ValueChangeComplete;

        protected virtual void OnValueChangeComplete (EventArgs e)
        {
            if (null != ValueChangeComplete)
                ValueChangeComplete (this, e);
        }

        protected override void OnMouseUp (MouseEventArgs e)
        {
            base.OnMouseUp (e);
            OnValueChangeComplete (EventArgs.Empty);
        }

        protected override void OnKeyUp (KeyEventArgs e)
        {
            base.OnKeyUp (e);
            OnValueChangeComplete (EventArgs.Empty);
        }
    }
}

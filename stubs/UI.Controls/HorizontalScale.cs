// Stand-in for the UI control library: a horizontal slider over a range of whole numbers; ValueChangeComplete tells
// when a drag or a step has ended (not every value passed on the way). It holds its track bar rather than being one, so
// that AutoSize is the control's own and a panel laid out around it counts the track bar's height.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Bentley.UI.Controls.WinForms
{
    public class HorizontalScale : Control
    {
        private readonly TrackBar m_trackBar = new TrackBar ();

        public HorizontalScale ()
        {
            m_trackBar.Orientation = Orientation.Horizontal;
            m_trackBar.TickStyle = TickStyle.None;
            m_trackBar.Dock = DockStyle.Fill;
            m_trackBar.ValueChanged += (sender, e) => { if (null != ValueChanged) ValueChanged (this, e); };
            m_trackBar.MouseUp += (sender, e) => OnValueChangeComplete (EventArgs.Empty);
            m_trackBar.KeyUp += (sender, e) => OnValueChangeComplete (EventArgs.Empty);
            Size = m_trackBar.Size;
            Controls.Add (m_trackBar);
        }

        public int Minimum
        {
            get { return m_trackBar.Minimum; }
            set { m_trackBar.Minimum = value; }
        }

        public int Maximum
        {
            get { return m_trackBar.Maximum; }
            set { m_trackBar.Maximum = value; }
        }

        public int Value
        {
            get { return m_trackBar.Value; }
            set { m_trackBar.Value = value; }
        }

        public int SmallChange
        {
            get { return m_trackBar.SmallChange; }
            set { m_trackBar.SmallChange = value; }
        }

        public int LargeChange
        {
            get { return m_trackBar.LargeChange; }
            set { m_trackBar.LargeChange = value; }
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

        public event EventHandler ValueChanged;

        public event EventHandler ValueChangeComplete;

        protected virtual void OnValueChangeComplete (EventArgs e)
        {
            if (null != ValueChangeComplete)
                ValueChangeComplete (this, e);
        }

        public override Size GetPreferredSize (Size proposedSize)
        {
            return new Size (m_trackBar.PreferredSize.Width, m_trackBar.Height);
        }
    }
}

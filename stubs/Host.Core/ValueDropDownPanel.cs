// Stand-in for the host program's WinForms controls: the base of the drop-down panels the property pane shows: a
// list of values; a click picks the selected value, Enter picks it too, Escape cancels.
using System;
using System.Windows.Forms;

namespace Bentley.MicroStation.WinForms.Controls
{
    public abstract class ValueDropDownPanel : UserControl
    {
        private readonly ListBox m_list = new ListBox ();
        private readonly object[] m_values;

        public event EventHandler ItemSelected;
        public event EventHandler EnterPressed;
        public event EventHandler EscapePressed;
        public event EventHandler SelectedValueChanged;

        protected ValueDropDownPanel (object[] values, string[] texts)
        {
            m_values = values;
            m_list.Dock = DockStyle.Fill;
            m_list.Items.AddRange (texts);
            m_list.SelectedIndexChanged += (sender, args) => SelectedValueChanged?.Invoke (this, EventArgs.Empty);
            m_list.MouseUp += (sender, args) => ItemSelected?.Invoke (this, EventArgs.Empty);
            m_list.KeyDown += (sender, args) => OnKeyDown (args);
            Controls.Add (m_list);
        }

        protected object SelectedObject
        {
            get { return m_list.SelectedIndex < 0 ? null : m_values[m_list.SelectedIndex]; }
            set { m_list.SelectedIndex = Array.IndexOf (m_values, value); }
        }

        protected override void OnKeyDown (KeyEventArgs e)
        {
            if (Keys.Enter == e.KeyCode)
                EnterPressed?.Invoke (this, EventArgs.Empty);
            else if (Keys.Escape == e.KeyCode)
                EscapePressed?.Invoke (this, EventArgs.Empty);
            else
                base.OnKeyDown (e);
        }
    }
}

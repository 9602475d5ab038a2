// Stand-in for the host program's WinForms controls: the colour picker: "by level", "by cell" and the 256 indexed
// colours of the model's colour table. A pick ends it through its user; Escape cancels it.
using System;
using System.Windows.Forms;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.MicroStation.WinForms.Controls
{
    public class ColorControl : UserControl
    {
        private readonly IColorControlUser m_user;
        private readonly ListBox m_list = new ListBox ();
        private ElementColor m_selectedColor;
        private bool m_cancelled;

        public ColorControl (ModelReference model, ElementColor color, IColorControlUser user)
        {
            m_user = user;
            m_selectedColor = color;
            m_list.Dock = DockStyle.Fill;
            m_list.Items.Add (LineStyle.ByLevelString);
            m_list.Items.Add (LineStyle.ByCellString);
            for (int index = 0; index < 256; index++)
                m_list.Items.Add (index.ToString ());
            m_list.MouseUp += (sender, args) => Pick ();
            m_list.KeyDown += (sender, args) => OnKeyDown (args);
            Controls.Add (m_list);
        }

        public ElementColor ByLevelColor { get; set; }

        public ElementColor SelectedColor
        {
            get { return m_selectedColor; }
            set { m_selectedColor = value; }
        }

        public bool CancelClicked ()
        {
            return m_cancelled;
        }

        private void Pick ()
        {
            if (null != m_list.SelectedItem)
            {
                ElementColor picked = (ElementColor)m_selectedColor.Clone ();
                picked.Parse ((string)m_list.SelectedItem, null);
                m_selectedColor = picked;
            }
            m_user.Finished (true);
        }

        protected override void OnKeyDown (KeyEventArgs e)
        {
            if (Keys.Enter == e.KeyCode)
                Pick ();
            else if (Keys.Escape == e.KeyCode)
            {
                m_cancelled = true;
                m_user.Finished (false);
            }
            else
                base.OnKeyDown (e);
        }
    }
}

// Stand-in for the EC controls: the grid control a content model is shown in, on a WinForms DataGridView.
using System.Windows.Forms;

namespace Bentley.EC.Controls
{
    public class ECGridControl : UserControl
    {
        private readonly DataGridView m_grid = new DataGridView ();

        public ECGridControl ()
        {
            m_grid.Dock = DockStyle.Fill;
            m_grid.AllowUserToAddRows = false;
            m_grid.AutoGenerateColumns = false;
            m_grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Controls.Add (m_grid);
        }

        public DataGridView Grid
        {
            get { return m_grid; }
        }
    }
}

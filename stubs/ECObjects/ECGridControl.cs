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

        /// <summary>The images marking filtered and modified columns/rows, and whether they (and the filter row and
        /// paging bar, which the stand-in does not draw) are shown.</summary>
        public System.Drawing.Image FilterImage { get; set; }

        public System.Drawing.Image ModifiedImage { get; set; }

        public bool FilterVisible { get; set; }

        public bool PagingControlVisible { get; set; }

        public bool ShowFilterImage { get; set; }

        public bool ShowModifiedImage { get; set; }

        /// <summary>Row headers (numbers) shown.</summary>
        public bool ShowRowNumbers
        {
            get { return m_grid.RowHeadersVisible; }
            set { m_grid.RowHeadersVisible = value; }
        }

        /// <summary>The content the grid shows; null for none.</summary>
        public object TableModel { get; set; }
    }
}

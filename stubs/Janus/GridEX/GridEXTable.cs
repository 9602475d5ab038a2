// Stand-in for the Janus controls: the grid's table, holding its columns.
namespace Janus.Windows.GridEX
{
    public class GridEXTable
    {
        internal GridEXTable (GridEX grid)
        {
            GridEX = grid;
            Columns = new GridEXColumnCollection (this);
        }

        public GridEX GridEX { get; private set; }

        public GridEXColumnCollection Columns { get; private set; }

        public GridEXColumnSetCollection ColumnSets { get; } = new GridEXColumnSetCollection ();

        public CellLayoutMode CellLayoutMode { get; set; }

        public int ColumnSetRowCount { get; set; }

        public int HeaderLines { get; set; }

        /// <summary>The height of the table's rows, 0 for the grid's default.</summary>
        public int RowHeight
        {
            get { return rowHeight; }
            set
            {
                rowHeight = value;
                if (GridEX != null && value > 0)
                    GridEX.RowTemplate.Height = value;
                Changed ();
            }
        }

        private int rowHeight;

        internal void Changed ()
        {
            if (GridEX != null)
                GridEX.LayoutColumns ();
        }
    }
}

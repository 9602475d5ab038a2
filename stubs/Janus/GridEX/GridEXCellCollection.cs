// Stand-in for the Janus controls: the cells of a row, one for each column of the table, by column index or key.
namespace Janus.Windows.GridEX
{
    public class GridEXCellCollection
    {
        private readonly GridEXRow row;

        internal GridEXCellCollection (GridEXRow row)
        {
            this.row = row;
        }

        public int Count
        {
            get { return row.GridEX.RootTable.Columns.Count; }
        }

        public GridEXCell this[int index]
        {
            get { return new GridEXCell (row, row.GridEX.RootTable.Columns[index]); }
        }

        public GridEXCell this[string key]
        {
            get { return new GridEXCell (row, row.GridEX.RootTable.Columns[key]); }
        }

        public GridEXCell this[GridEXColumn column]
        {
            get { return new GridEXCell (row, column); }
        }
    }
}

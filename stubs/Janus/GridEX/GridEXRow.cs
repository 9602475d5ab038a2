// Stand-in for the Janus controls: a grid row, showing one object of the data source.
namespace Janus.Windows.GridEX
{
    public class GridEXRow
    {
        internal GridEXRow (GridEX grid, int index, object dataRow)
        {
            GridEX = grid;
            RowIndex = index;
            DataRow = dataRow;
            RowType = RowType.Record;
            Cells = new GridEXCellCollection (this);
        }

        public GridEX GridEX { get; private set; }

        /// <summary>The object of the data source the row shows.</summary>
        public object DataRow { get; private set; }

        public int RowIndex { get; private set; }

        /// <summary>The row's place among the rows on screen; rows are shown in data source order.</summary>
        public int Position
        {
            get { return RowIndex; }
        }

        public RowType RowType { get; private set; }

        public GridEXCellCollection Cells { get; private set; }
    }
}

// Stand-in for the Janus controls: a grid row, showing one object of the data source.
using System.Collections.Generic;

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

        /// <summary>The row's colours and font, painted by the grid.</summary>
        public GridEXFormatStyle RowStyle
        {
            get { return rowStyle; }
            set { rowStyle = value; GridEX.Invalidate (); }
        }

        private GridEXFormatStyle rowStyle;

        internal readonly Dictionary<GridEXColumn, string> CellToolTips = new Dictionary<GridEXColumn, string> ();
        internal readonly Dictionary<GridEXColumn, GridEXFormatStyle> CellStyles = new Dictionary<GridEXColumn, GridEXFormatStyle> ();
        internal readonly Dictionary<GridEXColumn, int> CellImages = new Dictionary<GridEXColumn, int> ();

        /// <summary>Starts writing the row's cells; the grid shows them again at EndEdit.</summary>
        public void BeginEdit ()
        {
            editing = true;
        }

        private bool editing;

        /// <summary>Ends writing the row's cells: the grid shows them and tells the record was updated.</summary>
        public void EndEdit ()
        {
            if (!editing)
                return;
            editing = false;
            GridEX.RowEdited (this);
        }

        /// <summary>Formats the row again (raises the grid's FormattingRow for it).</summary>
        public void Format ()
        {
            GridEX.FormatRow (this);
        }
    }
}

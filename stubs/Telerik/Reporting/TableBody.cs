// Stand-in for the Telerik reporting library: the body of a table, its columns, rows and cell items.
using System.Collections.Generic;

namespace Telerik.Reporting
{
    public class TableBody
    {
        internal readonly SortedDictionary<int, ReportItem> Cells = new SortedDictionary<int, ReportItem>();

        public TableBody()
        {
            Columns = new List<TableBodyColumn>();
            Rows = new List<TableBodyRow>();
        }

        public List<TableBodyColumn> Columns { get; private set; }

        public List<TableBodyRow> Rows { get; private set; }

        /// <summary>Puts the item in the body cell (row, column); the body of this stand-in has one detail row.</summary>
        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item)
        {
            Cells[columnIndex] = item;
        }
    }
}

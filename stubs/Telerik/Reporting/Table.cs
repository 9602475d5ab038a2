// Stand-in for the Telerik reporting library: a table bound to a data source: a header row of the column groups'
// items, then the body row once per data row (a DataTable/DataView's rows or an enumeration's objects).
using System.Collections.Generic;

namespace Telerik.Reporting
{
    public class Table : ReportItem
    {
        public Table()
        {
            ColumnGroups = new List<TableGroup>();
            RowGroups = new List<TableGroup>();
            Body = new TableBody();
        }

        public object DataSource { get; set; }

        public List<TableGroup> ColumnGroups { get; private set; }

        public List<TableGroup> RowGroups { get; private set; }

        public TableBody Body { get; private set; }

        /// <summary>Repeats the header row at the top of each page the table runs onto.</summary>
        public bool ColumnHeadersPrintOnEveryPage { get; set; }
    }
}

// Stand-in for the Telerik reporting library: a column of a table's body.
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class TableBodyColumn
    {
        public TableBodyColumn(Unit width) { Width = width; }

        public Unit Width { get; set; }
    }
}

// Stand-in for the Telerik reporting library: a row of a table's body (repeated once per data row).
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class TableBodyRow
    {
        public TableBodyRow(Unit height) { Height = height; }

        public Unit Height { get; set; }
    }
}

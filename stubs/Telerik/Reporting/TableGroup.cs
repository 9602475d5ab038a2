// Stand-in for the Telerik reporting library: a column group (its header item) or row group (its groupings) of a table.
using System.Collections.Generic;

namespace Telerik.Reporting
{
    public class TableGroup
    {
        public TableGroup() { Groupings = new List<Grouping>(); }

        public string Name { get; set; }

        /// <summary>The header item shown for a column group.</summary>
        public ReportItem ReportItem { get; set; }

        public List<Grouping> Groupings { get; private set; }
    }
}

// Stand-in for the Telerik reporting library: a band of the report (page header, detail, page footer).
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public abstract class ReportSectionBase : ReportItemBase
    {
        protected ReportSectionBase() { Height = Unit.Cm(2); }

        public Unit Height { get; set; }
    }
}

// Stand-in for the Telerik reporting library: a report source holding a report instance.
namespace Telerik.Reporting
{
    public class InstanceReportSource : ReportSource
    {
        public Report ReportDocument { get; set; }

        internal override Report GetReport() { return ReportDocument; }
    }
}

// Stand-in for the Telerik reporting library: where a viewer or processor takes its report from; a report itself
// may be given where a source is asked for.
namespace Telerik.Reporting
{
    public abstract class ReportSource
    {
        internal abstract Report GetReport();

        public static implicit operator ReportSource(Report report)
        {
            return report == null ? null : new InstanceReportSource { ReportDocument = report };
        }
    }
}

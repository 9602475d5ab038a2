// Stand-in for the EC reporting framework: a report template, kept as an instance of its factory's template class.
using Bentley.ECObjects.Instance;

namespace Bentley.EC.ReportingServices
{
    public interface IECReportTemplate
    {
        IECInstance Instance { get; }
    }
}

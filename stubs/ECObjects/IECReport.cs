// Stand-in for the EC reporting framework: a report: its instance, name, label and the query that gives its rows.
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;

namespace Bentley.EC.ReportingServices
{
    public interface IECReport
    {
        IECInstance Instance { get; }
        string Name { get; }
        string DisplayLabel { get; }
        ECQuery Query { get; }
    }
}

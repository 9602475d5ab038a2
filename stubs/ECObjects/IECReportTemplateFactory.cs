// Stand-in for the EC reporting framework: a plug-in that makes, edits and fills report templates of one kind.
using Bentley.EC.Persistence;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.ReportingServices
{
    public interface IECReportTemplateFactory
    {
        void GenerateReport (RepositoryConnection dataConnection, RepositoryConnection reportsConnection, IECReport report, IECReportTemplate reportTemplate, IExtendedParameters extendedParameters);
        IECClass ReportTemplateClass { get; }
        IECReportTemplate GetReportTemplateFromInstance (IECInstance ecInstance);
        bool IsReportValidForTemplate (IECReport report, IECReportTemplate reportTemplate);
        IECReportTemplate DefaultTemplate { get; }
        IECReportTemplate EditTemplate (IECReportTemplate reportTemplate);
    }
}

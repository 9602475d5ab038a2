// Stand-in for the EC reporting framework: marks a template factory whose reports may use several templates.
namespace Bentley.EC.ReportingServices
{
    public interface IECReportMultiTemplateSupport
    {
    }
}

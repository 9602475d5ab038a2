// Stand-in for the EC reporting framework: how a template factory shows in the reporting UI.
namespace Bentley.EC.ReportingServices
{
    public interface IECReportPresentationDescriptor
    {
        string RightClickDisplay { get; }
        string FactoryDescription { get; }
        bool IsRightClickEnabled { get; }
    }
}

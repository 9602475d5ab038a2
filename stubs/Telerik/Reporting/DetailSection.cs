// Stand-in for the Telerik reporting library: the report's body; its items flow over as many pages as they need.
namespace Telerik.Reporting
{
    public class DetailSection : ReportSectionBase
    {
    }
}

// Stand-in for the Telerik reporting library: a band printed on every page.
namespace Telerik.Reporting
{
    public abstract class PageSection : ReportSectionBase
    {
    }
}

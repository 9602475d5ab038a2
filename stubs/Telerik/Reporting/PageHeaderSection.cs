// Stand-in for the Telerik reporting library: the band at the top of every page.
namespace Telerik.Reporting
{
    public class PageHeaderSection : PageSection
    {
    }
}

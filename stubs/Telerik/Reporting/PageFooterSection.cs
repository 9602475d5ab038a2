// Stand-in for the Telerik reporting library: the band at the bottom of every page.
namespace Telerik.Reporting
{
    public class PageFooterSection : PageSection
    {
    }
}

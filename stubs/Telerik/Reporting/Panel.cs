// Stand-in for the Telerik reporting library: a container whose items are placed relative to it; it grows to hold them.
namespace Telerik.Reporting
{
    public class Panel : ReportItem
    {
    }
}

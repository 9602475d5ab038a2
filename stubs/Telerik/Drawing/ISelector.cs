// Stand-in for the Telerik reporting library: picks the items a style rule applies to.
namespace Telerik.Reporting.Drawing
{
    public interface ISelector
    {
        bool Matches(ReportItemBase item);
    }
}

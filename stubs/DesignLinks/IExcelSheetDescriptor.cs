// Stand-in for the design-links framework: the target of a link into a spreadsheet: a sheet.
namespace Bentley.DesignLinks
{
    public interface IExcelSheetDescriptor
    {
        string GetSheetName ();
    }
}

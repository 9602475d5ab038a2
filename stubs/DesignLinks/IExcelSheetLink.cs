// Stand-in for the design-links framework: a link to a sheet of a spreadsheet.
namespace Bentley.DesignLinks
{
    public interface IExcelSheetLink : ILink, IExcelSheetDescriptor
    {
        void SetMonikerString (string moniker);
        void SetSheetName (string sheetName);
    }
}

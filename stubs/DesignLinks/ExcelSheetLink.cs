// Stand-in for the design-links framework: a link to a sheet of a spreadsheet.
namespace Bentley.DesignLinks
{
    public class ExcelSheetLink : TargetFileLink, IExcelSheetLink, IFileDescriptor
    {
        private string m_sheetName;

        public void SetSheetName (string sheetName)
        {
            m_sheetName = sheetName;
        }

        public string GetSheetName ()
        {
            return m_sheetName;
        }

        public override string GetTypeKey ()
        {
            return DesignLinks.LINK_TYPEKEY_ExcelSheet;
        }
    }
}

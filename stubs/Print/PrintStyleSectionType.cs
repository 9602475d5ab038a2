// Stand-in for the print API: the enum PrintStyleSectionType; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum PrintStyleSectionType
    {
        CAD = 0,
        Cad = 1,
        CadPrintSettings = 2,
        CadPrintStyle = 3,
        CadPrintStyleSection = 4,
        CadSpecificInfo = 5,
        GenericInfo = 6,
        Global = 7,
        GlobalPrintStyleSection = 8,
        KeyedViews = 9,
        Query = 10,
        QueryConstrainedFilesSpecificInfo = 11,
        QuerySetting = 12,
    }
}

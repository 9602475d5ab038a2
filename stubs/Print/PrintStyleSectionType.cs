// Stand-in for the print API: the kind of a print style section; it holds the spellings every version of the parts uses.
namespace Bentley.MicroStation.Print
{
    public enum PrintStyleSectionType
    {
        Global = 0,
        GlobalPrintStyleSection = 0,
        GenericInfo = 0,
        Cad = 1,
        CAD = 1,
        CadPrintStyle = 1,
        CadPrintStyleSection = 1,
        CadPrintSettings = 1,
        CadSpecificInfo = 1,
        Query = 2,
        QuerySetting = 2,
        QueryConstrainedFilesSpecificInfo = 2,
        KeyedViews = 2,
    }
}

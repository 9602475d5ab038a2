// Stand-in for the host program's COM-style object model: the kinds of font.
namespace Bentley.Interop.MicroStationDGN
{
    public enum MsdFontType
    {
        msdFontTypeMicroStation = 0,
        msdFontTypeSHX = 1,
        msdFontTypeWindowsTrueType = 2,
    }
}

// Stand-in for the host program: the kinds of font the host loads.
namespace Bentley.Internal.MicroStation
{
    public enum MstnFontType
    {
        Rsc = 0,
        TrueType = 1,
        Shx = 2,
        EmbeddedPrivate = 3,
    }
}

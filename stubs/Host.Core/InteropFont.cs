// Stand-in for the host program's COM-style object model: a font of the design file (Fonts.Find); a text style takes it.
namespace Bentley.Interop.MicroStationDGN
{
    public class Font : Bentley.Internal.MicroStation.MstnFont
    {
        public Font (string name, Bentley.Internal.MicroStation.MstnFontType type) : base (name, type)
        {
        }
    }
}

// Stand-in for the host program's COM-style object model: how dynamics draw an element.
namespace Bentley.Interop.MicroStationDGN
{
    public enum MsdDrawingMode
    {
        Normal = 0,
        Erase = 1,
        Hilite = 2,
        Temporary = 3,
        TemporaryErase = 4,
        msdDrawingModeNormal = 0,
        MsdDrawingModeNormal = 0,
        msdDrawingModeErase = 1,
        msdDrawingModeHilite = 2,
        msdDrawingModeTemporary = 3,
        TemporaryDraw = 3,
    }
}

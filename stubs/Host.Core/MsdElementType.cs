// Stand-in for the host program's COM-style object model: the element type numbers.
namespace Bentley.Interop.MicroStationDGN
{
    public enum MsdElementType
    {
        msdElementTypeCellHeader = 2,
        msdElementTypeLine = 3,
        msdElementTypeLineString = 4,
        msdElementTypeShape = 6,
        msdElementTypeText = 17,
        msdElementTypeEllipse = 15,
    }
}

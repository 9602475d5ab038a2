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
        msdElementTypeTextNode = 7,
        msdElementTypeCurve = 11,
        msdElementTypeComplexString = 12,
        msdElementTypeComplexShape = 14,
        msdElementTypeArc = 16,
        msdElementTypePointString = 22,
        msdElementTypeBsplineCurve = 27,
        CellHeader = 2,
        Line = 3,
        LineString = 4,
        Shape = 6,
        Arc = 16,
        PointString = 22,
        BsplineCurve = 27,
    }
}

// Stand-in for the host program's COM API: where text sits against its origin (horizontal then vertical).
namespace Bentley.Interop.MicroStationDGN
{
    public enum MsdTextJustification
    {
        msdTextJustificationLeftTop = 0,
        msdTextJustificationLeftCenter = 1,
        msdTextJustificationLeftBottom = 2,
        msdTextJustificationCenterTop = 6,
        msdTextJustificationCenterCenter = 7,
        msdTextJustificationCenterBottom = 8,
        msdTextJustificationRightTop = 12,
        msdTextJustificationRightCenter = 13,
        msdTextJustificationRightBottom = 14,
    }
}

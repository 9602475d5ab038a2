/*
 * Lists the kinds of construction data an element can carry; Unknown is zero, the enum's default.
 */
namespace Bentley.topoGRAPH.Core
{
    public enum topoGRAPH_CONSTRUCTIONDATATYPE
    {
        Point = 2,
        Point_Text = 8,
        Lot = 7,
        Parcel = 6,
        GraphicScale = 5,
        Ramp = 4,
        Table = 3,
        Sheet = 1,
        Unknown = 0
    }
}

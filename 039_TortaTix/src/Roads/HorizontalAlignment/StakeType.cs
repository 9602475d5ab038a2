/*
 * Kinds of stake along a horizontal alignment, numbered by position from Axis (0) to Grade (13).
 * Cross and Grade follow MainAlignmentKM (11) as 12 and 13.
 */
namespace TortaTix.Roads.HorizontalAlignment
{
    public enum StakeType
    {
        Axis,
        NotableHorizontal,
        Subdivision,
        SingleOrLeftNotableVertical,
        RightNotableVertical,
        LeftCWSuperelevation,
        RightCWSuperelevation,
        LeftCWWidening,
        RightCWWidening,
        Insertion,
        ReferenceStationKM,
        MainAlignmentKM,
        // Stake kinds the stakes editor filters on.
        Cross, Grade
    }
}

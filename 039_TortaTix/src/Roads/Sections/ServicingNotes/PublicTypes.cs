/*
 * Choices for servicing-note columns: which point is used and what information about it, cell
 * contents and horizontal alignment.
 */
namespace TortaTix.Roads.Sections.ServicingNotes
{
    /// <summary>
    /// Every enumeration here puts None at -1, so the first real member is 0 and is the default.
    /// For example, an unset UDSNHorizAlign reads as Left, not None.
    /// </summary>
    public enum UDSNBaseLinePointInfo
    {
        None = -1,
        ProjectElevation,
        TerrainElevation,
        CutFillHeight,
        NYCoorAxis,
        EXCoorAxis
    }

    public enum UDSNContents
    {
        None = -1,
        Point,
        StakeName,
        EmptyCol,
        FixedText,
        StakeDesc
    }

    public enum UDSNHorizAlign
    {
        None = -1,
        Left,
        Center,
        Right
    }

    public enum UDSNPointType
    {
        None = -1,
        Project,
        Terrain,
        BaseLine
    }

    public enum UDSNProjectPointInfo
    {
        None = -1,
        NYCoordinate,
        EXCoordinate,
        Elevation,
        Height,
        CutFillHeight,
        PointNumber,
        DistToBL,
        SlopeToAxis
    }

    public enum UDSNTerrainPointInfo
    {
        None = -1,
        SingleOrLeftAxisElev,
        RightAxisElev
    }
}

namespace TortaTix.GeoReferencing
{
    public enum BoundaryType
    {
        /// <summary>
        /// Unknown is 0 and so the default boundary kind.
        /// </summary>
        Unknown, Fence, Hedgerow, Brook, Creek, River, Road, MunicipalRoad, InternalRoad,
        Highway, Arc, Wall, Ditch, Canal, IdealLine, OtherArtificialLimit, WaterStream,
        CrestLine, Gorge, HillsideCrest, HillsideBase, OtherNaturalLimit,
        // The limit kinds of the georeferencing spreadsheet's codes LA1-LA7 and LN1-LN6 (097's parcels).
        InedifiableLimitSurrounding, CurvedLimitSurrounding, OldFence, OldStoneWall, OldWall,
        VanishedObjectReferencePoints, OldMeanderCourse, DeterminableLimitSurrounding, AssumedBoundary_SpaceLine,
        Splashing_WaterLine, WaterlogBoundary_withoutConvention, RemainingBoundaryCourse, PhysicalBoundary,
        // A side given by its azimuth and distance (097's lots' metes and bounds).
        Azimuth
    }
}

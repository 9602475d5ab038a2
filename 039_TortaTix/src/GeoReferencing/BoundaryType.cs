namespace TortaTix.GeoReferencing
{
    public enum BoundaryType
    {
        /// <summary>
        /// Unknown is 0 and so the default boundary kind.
        /// </summary>
        Unknown, Fence, Hedgerow, Brook, Creek, River, Road, MunicipalRoad, InternalRoad,
        Highway, Arc, Wall, Ditch, Canal, IdealLine, OtherArtificialLimit, WaterStream,
        CrestLine, Gorge, HillsideCrest, HillsideBase, OtherNaturalLimit
    }
}

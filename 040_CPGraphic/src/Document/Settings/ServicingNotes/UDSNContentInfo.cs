namespace CPGraphic.Document.Settings.ServicingNotes
{
    /// <summary>
    /// Content a servicing-note cell shows for a point. None is minus one, so a default of zero is
    /// ProjPointNYCoordinate, not None. Members are numbered implicitly from zero: the Proj entries
    /// come first, then terrain, then baseline, so inserting one shifts every later value. Names
    /// carry their point type prefix, matching UDSNPointType.
    /// </summary>
    public enum UDSNContentInfo
    {
        /// <summary>
        /// Unknown value
        /// </summary>
        None = -1,
        /// <summary>
        /// Project Point NY coordinate
        /// </summary>
        ProjPointNYCoordinate,
        /// <summary>
        /// Project Point EX coordinate
        /// </summary>
        ProjPointEXCoordinate,
        /// <summary>
        /// Project Point elevation
        /// </summary>
        ProjPointElevation,
        /// <summary>
        /// Project Point height
        /// </summary>
        ProjPointHeight,
        /// <summary>
        /// Cut/Fill height of Project Point
        /// </summary>
        ProjPointCutFillHeight,
        /// <summary>
        /// Project Point : Nr Point attributed to the topographic point
        /// </summary>
        ProjPointPointNumber,
        /// <summary>
        /// Project Point : Distance from the baseline
        /// </summary>
        ProjPointDistToBL,
        /// <summary>
        /// Project Point : Slope from the axis
        /// </summary>
        ProjPointSlopeToAxis,
        /// <summary>
        /// Terrain Point : Terrain elevation in single axis or left axis in double axis
        /// </summary>
        TerrPointSingleOrLeftAxisElev,
        /// <summary>
        /// Terrain Point : Terrain elevation on right axis
        /// </summary>
        TerrPointRightAxisElev,
        /// <summary>
        /// BaseLine Point : Project elevation
        /// </summary>
        BLPointProjectElevation,
        /// <summary>
        /// BaseLine Point : Terrain elevation of the BaseLine Point
        /// </summary>
        BLPointTerrainElevation,
        /// <summary>
        /// BaseLine Point : Cut/Fill height of the BaseLine point
        /// </summary>
        BLPointCutFillHeight,
        /// <summary>
        /// BaseLine Point : NYCoordinate of the Axis
        /// </summary>
        BLPointNYCoorAxis,
        /// <summary>
        /// BaseLine Point : EXCoordinate of the Axis
        /// </summary>
        BLPointEXCoorAxis,
    }
}

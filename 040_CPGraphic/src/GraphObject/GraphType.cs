namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Kind of drawing object. Invalid is minus one, so Point is zero and a default value is a
    /// Point; values are implicit, so members must only be appended to keep numbers stable.
    /// </summary>
    public enum GraphType
    {
        Invalid = -1,
        Point,
        Pixel,
        Line,
        Polyline,
        Arc,
        Clothoid,
        Parabola,
        Label,
        Spline,
        Rectangle,
        Sheet,
        RectangularMesh,
        Crosshatch,
        Circle,
        Table,
        Ellipse,
        Image,
        Ramp,
        Block,
        Symbol,
        PointCloud,
        Stakeout,
        StakeoutPoint,
        CurveHTangent,
        CurveHCircular,
        CurveHSpiral,
        ContourLine,
        GraphicScale,
        CurveVCircular,
        CurveVTangent,
        CurveVParabole,
        PIH,
        PIV,
        Parcel,
        Lot,
        PolyServ,
        ServCircArc,
        ServRecArc,
        CurveHCollection,
        CurveVCollection,
        // A vertex of a vertical study (CPVerticalStudyManager).
        CPVertex,
        // Railroad drawing object and short-distance (COGO) marker of the viewer (097 managers).
        RailRoad,
        ShortDistance,
        // A COGO object placed by 097 (lot division skips them).
        COGO
    }
}

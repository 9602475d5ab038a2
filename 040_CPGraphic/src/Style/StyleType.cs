namespace CPGraphic.Style
{
    /// <summary>
    /// Style kinds: All, then the five ...Style names, then plain kinds, then GeoReferenceStyle at
    /// seventeen.
    /// </summary>
    public enum StyleType
    {
        All,

        SheetStyle,
        TableStyle,
        GraphicScaleStyle,
        RampStyle,
        PointStyle,

        Sheet,
        Table,
        GraphicScale,
        Ramp,
        ColorOnly,
        Line,
        Label,
        Crosshatch,
        Spline,
        Image,
        Point,

        GeoReferenceStyle
    }
}

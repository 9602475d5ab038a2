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

        GeoReferenceStyle,
        SurfaceType,
        Section,
        // Style of the curves drawn in a vertical study (CPVerticalStudyManager).
        DesignCurve,
        // Guide lines drawn from a moved PI to its neighbours (097 CPObjectManager).
        HorizontalPIAssistance
    }
}

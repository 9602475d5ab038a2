namespace TortaTix
{
    public enum CircularPhiParameterType
    {
        Radius, Tangent, Length, ExternalDistance, Chord,
        // Degree of curve: read from legacy (part 037) alignments.
        Degree
    }
    
    public enum CircularPivParameterType
    {
        Radius, Length, HorizontalLength,
        // No parameter chosen yet (the vertical alignment grid starts from it).
        CircularPivParameterType_None
    }

    public enum ClothoidSense
    {
        Right, Left
    }

    public enum ClothoidType 
    {
        Incoming, Outgoing
    }

    /// <summary>
    /// Explicit values start at 1, so 0 is not a member.
    /// </summary>
    public enum ContinuityType
    {
        OvalShape = 1, Reverse = 2, TangenceContinuity = 3
    }

    public enum CurveHSense 
    {
        Aligned, Right, Left
    }

    public enum CurveHType
    {
        Tangent, Circular, IncomingSpiral, MiddleSpiral, OutgoingSpiral, EndPoint
    }

    public enum CurveVType
    {
        Gradient, Circular, Parabola, EndPoint,
        // No vertical curve type chosen yet (vertical study dialogs).
        vclUndefined
    }

    public enum ParabolaParamType 
    {
        HorizontalLength, Radius, MaximumElevation, MinimumElevation, 
        StationMaxMin, MandatoryPoint,
        // K value (length per grade change): read from legacy (part 037) grades.
        KValue,
        // No parameter chosen yet (the vertical alignment grid starts from it).
        ParabolaParamType_None
    }
    
    public enum PihType 
    {
        Point, Circular, CompoundCircular, ECE, ECEBacking, ECEParameter, EE, ECCE,
        CompoundRounded, IncomingSpiral, OutgoingSpiral,
        // Values the road editors read: no PI type yet, the first PI, and the PI kinds of the
        // superelevation editor.
        Undefined, FirstPhi, ChangeCurveCurve, ChangeCurveTang, MidCurveCurve,
        CompoundCurveSemiTangent1, CompoundCurveSemiTangent2, NoIntersection, SpecialHelix,
        // Point of reverse curvature: named by the reports (097); no alignment here produces it yet.
        PRC
    }

    public enum PivType 
    {
        Point, Parabola, ParabolaOverPoint, CompoundParabola, Circular
    }

    public enum ArcSense {
        Clockwise, CounterClockwise,
        // Not decided yet.
        Undefined
    }

    /// <summary>
    /// None = -1 sits below the sides, so Left is 0 and Right is 1.
    /// </summary>
    public enum CarriagewaySide { None = -1, Left, Right }   // enum class for carriageway side

    /// <summary>
    /// Invalid is 0, so a default value reads as invalid.
    /// </summary>
    public enum ParcelSense {
        Invalid, Clockwise, CounterClockwise
    }

    public enum PolylineType
    { 
        Line, Multiline, Polyline, Polygon,
        // A polyline drawn as a spline through its points: read from legacy (part 037) drawings.
        Spline,
        DefinedByStyle,
        // A polyline through spiral coordinates (drag preview without selection look, 097 CPObjectManager).
        SpiralCoordinate
    }
    
    public enum SplineType
    { 
        Cubic, BspLine, Circular, CubicNatural, Cardinal, Linear, None 
    } 
}

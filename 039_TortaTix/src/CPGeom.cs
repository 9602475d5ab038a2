namespace TortaTix
{
    public enum CircularPhiParameterType
    {
        Radius, Tangent, Length, ExternalDistance, Chord
    }
    
    public enum CircularPivParameterType
    {
        Radius, Length, HorizontalLength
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
        OvalShape = 1, Reverse = 2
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
        Gradient, Circular, Parabola, EndPoint
    }

    public enum ParabolaParamType 
    {
        HorizontalLength, Radius, MaximumElevation, MinimumElevation, 
        StationMaxMin, MandatoryPoint
    }
    
    public enum PihType 
    {
        Point, Circular, CompoundCircular, ECE, ECEBacking, ECEParameter, EE, ECCE,
        CompoundRounded, IncomingSpiral, OutgoingSpiral
    }

    public enum PivType 
    {
        Point, Parabola, ParabolaOverPoint, CompoundParabola, Circular
    }

    public enum ArcSense {
        Clockwise, CounterClockwise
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
        Line, Multiline, Polyline, Polygon 
    }
    
    public enum SplineType
    { 
        Cubic, BspLine, Circular, CubicNatural, Cardinal, Linear, None 
    } 
}

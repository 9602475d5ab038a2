/*
 * Declares two enums for geometric objects: a readiness status and the kind of geometry. Both take
 * implicit values counting up from zero in declaration order, so Undefined is zero and inserting a
 * member in the middle shifts every later value.
 */
using SysaNix;

namespace TortaTix.General
{
    public enum GeometricObjectStatus
    {
        InvalidInfo, NotReady, ObjectOk, NotPositioned
    }

    public enum GeometricType
    {
        Undefined, PointsCloud, HorizontalAlignment, Stakeout, VerticalAlignment, Grade,
        HorizontalCurve, StakeoutPoint, VerticalCurve, GradePoint, Point2D, Point3D, Crosshatch,
        Rectangle, Arc, Clothoid, Ellipse, Line, Parabola, Polyline, Spline, Angle, Azimuth,
        SectionProfile, ProfilePoint, ContourLine, PHI, TopographicalPoint, GeodeticPoint,
        PVI, CenterPointCW, CenterPointCCW, FillingAndFreeboard, UnnumberedPoint, NumberedPoint,
        // Points of a four- and five-point radial survey (never parcel vertices in 097's parcels).
        TPointFourPointsRadialSurvey, TPointFivePointsRadialSurvey
    }
}

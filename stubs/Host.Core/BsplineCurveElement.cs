// Stand-in for the host program's COM-style object model: a B-spline curve through fit points (its points).
namespace Bentley.Interop.MicroStationDGN
{
    public class BsplineCurveElement : ChainableElement
    {
        internal BsplineCurveElement (Point3d[] fitPoints) : base (Bentley.Internal.MicroStation.Elements.Element.ElementType.BSplineCurve)
        {
            foreach (Point3d point in fitPoints)
                Points.Add (point.ToDPoint3d ());
        }

        internal BsplineCurveElement (Bentley.Internal.MicroStation.Elements.Element element) : base (element)
        {
        }

        /// <summary>The curve of the element.</summary>
        public BsplineCurve ExtractBsplineCurve ()
        {
            return new BsplineCurve (GetVertices ());
        }

        /// <summary>The interpolation curve through the element's points.</summary>
        public InterpolationCurve ExtractInterpolationCurve ()
        {
            return new InterpolationCurve (GetVertices ());
        }
    }
}

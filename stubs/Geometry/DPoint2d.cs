// Stand-in for the geometry library: a point in the plane, with fields x, y and properties X, Y.
namespace Bentley.Geometry
{
    public struct DPoint2d
    {
        public double x;
        public double y;

        public DPoint2d (double x, double y) { this.x = x; this.y = y; }

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        /// <summary>Each coordinate within the tolerance of the other point's.</summary>
        public bool IsEqual (ref DPoint2d other, double tolerance)
        {
            return System.Math.Abs (other.x - x) <= tolerance && System.Math.Abs (other.y - y) <= tolerance;
        }

    }
}

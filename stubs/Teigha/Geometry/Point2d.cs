// Stand-in for the DWG library: a point in the plane, with real math.
namespace Teigha.Geometry
{
    public struct Point2d : System.IFormattable
    {
        internal double x;
        internal double y;

        public Point2d(double x, double y) { this.x = x; this.y = y; }

        public double X { get { return x; } }
        public double Y { get { return y; } }

        public double GetDistanceTo(Point2d point) { return (point - this).Length; }

        public bool IsEqualTo(Point2d point, Tolerance tolerance) { return GetDistanceTo(point) <= tolerance.EqualPoint; }
        public bool IsEqualTo(Point2d point) { return IsEqualTo(point, Tolerance.Global); }

        public static Vector2d operator -(Point2d a, Point2d b) { return new Vector2d(a.x - b.x, a.y - b.y); }
        public static Point2d operator +(Point2d p, Vector2d v) { return new Point2d(p.x + v.x, p.y + v.y); }
        public static bool operator ==(Point2d a, Point2d b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Point2d a, Point2d b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Point2d && (Point2d)obj == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() * 31); }
        public override string ToString() { return ToString(null, null); }
        public string ToString(string format, System.IFormatProvider provider) { return "(" + x.ToString(format, provider) + "," + y.ToString(format, provider) + ")"; }
    }
}

// Stand-in for the DWG library: a point in space, with real math.
namespace Teigha.Geometry
{
    public struct Point3d
    {
        internal double x;
        internal double y;
        internal double z;

        public Point3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public static Point3d Origin { get { return new Point3d(0, 0, 0); } }

        public double X { get { return x; } }
        public double Y { get { return y; } }
        public double Z { get { return z; } }

        public double DistanceTo(Point3d point) { return (point - this).Length; }

        public bool IsEqualTo(Point3d point, Tolerance tolerance) { return DistanceTo(point) <= tolerance.EqualPoint; }
        public bool IsEqualTo(Point3d point) { return IsEqualTo(point, Tolerance.Global); }

        public Point3d TransformBy(Matrix3d m) { return m * this; }

        public static Vector3d operator -(Point3d a, Point3d b) { return new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Point3d operator +(Point3d p, Vector3d v) { return new Point3d(p.x + v.x, p.y + v.y, p.z + v.z); }
        public static bool operator ==(Point3d a, Point3d b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Point3d a, Point3d b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Point3d && (Point3d)obj == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() * 31) ^ (z.GetHashCode() * 961); }
        public override string ToString() { return "(" + x + "," + y + "," + z + ")"; }
    }
}

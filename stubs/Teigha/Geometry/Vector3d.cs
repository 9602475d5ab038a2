// Stand-in for the DWG library: a vector in space, with real math.
namespace Teigha.Geometry
{
    public struct Vector3d
    {
        internal double x;
        internal double y;
        internal double z;

        public Vector3d(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3d XAxis { get { return new Vector3d(1, 0, 0); } }
        public static Vector3d YAxis { get { return new Vector3d(0, 1, 0); } }
        public static Vector3d ZAxis { get { return new Vector3d(0, 0, 1); } }

        public double X { get { return x; } }
        public double Y { get { return y; } }
        public double Z { get { return z; } }
        public double Length { get { return System.Math.Sqrt(x * x + y * y + z * z); } }

        public double DotProduct(Vector3d v) { return x * v.x + y * v.y + z * v.z; }
        public Vector3d CrossProduct(Vector3d v) { return new Vector3d(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x); }
        public bool IsEqualTo(Vector3d vector, Tolerance tolerance) { return (this - vector).Length <= tolerance.EqualVector; }

        public static Vector3d operator -(Vector3d a, Vector3d b) { return new Vector3d(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3d operator +(Vector3d a, Vector3d b) { return new Vector3d(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3d operator *(double s, Vector3d v) { return new Vector3d(s * v.x, s * v.y, s * v.z); }
        public static bool operator ==(Vector3d a, Vector3d b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
        public static bool operator !=(Vector3d a, Vector3d b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Vector3d && (Vector3d)obj == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() * 31) ^ (z.GetHashCode() * 961); }
        public override string ToString() { return "(" + x + "," + y + "," + z + ")"; }
    }
}

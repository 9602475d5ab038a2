// Stand-in for the DWG library: a vector in the plane, with real math.
namespace Teigha.Geometry
{
    public struct Vector2d : System.IFormattable
    {
        internal double x;
        internal double y;

        public Vector2d(double x, double y) { this.x = x; this.y = y; }

        public double X { get { return x; } }
        public double Y { get { return y; } }
        public double Length { get { return System.Math.Sqrt(x * x + y * y); } }

        public bool IsEqualTo(Vector2d vector, Tolerance tolerance) { return (this - vector).Length <= tolerance.EqualVector; }

        public static Vector2d operator -(Vector2d a, Vector2d b) { return new Vector2d(a.x - b.x, a.y - b.y); }
        public static Vector2d operator +(Vector2d a, Vector2d b) { return new Vector2d(a.x + b.x, a.y + b.y); }
        public static Vector2d operator *(double s, Vector2d v) { return new Vector2d(s * v.x, s * v.y); }
        public static bool operator ==(Vector2d a, Vector2d b) { return a.x == b.x && a.y == b.y; }
        public static bool operator !=(Vector2d a, Vector2d b) { return !(a == b); }
        public override bool Equals(object obj) { return obj is Vector2d && (Vector2d)obj == this; }
        public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() * 31); }
        public override string ToString() { return ToString(null, null); }
        public string ToString(string format, System.IFormatProvider provider) { return "(" + x.ToString(format, provider) + "," + y.ToString(format, provider) + ")"; }
    }
}

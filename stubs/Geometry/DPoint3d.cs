// Stand-in for the geometry library: a point (or vector) in 3D, with fields x, y, z and properties X, Y, Z.
using System;

namespace Bentley.Geometry
{
    public struct DPoint3d
    {
        public double x;
        public double y;
        public double z;

        public DPoint3d (double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public DPoint3d (double x, double y) : this (x, y, 0.0) { }

        public double X { get { return x; } set { x = value; } }
        public double Y { get { return y; } set { y = value; } }
        public double Z { get { return z; } set { z = value; } }

        public double Distance (DPoint3d other)
        {
            double dx = other.x - x, dy = other.y - y, dz = other.z - z;
            return Math.Sqrt (dx * dx + dy * dy + dz * dz);
        }

        public double Distance (ref DPoint3d other)
        {
            return Distance (other);
        }

        public double DistanceXY (DPoint3d other)
        {
            double dx = other.x - x, dy = other.y - y;
            return Math.Sqrt (dx * dx + dy * dy);
        }

        public static DPoint3d operator + (DPoint3d a, DPoint3d b) { return new DPoint3d (a.x + b.x, a.y + b.y, a.z + b.z); }
        public static DPoint3d operator - (DPoint3d a, DPoint3d b) { return new DPoint3d (a.x - b.x, a.y - b.y, a.z - b.z); }
        public static DPoint3d operator * (DPoint3d a, double s) { return new DPoint3d (a.x * s, a.y * s, a.z * s); }

        public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", x, y, z); }
    }
}

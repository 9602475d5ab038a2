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

        /// <summary>Each coordinate within the tolerance of the other point's.</summary>
        /// <summary>Exactly the same point.</summary>
        public bool IsEqual (ref DPoint3d other)
        {
            return X == other.X && Y == other.Y && Z == other.Z;
        }

        public bool IsEqual (ref DPoint3d other, double tolerance)
        {
            return Math.Abs (other.x - x) <= tolerance && Math.Abs (other.y - y) <= tolerance && Math.Abs (other.z - z) <= tolerance;
        }

        public static DPoint3d FromXYZ (double x, double y, double z) { return new DPoint3d (x, y, z); }

        /// <summary>The point at fraction f of the way from a to b.</summary>
        public static DPoint3d FromInterpolate (ref DPoint3d a, double f, ref DPoint3d b)
        {
            return new DPoint3d (a.x + f * (b.x - a.x), a.y + f * (b.y - a.y), a.z + f * (b.z - a.z));
        }

        /// <summary>The z of the cross product of the vectors from this point to a and to b.</summary>
        public double CrossProductToPointsXY (ref DPoint3d a, ref DPoint3d b)
        {
            return (a.x - x) * (b.y - y) - (a.y - y) * (b.x - x);
        }

        public override string ToString () { return string.Format (System.Globalization.CultureInfo.InvariantCulture, "{0},{1},{2}", x, y, z); }
    }
}

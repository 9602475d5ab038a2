// Stand-in for the host program's COM-style object model: a point of three coordinates.
namespace Bentley.Interop.MicroStationDGN
{
    public struct Point3d
    {
        public double X;
        public double Y;
        public double Z;

        internal Bentley.Geometry.DPoint3d ToDPoint3d ()
        {
            return new Bentley.Geometry.DPoint3d (X, Y, Z);
        }

        internal static Point3d FromDPoint3d (Bentley.Geometry.DPoint3d point)
        {
            return new Point3d { X = point.X, Y = point.Y, Z = point.Z };
        }

        internal double DistanceTo (Point3d other)
        {
            return System.Math.Sqrt ((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y) + (Z - other.Z) * (Z - other.Z));
        }
    }
}

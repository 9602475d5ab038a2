// Stand-in for the host program's COM-style object model: a point of three coordinates, in master units as the object
// model has them (a model keeps its elements' points in units of resolution: FromUors/ToUors convert).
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

        /// <summary>The model's units of resolution a master unit (the active model's for none).</summary>
        internal static double UorsPerMaster (Bentley.Internal.MicroStation.ModelReference model)
        {
            model = model ?? Bentley.Internal.MicroStation.ModelReference.Active;
            return model.UorPerMaster > 0 ? model.UorPerMaster : 1;
        }

        /// <summary>A point of the model (units of resolution) in master units.</summary>
        internal static Point3d FromUors (Bentley.Geometry.DPoint3d point, Bentley.Internal.MicroStation.ModelReference model)
        {
            double uors = UorsPerMaster (model);
            return new Point3d { X = point.X / uors, Y = point.Y / uors, Z = point.Z / uors };
        }

        /// <summary>The point in the model's units of resolution.</summary>
        internal Bentley.Geometry.DPoint3d ToUors (Bentley.Internal.MicroStation.ModelReference model)
        {
            double uors = UorsPerMaster (model);
            return new Bentley.Geometry.DPoint3d (X * uors, Y * uors, Z * uors);
        }

        internal double DistanceTo (Point3d other)
        {
            return System.Math.Sqrt ((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y) + (Z - other.Z) * (Z - other.Z));
        }
    }
}

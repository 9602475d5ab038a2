// Stand-in for the host program's COM-style object model: a box by its lowest and highest corners.
using System.Collections.Generic;
using Bentley.Geometry;

namespace Bentley.Interop.MicroStationDGN
{
    public struct Range3d
    {
        public Point3d Low;
        public Point3d High;

        /// <summary>The box of the points; all zero for none.</summary>
        internal static Range3d Of (IEnumerable<DPoint3d> points)
        {
            Range3d range = new Range3d ();
            bool first = true;
            foreach (DPoint3d p in points)
            {
                if (first || p.X < range.Low.X) range.Low.X = p.X;
                if (first || p.Y < range.Low.Y) range.Low.Y = p.Y;
                if (first || p.Z < range.Low.Z) range.Low.Z = p.Z;
                if (first || p.X > range.High.X) range.High.X = p.X;
                if (first || p.Y > range.High.Y) range.High.Y = p.Y;
                if (first || p.Z > range.High.Z) range.High.Z = p.Z;
                first = false;
            }
            return range;
        }

        internal bool Contains (Point3d point)
        {
            return point.X >= Low.X && point.X <= High.X && point.Y >= Low.Y && point.Y <= High.Y;
        }
    }
}

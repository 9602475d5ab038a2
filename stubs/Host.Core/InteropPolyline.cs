// Stand-in for the host program's COM-style object model: walking an element along the polyline of its vertices.
using System;

namespace Bentley.Interop.MicroStationDGN
{
    internal static class InteropPolyline
    {
        public static double Length (Point3d[] v)
        {
            double length = 0;
            for (int i = 1; i < v.Length; i++)
                length += v[i - 1].DistanceTo (v[i]);
            return length;
        }

        /// <summary>The point of the segment a-b nearest the point, seen in plan (the foot of the perpendicular from it, clamped to
        /// the segment).</summary>
        public static Point3d Foot (Point3d a, Point3d b, Point3d point)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, length = dx * dx + dy * dy;
            double t = length > 0 ? Math.Max (0, Math.Min (1, ((point.X - a.X) * dx + (point.Y - a.Y) * dy) / length)) : 0;
            return new Point3d { X = a.X + t * dx, Y = a.Y + t * dy, Z = a.Z + t * (b.Z - a.Z) };
        }

        /// <summary>The point at that distance along the vertices from the first (clamped to the ends).</summary>
        public static Point3d PointAtDistance (Point3d[] v, double distance)
        {
            if (0 == v.Length)
                return new Point3d ();
            for (int i = 1; i < v.Length; i++)
            {
                double segment = v[i - 1].DistanceTo (v[i]);
                if (distance <= segment && segment > 0)
                {
                    double f = Math.Max (0, distance) / segment;
                    return new Point3d { X = v[i - 1].X + f * (v[i].X - v[i - 1].X), Y = v[i - 1].Y + f * (v[i].Y - v[i - 1].Y), Z = v[i - 1].Z + f * (v[i].Z - v[i - 1].Z) };
                }
                distance -= segment;
            }
            return v[v.Length - 1];
        }
    }
}

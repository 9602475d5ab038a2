// Stand-in for the host program's COM-style object model: an open element that can take part in a chain (line, arc, curve, complex string):
// its geometry seen as the polyline of its vertices (arcs and curves stroked).
using System;
using Bentley.Geometry;

namespace Bentley.Interop.MicroStationDGN
{
    public class ChainableElement : Element, TraversableElement
    {
        internal ChainableElement (Bentley.Internal.MicroStation.Elements.Element.ElementType type) : base (type)
        {
        }

        internal ChainableElement (Bentley.Internal.MicroStation.Elements.Element element) : base (element)
        {
        }

        /// <summary>The element's points in order; the stored points for vertex elements.</summary>
        public virtual Point3d[] GetVertices ()
        {
            return StoredVertices ();
        }

        public virtual Point3d StartPoint
        {
            get { Point3d[] v = GetVertices (); return 0 == v.Length ? new Point3d () : v[0]; }
            set { if (Points.Count > 0) Points[0] = value.ToDPoint3d (); }
        }

        public virtual Point3d EndPoint
        {
            get { Point3d[] v = GetVertices (); return 0 == v.Length ? new Point3d () : v[v.Length - 1]; }
            set { if (Points.Count > 0) Points[Points.Count - 1] = value.ToDPoint3d (); }
        }

        /// <summary>The length along the element.</summary>
        public virtual double Length
        {
            get { return InteropPolyline.Length (GetVertices ()); }
        }

        /// <summary>The point at that distance along the element from its start (clamped to its ends).</summary>
        public Point3d PointAtDistance (double distance)
        {
            return InteropPolyline.PointAtDistance (GetVertices (), distance);
        }

        /// <summary>Where the element crosses the other (seen in plan): the points on this element.</summary>
        public Point3d[] GetIntersectionPoints (Element other, ref Matrix3d rotation)
        {
            return Intersections (other, true);
        }

        public Point3d[] GetIntersectionPoints (Element other, Matrix3d rotation)
        {
            return Intersections (other, true);
        }

        /// <summary>Where the element crosses the other (seen in plan): the points on the other element.</summary>
        public Point3d[] GetIntersectionPointsOnIntersector (Element other, ref Matrix3d rotation)
        {
            return Intersections (other, false);
        }

        public Point3d[] GetIntersectionPointsOnIntersector (Element other, Matrix3d rotation)
        {
            return Intersections (other, false);
        }

        /// <summary>The point of the element nearest the point, seen in plan (the foot of the perpendicular from it).</summary>
        public Point3d ProjectPointOnPerpendicular (ref Point3d point, ref Matrix3d view)
        {
            Point3d[] v = GetVertices ();
            Point3d best = v.Length > 0 ? v[0] : point;
            double bestDistance = double.MaxValue;
            for (int i = 1; i < v.Length; i++)
            {
                Point3d foot = InteropPolyline.Foot (v[i - 1], v[i], point);
                double ex = foot.X - point.X, ey = foot.Y - point.Y, distance = ex * ex + ey * ey;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = foot;
                }
            }
            return best;
        }

        public Point3d ProjectPointOnPerpendicular (Point3d point, Matrix3d view)
        {
            return ProjectPointOnPerpendicular (ref point, ref view);
        }

        private Point3d[] Intersections (Element other, bool onThis)
        {
            System.Collections.Generic.List<Point3d> found = new System.Collections.Generic.List<Point3d> ();
            TraversableElement traversable = other as TraversableElement;
            if (null == traversable)
                return found.ToArray ();
            Point3d[] a = GetVertices (), b = traversable.GetVertices ();
            for (int i = 1; i < a.Length; i++)
                for (int j = 1; j < b.Length; j++)
                {
                    double d1x = a[i].X - a[i - 1].X, d1y = a[i].Y - a[i - 1].Y, d2x = b[j].X - b[j - 1].X, d2y = b[j].Y - b[j - 1].Y;
                    double den = d1x * d2y - d1y * d2x;
                    if (Math.Abs (den) < 1e-12)
                        continue;
                    double ex = b[j - 1].X - a[i - 1].X, ey = b[j - 1].Y - a[i - 1].Y;
                    double t = (ex * d2y - ey * d2x) / den, u = (ex * d1y - ey * d1x) / den;
                    if (t < -1e-9 || t > 1 + 1e-9 || u < -1e-9 || u > 1 + 1e-9)
                        continue;
                    Point3d p = onThis
                        ? new Point3d { X = a[i - 1].X + t * d1x, Y = a[i - 1].Y + t * d1y, Z = a[i - 1].Z + t * (a[i].Z - a[i - 1].Z) }
                        : new Point3d { X = b[j - 1].X + u * d2x, Y = b[j - 1].Y + u * d2y, Z = b[j - 1].Z + u * (b[j].Z - b[j - 1].Z) };
                    if (!found.Exists (q => q.DistanceTo (p) < 1e-9))
                        found.Add (p);
                }
            return found.ToArray ();
        }

        /// <summary>Turns the element's direction around.</summary>
        public virtual void Reverse ()
        {
            DPoint3d[] points = new DPoint3d[Points.Count];
            Points.CopyTo (points, 0);
            Array.Reverse (points);
            Points.Clear ();
            foreach (DPoint3d point in points)
                Points.Add (point);
        }
    }
}

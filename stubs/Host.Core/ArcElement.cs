// Stand-in for the host program's COM-style object model: an elliptic arc: center, radii, rotation, start and sweep angles (radians).
// In a model it keeps, as the model's arcs do, its start, middle and end points; taken back it is the circular arc through them.
using System;

namespace Bentley.Interop.MicroStationDGN
{
    public class ArcElement : ChainableElement
    {
        internal ArcElement (Point3d center, double primaryRadius, double secondaryRadius, Matrix3d rotation, double startAngle, double sweepAngle)
            : base (Bentley.Internal.MicroStation.Elements.Element.ElementType.Arc)
        {
            CenterPoint = center;
            PrimaryRadius = primaryRadius;
            SecondaryRadius = secondaryRadius;
            Rotation = rotation;
            StartAngle = startAngle;
            SweepAngle = sweepAngle;
            Store ();
        }

        internal ArcElement (Bentley.Internal.MicroStation.Elements.Element element) : base (element)
        {
            Rotation = Matrix3d.Identity;
            if (Points.Count < 3)
                return;
            ArcElement arc = ThroughPoints (Point3d.FromDPoint3d (Points[0]), Point3d.FromDPoint3d (Points[1]), Point3d.FromDPoint3d (Points[2]));
            if (null == arc)
                return;
            CenterPoint = arc.CenterPoint;
            PrimaryRadius = SecondaryRadius = arc.PrimaryRadius;
            StartAngle = arc.StartAngle;
            SweepAngle = arc.SweepAngle;
        }

        private static double Normalize (double angle)
        {
            angle %= 2 * Math.PI;
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        /// <summary>The arc through three points (counter-clockwise or clockwise as they run).</summary>
        internal static ArcElement ThroughPoints (Point3d start, Point3d middle, Point3d end)
        {
            double ax = start.X, ay = start.Y, bx = middle.X, by = middle.Y, cx = end.X, cy = end.Y;
            double d = 2 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
            if (Math.Abs (d) < 1e-12)
                return null;
            double ux = ((ax * ax + ay * ay) * (by - cy) + (bx * bx + by * by) * (cy - ay) + (cx * cx + cy * cy) * (ay - by)) / d;
            double uy = ((ax * ax + ay * ay) * (cx - bx) + (bx * bx + by * by) * (ax - cx) + (cx * cx + cy * cy) * (bx - ax)) / d;
            Point3d center = new Point3d { X = ux, Y = uy, Z = start.Z };
            double r = center.DistanceTo (start);
            double a0 = Math.Atan2 (ay - uy, ax - ux);
            double toMid = Normalize (Math.Atan2 (by - uy, bx - ux) - a0), toEnd = Normalize (Math.Atan2 (cy - uy, cx - ux) - a0);
            double sweep = toMid <= toEnd ? toEnd : toEnd - 2 * Math.PI;
            return new ArcElement (center, r, r, Matrix3d.Identity, a0, sweep);
        }

        /// <summary>The arc from start about center to the end's direction, the shorter way.</summary>
        internal static ArcElement FromStartCenterEnd (Point3d start, Point3d center, Point3d end)
        {
            double r = center.DistanceTo (start);
            double a0 = Math.Atan2 (start.Y - center.Y, start.X - center.X);
            double sweep = Normalize (Math.Atan2 (end.Y - center.Y, end.X - center.X) - a0);
            if (sweep > Math.PI)
                sweep -= 2 * Math.PI;
            return new ArcElement (center, r, r, Matrix3d.Identity, a0, sweep);
        }

        private void Store ()
        {
            Points.Clear ();
            Points.Add (PointAt (StartAngle).ToDPoint3d ());
            Points.Add (PointAt (StartAngle + SweepAngle / 2).ToDPoint3d ());
            Points.Add (PointAt (StartAngle + SweepAngle).ToDPoint3d ());
        }

        public Point3d CenterPoint { get; set; }

        public double PrimaryRadius { get; set; }

        public double SecondaryRadius { get; set; }

        public Matrix3d Rotation { get; set; }

        public double StartAngle { get; set; }

        public bool IsCircular
        {
            get { return System.Math.Abs (PrimaryRadius - SecondaryRadius) <= 1e-9 * System.Math.Max (1, PrimaryRadius); }
        }

        public double SweepAngle { get; set; }

        /// <summary>The arc's point at that angle.</summary>
        private Point3d PointAt (double angle)
        {
            Point3d offset = Rotation.Multiply (PrimaryRadius * Math.Cos (angle), SecondaryRadius * Math.Sin (angle), 0);
            return new Point3d { X = CenterPoint.X + offset.X, Y = CenterPoint.Y + offset.Y, Z = CenterPoint.Z + offset.Z };
        }

        public override Point3d StartPoint
        {
            get { return PointAt (StartAngle); }
        }

        public override Point3d EndPoint
        {
            get { return PointAt (StartAngle + SweepAngle); }
        }

        public override double Length
        {
            get { return Math.Abs (SweepAngle) * (PrimaryRadius + SecondaryRadius) / 2; }
        }

        /// <summary>The arc stroked into 64 chords.</summary>
        public override Point3d[] GetVertices ()
        {
            Point3d[] vertices = new Point3d[65];
            for (int i = 0; i <= 64; i++)
                vertices[i] = PointAt (StartAngle + SweepAngle * i / 64);
            return vertices;
        }

        public override void Reverse ()
        {
            StartAngle += SweepAngle;
            SweepAngle = -SweepAngle;
            Store ();
        }

        public override void Move (ref Point3d offset)
        {
            CenterPoint = new Point3d { X = CenterPoint.X + offset.X, Y = CenterPoint.Y + offset.Y, Z = CenterPoint.Z + offset.Z };
            Store ();
        }

        public override void Rewrite ()
        {
            Store ();
            base.Rewrite ();
        }
    }
}

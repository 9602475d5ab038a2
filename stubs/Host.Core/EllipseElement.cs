// Stand-in for the host program's COM-style object model: an ellipse (a circle when its radii are equal): center, radii, rotation.
// In a model it keeps, as the model's circles do, three points of its perimeter; taken back it is the circle through them.
using System;

namespace Bentley.Interop.MicroStationDGN
{
    public class EllipseElement : Element, ClosedElement, TraversableElement
    {
        internal EllipseElement (Point3d center, double primaryRadius, double secondaryRadius, Matrix3d rotation) : base (Bentley.Internal.MicroStation.Elements.Element.ElementType.Ellipse)
        {
            CenterPoint = center;
            PrimaryRadius = primaryRadius;
            SecondaryRadius = secondaryRadius;
            Rotation = rotation;
            Points.Add (PointAt (0).ToDPoint3d ());
            Points.Add (PointAt (2 * Math.PI / 3).ToDPoint3d ());
            Points.Add (PointAt (4 * Math.PI / 3).ToDPoint3d ());
        }

        internal EllipseElement (Bentley.Internal.MicroStation.Elements.Element element) : base (element)
        {
            Rotation = Matrix3d.Identity;
            if (Points.Count < 3)
                return;
            ArcElement circle = ArcElement.ThroughPoints (Point3d.FromDPoint3d (Points[0]), Point3d.FromDPoint3d (Points[1]), Point3d.FromDPoint3d (Points[2]));
            if (null == circle)
                return;
            CenterPoint = circle.CenterPoint;
            PrimaryRadius = SecondaryRadius = circle.PrimaryRadius;
        }

        public Point3d CenterPoint { get; set; }

        public double PrimaryRadius { get; set; }

        public double SecondaryRadius { get; set; }

        public Matrix3d Rotation { get; set; }

        public MsdFillMode FillMode { get; set; }

        public int FillColor { get; set; }

        public bool IsFilled
        {
            get { return MsdFillMode.msdFillModeFilled == FillMode; }
            set { FillMode = value ? MsdFillMode.msdFillModeFilled : MsdFillMode.msdFillModeNotFilled; }
        }

        public Point3d PointAtDistance (double distance)
        {
            return InteropPolyline.PointAtDistance (GetVertices (), distance);
        }

        private Point3d PointAt (double angle)
        {
            Point3d offset = Rotation.Multiply (PrimaryRadius * Math.Cos (angle), SecondaryRadius * Math.Sin (angle), 0);
            return new Point3d { X = CenterPoint.X + offset.X, Y = CenterPoint.Y + offset.Y, Z = CenterPoint.Z + offset.Z };
        }

        public override void Move (ref Point3d offset)
        {
            base.Move (ref offset);
            CenterPoint = new Point3d { X = CenterPoint.X + offset.X, Y = CenterPoint.Y + offset.Y, Z = CenterPoint.Z + offset.Z };
        }

        /// <summary>The ellipse stroked into 64 chords, closed.</summary>
        public Point3d[] GetVertices ()
        {
            Point3d[] vertices = new Point3d[65];
            for (int i = 0; i <= 64; i++)
                vertices[i] = PointAt (2 * Math.PI * i / 64);
            return vertices;
        }

        /// <summary>The length around the ellipse (Ramanujan's approximation; exact for a circle).</summary>
        public double Perimeter ()
        {
            double a = PrimaryRadius, b = SecondaryRadius;
            return Math.PI * (3 * (a + b) - Math.Sqrt ((3 * a + b) * (a + 3 * b)));
        }
    }
}

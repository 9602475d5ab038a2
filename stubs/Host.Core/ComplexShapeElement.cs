// Stand-in for the host program's COM-style object model: a closed chain of open elements. In a model it keeps the chain's vertices; taken
// back from a model its parts are the segments between them.
using System.Collections.Generic;

namespace Bentley.Interop.MicroStationDGN
{
    public class ComplexShapeElement : Element, ClosedElement, ComplexElement, TraversableElement
    {
        private readonly List<Element> m_parts = new List<Element> ();

        internal ComplexShapeElement (ChainableElement[] parts, MsdFillMode fillMode) : base ((Bentley.Internal.MicroStation.Elements.Element.ElementType)14)
        {
            m_parts.AddRange (parts);
            FillMode = fillMode;
            foreach (Point3d vertex in ComplexStringElement.ChainVertices (m_parts))
                Points.Add (vertex.ToDPoint3d ());
        }

        internal ComplexShapeElement (Bentley.Internal.MicroStation.Elements.Element element) : base (element)
        {
            for (int i = 1; i < Points.Count; i++)
                m_parts.Add (new LineElement (new[] { Point3d.FromDPoint3d (Points[i - 1]), Point3d.FromDPoint3d (Points[i]) }));
        }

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

        public double Perimeter ()
        {
            return InteropPolyline.Length (GetVertices ());
        }

        public ElementEnumerator GetSubElements ()
        {
            return new ElementEnumerator (m_parts);
        }

        public Point3d[] GetVertices ()
        {
            return StoredVertices ();
        }

        /// <summary>The area the chain's vertices enclose.</summary>
        public double Area ()
        {
            double area = 0;
            for (int i = 1; i < Points.Count; i++)
                area += Points[i - 1].X * Points[i].Y - Points[i].X * Points[i - 1].Y;
            if (Points.Count > 1)
                area += Points[Points.Count - 1].X * Points[0].Y - Points[0].X * Points[Points.Count - 1].Y;
            return System.Math.Abs (area) / 2;
        }

        /// <summary>The centre of the area the chain's vertices enclose (the vertices' mean when it encloses none).</summary>
        public Point3d Centroid ()
        {
            double twiceArea = 0, cx = 0, cy = 0, sx = 0, sy = 0, sz = 0;
            int n = Points.Count;
            for (int i = 0; i < n; i++)
            {
                var a = Points[i];
                var b = Points[(i + 1) % n];
                double cross = a.X * b.Y - b.X * a.Y;
                twiceArea += cross;
                cx += (a.X + b.X) * cross;
                cy += (a.Y + b.Y) * cross;
                sx += a.X;
                sy += a.Y;
                sz += a.Z;
            }
            Point3d centroid = new Point3d ();
            if (n == 0)
                return centroid;
            centroid.Z = sz / n;
            if (System.Math.Abs (twiceArea) < 1e-12)
            {
                centroid.X = sx / n;
                centroid.Y = sy / n;
            }
            else
            {
                centroid.X = cx / (3 * twiceArea);
                centroid.Y = cy / (3 * twiceArea);
            }
            return centroid;
        }
    }
}

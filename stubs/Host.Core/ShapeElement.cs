// Stand-in for the host program's COM-style object model: a closed shape of vertices (its last vertex repeats its first).
namespace Bentley.Interop.MicroStationDGN
{
    public class ShapeElement : Element, VertexList, ClosedElement, TraversableElement
    {
        internal ShapeElement (Point3d[] vertices) : base (Bentley.Internal.MicroStation.Elements.Element.ElementType.SHAPE)
        {
            foreach (Point3d vertex in vertices)
                Points.Add (vertex.ToDPoint3d ());
            if (vertices.Length > 0 && !vertices[0].Equals (vertices[vertices.Length - 1]))
                Points.Add (vertices[0].ToDPoint3d ());
        }

        internal ShapeElement (Bentley.Internal.MicroStation.Elements.Element element) : base (element)
        {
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

        public Point3d[] GetVertices ()
        {
            return StoredVertices ();
        }

        /// <summary>The vertex of that number (from 1).</summary>
        public Point3d get_Vertex (int index)
        {
            return Point3d.FromDPoint3d (Points[index - 1]);
        }

        public int VerticesCount
        {
            get { return Points.Count; }
        }

        public void ModifyVertex (int index, ref Point3d point)
        {
            Points[index] = point.ToDPoint3d ();
        }

        /// <summary>Takes out the vertex of that index (from 0).</summary>
        public void RemoveVertex (int index)
        {
            Points.RemoveAt (index);
        }
    }
}

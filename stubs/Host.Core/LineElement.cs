// Stand-in for the host program's COM-style object model: a line or line string.
namespace Bentley.Interop.MicroStationDGN
{
    public class LineElement : ChainableElement, VertexList
    {
        internal LineElement (Point3d[] vertices) : base (vertices.Length > 2 ? Bentley.Internal.MicroStation.Elements.Element.ElementType.LINE_STRING : Bentley.Internal.MicroStation.Elements.Element.ElementType.LINE)
        {
            foreach (Point3d vertex in vertices)
                Points.Add (vertex.ToDPoint3d ());
        }

        internal LineElement (Bentley.Internal.MicroStation.Elements.Element element) : base (element)
        {
        }

        public int VerticesCount
        {
            get { return Points.Count; }
        }

        /// <summary>The vertex of that number (from 1).</summary>
        public Point3d get_Vertex (int index)
        {
            return Point3d.FromDPoint3d (Points[index - 1]);
        }

        /// <summary>The segment (from 0) nearest the point in plan.</summary>
        public int GetClosestSegment (ref Point3d point)
        {
            Point3d[] v = StoredVertices ();
            int closest = 0;
            double best = double.MaxValue;
            for (int i = 1; i < v.Length; i++)
            {
                Point3d foot = InteropPolyline.Foot (v[i - 1], v[i], point);
                double ex = foot.X - point.X, ey = foot.Y - point.Y, distance = ex * ex + ey * ey;
                if (distance < best)
                {
                    best = distance;
                    closest = i - 1;
                }
            }
            return closest;
        }

        public int GetClosestSegment (Point3d point)
        {
            return GetClosestSegment (ref point);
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

        public void ModifyVertex (int index, Point3d point)
        {
            ModifyVertex (index, ref point);
        }
    }
}

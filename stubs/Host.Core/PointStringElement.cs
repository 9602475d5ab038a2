// Stand-in for the host program's COM-style object model: a string of separate points.
namespace Bentley.Interop.MicroStationDGN
{
    public class PointStringElement : Element, VertexList
    {
        internal PointStringElement (Bentley.Internal.MicroStation.Elements.Element element) : base (element)
        {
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

// Stand-in for the host program's COM-style object model: an element made of vertices (line, line string, shape, point string).
namespace Bentley.Interop.MicroStationDGN
{
    public interface VertexList
    {
        Point3d[] GetVertices ();
        int VerticesCount { get; }
        void ModifyVertex (int index, ref Point3d point);
        void RemoveVertex (int index);
    }
}

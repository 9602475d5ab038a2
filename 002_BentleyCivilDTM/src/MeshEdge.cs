/*
 * Pairs two mesh point indices; Mesh.BuildEdges puts the smaller in Vertex1.
 */
namespace Bentley.Civil.DTM
    {
    class MeshEdge
        {
        public int Vertex1, Vertex2;

        public MeshEdge (int vertex1, int vertex2)
            {
            Vertex1 = vertex1;
            Vertex2 = vertex2;
            }
        }
    }

/*
 * Vertex record for the solids, holding the position and normal that Draw passes to OpenGL.
 */
using OpenTK;
using CPEngineControl.OpenGL.Solids;

namespace CPEngineControl.OpenGL.Solids
{
    internal struct VertexP3N3T2
    {
        public Vector3 Position;
        public Vector3 Normal;
    }
}

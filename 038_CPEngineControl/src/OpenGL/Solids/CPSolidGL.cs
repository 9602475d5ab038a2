using System;
using System.Collections.Generic;

namespace CPEngineControl.OpenGL.Solids
{
    class CPSolidGL
    {
        private VertexP3N3T2[] vertices;
        /// <summary>
        /// List of vertices for this object
        /// </summary>
        public VertexP3N3T2[] Vertices
        {
            get { return vertices; }
            set { vertices = value; }
        }

        /// <summary>
        /// Setup a vertex and do some normalisation
        /// </summary>
        /// <param name="position">Offset into the vertices list</param>
        /// <param name="x">X in world space</param>
        /// <param name="y">Y in world space</param>
        /// <param name="z">Z in world space</param>
        protected void SetVertex(int position, float x, float y, float z)
        {
            // The normal points from the origin to the vertex. A vertex at the origin is the base
            // centre of a solid built upward along +Z, so its normal points down.
            OpenTK.Vector3 pos = new OpenTK.Vector3(x, y, z);
            OpenTK.Vector3 normal = pos == OpenTK.Vector3.Zero ? -OpenTK.Vector3.UnitZ : OpenTK.Vector3.Normalize(pos);
            Vertices[position] = new VertexP3N3T2 { Position = pos, Normal = normal };
        }

        /// <summary>
        /// OpenGL drawing of the solid, provided by derived solids
        /// </summary>
        public virtual void Draw()
        {
        }
    }
}

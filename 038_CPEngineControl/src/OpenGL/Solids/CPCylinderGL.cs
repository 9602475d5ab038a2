/*
 * Builds a closed cylinder around the z axis, with its base at z 0 and its top at z height. The
 * constructor clamps the inputs and computes the vertex array once. Draw then sends it in
 * immediate mode as two triangle fans for the caps and a quad strip for the side. Vertex layout:
 * index 0 is the base centre, 1 to slices is the base ring, slices+1 to 2*slices is the top ring,
 * and the last index is the top centre.
 */
using System;
using OpenTK.Graphics.OpenGL;
using OpenTK;

namespace CPEngineControl.OpenGL.Solids
{
    /// <summary>
    /// Implements the Cylinder OpenGL representation
    /// </summary>
    internal class CPCylinderGL : CPSolidGL
    {
        #region members

        /// <summary>
        /// Being a byte, slices is at most 255, and the constructor raises any value below 4 to 4.
        /// </summary>
        byte slices;
        float radius;
        float height;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CPCylinderGL()
            : this(1, 1, 10)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CPCylinderGL(float radius, float height, byte slices)
        {
            // Non-positive radius or height falls back to 1, so the ring and caps never collapse
            // to zero size.
            if (radius <= 0)
                radius = 1;

            if (height <= 0)
                height = 1;

            if (slices < 4)
                slices = 4;

            this.slices = slices;
            this.radius = radius;
            this.height = height;
            CalculateVertices();
        }
        #endregion

        /// <summary>
        /// Creates the cylinder vertices
        /// </summary>
        private void CalculateVertices()
        {
            // Two rings plus two centres; for example slices 4 gives 10 vertices: base ring 1 to
            // 4, top ring 5 to 8, top centre 9.
            Vertices = new VertexP3N3T2[2 * slices + 2];

            SetVertex(0, 0, 0, 0); //center of the base
            SetVertex(Vertices.Length - 1, 0, 0, height); //center of the top

            // Angle step between ring points; with slices 4 it is pi/2, placing points at (r,0),
            // (0,r), (-r,0), (0,-r).
            double angle = (2 * Math.PI) / slices;
            int ij = 1;
            int ij2 = slices + 1;

            for (int i = 0; i < slices; i++)
            {
                double c = angle * i;

                // Despite the names, sin holds the cosine-based x coordinate and cos holds the
                // sine-based y coordinate.
                float sin = (float)Math.Cos(c) * radius;
                float cos = (float)Math.Sin(c) * radius;

                // Both rings fill in step, so base vertex i+1 and top vertex slices+i+1 share x
                // and y; the side strip relies on this pairing.
                SetVertex(ij++, sin, cos, 0);
                SetVertex(ij2++, sin, cos, height);
            }
        }

        public override void Draw()
        {
            // Base cap: the centre, then ring 1 to slices, then vertex 1 repeated to close the
            // last triangle.
            GL.Begin(BeginMode.TriangleFan);
            GL.Normal3(Vertices[0].Normal); //Center of the base
            GL.Vertex3(Vertices[0].Position);
            for (int i = 1; i <= slices; i++)
            {
                GL.Normal3(Vertices[i].Normal);
                GL.Vertex3(Vertices[i].Position);
            }

            GL.Normal3(Vertices[1].Normal); //First point of the base again!
            GL.Vertex3(Vertices[1].Position);
            GL.End();
            GL.Begin(BeginMode.TriangleFan);
            // Top cap walks the top ring backwards from Length-2 to slices+1 (8, 7, 6, 5 for
            // slices 4), then repeats Length-2 to close, so its winding runs opposite to the base
            // fan.
            GL.Normal3(Vertices[Vertices.Length - 1].Normal); //Center of the top
            GL.Vertex3(Vertices[Vertices.Length - 1].Position);
            for (int i = 1; i <= slices; i++)
            {
                GL.Normal3(Vertices[Vertices.Length - 1 - i].Normal);
                GL.Vertex3(Vertices[Vertices.Length - 1 - i].Position);
            }

            GL.Normal3(Vertices[Vertices.Length - 2].Normal); //First point of the top again!
            GL.Vertex3(Vertices[Vertices.Length - 2].Position);
            GL.End();

            // Each step pairs a base vertex with the top vertex above it; after slices pairs, the
            // first pair is repeated so the strip closes the seam, giving exactly slices quads.
            GL.Begin(BeginMode.QuadStrip);
            for (int i = 0; i < slices; i++)
            {
                GL.Normal3(Vertices[i + 1].Normal);
                GL.Vertex3(Vertices[i + 1].Position);
                GL.Normal3(Vertices[slices + i + 1].Normal);
                GL.Vertex3(Vertices[slices + i + 1].Position);
            }

            GL.Normal3(Vertices[1].Normal); //First point again!
            GL.Vertex3(Vertices[1].Position);
            GL.Normal3(Vertices[slices + 1].Normal);
            GL.Vertex3(Vertices[slices + 1].Position);
            GL.End();
        }
    }
}

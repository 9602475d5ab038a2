using System;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace CPEngineControl.OpenGL.Solids
{
    class CPConeGL : CPSolidGL
    {
        private float radius;
        private float height;
        /// <summary>
        /// Number of divisions along the cone
        /// </summary>
        private byte slices;

        /// <summary>
        /// Creates a unit cone
        /// </summary>
        public CPConeGL()
            : this(1, 1, 10)
        { }

        /// <summary>
        /// Creates a cone with a given height, radius and number of slices
        /// </summary>
        /// <param name="radius">Radius at the wide end</param>
        /// <param name="height">Height at the narrow end</param>
        /// <param name="slices">Number of slices that make up the cone (at least 4)</param>
        public CPConeGL(float radius, float height, byte slices)
        {
            // Non-positive sizes fall back to 1 and fewer than 4 slices become 4, so the cone is
            // never degenerate.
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

        /// <summary>
        /// Creates points that can be drawn with normal vectors for a cone
        /// </summary>
        private void CalculateVertices()
        {

            double angle, deltaAngle;
            float x, y, z;

            // Layout is the base centre at 0, the rim points at 1 to slices, and the apex at the
            // last index.
            Vertices = new VertexP3N3T2[slices + 2];

            // The sides

            // define unit cone, bottom at origin, axis along z
            SetVertex(0, 0, 0, 0);
            SetVertex(Vertices.Length - 1, 0, 0, height);
            // With 10 slices each rim step is 36 degrees.
            deltaAngle = (2 * Math.PI) / slices;
            for (int n = 0; n < slices; n++)
            {
                angle = deltaAngle * n;
                x = (float)Math.Cos(angle) * radius;
                y = (float)Math.Sin(angle) * radius;
                z = 0;
                SetVertex(n + 1, x, y, z);
            }
        }

        /// <summary>
        /// OpenGL display list implementation
        /// </summary>
        public override void Draw()
        {
            // bottom
            GL.Begin(BeginMode.TriangleFan);
            // The base fan centres on the origin; repeating rim vertex 1 at the end closes the
            // ring.
            GL.Normal3(Vertices[0].Normal);
            GL.Vertex3(Vertices[0].Position);
            for (int n = 1; n <= slices; n++)
            {
                GL.Normal3(Vertices[n].Normal);
                GL.Vertex3(Vertices[n].Position);
            }
            // repeat 1st vertex
            GL.Normal3(Vertices[1].Normal);
            GL.Vertex3(Vertices[1].Position);
            GL.End();

            // top
            GL.Begin(BeginMode.TriangleFan);
            // The side fan starts at the apex and walks the rim in reverse order, giving it the
            // opposite winding to the base.
            GL.Normal3(Vertices[Vertices.Length-1].Normal);
            GL.Vertex3(Vertices[Vertices.Length - 1].Position);
            for (int n = 1; n <= slices; n++)
            {
                GL.Normal3(Vertices[Vertices.Length-1-n].Normal);
                GL.Vertex3(Vertices[Vertices.Length-1-n].Position);
            }
            // repeat 1st vertex
            GL.Normal3(Vertices[Vertices.Length-2].Normal);
            GL.Vertex3(Vertices[Vertices.Length-2].Position);
            GL.End();
        }
    }
}

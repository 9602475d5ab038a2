/*
 * Builds a sphere of latitude rings around the centre (X, Y, Z), with its poles on the vertical
 * line through the centre. The constructor clamps the counts and radius, then computes positions
 * once and overwrites each normal with the unit vector from the centre. Draw sends a triangle fan
 * at each pole and a quad strip between each pair of neighbouring rings. Index 0 is the pole at
 * Z-radius, the last index is the pole at Z+radius, and the rings lie in between, slices vertices
 * each, ordered from the lower pole upward.
 */
using System;
using OpenTK.Graphics.OpenGL;
using OpenTK;

namespace CPEngineControl.OpenGL.Solids
{
    /// <summary>
    /// Implements the Sphere OpenGL representation
    /// </summary>
    internal class CPSphereGL : CPSolidGL
    {
        #region members

        byte slices;
        byte stacks;
        float radius;
        /// <summary>
        /// Centre offset added to every vertex position.
        /// </summary>
        float X;
        float Y;
        float Z;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CPSphereGL()
            : this(1, 10, 10, 0, 0, 0)
        {
        }

        /// <summary>
        /// Initializes a new instance of the class
        /// </summary>
        public CPSphereGL(float radius, byte slices, byte stacks, float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;

            if (radius <= 0)
                radius = 1;

            // Minimums are 4 slices and 2 stacks; 2 stacks yields a single ring between the poles.
            if (slices < 4)
                slices = 4;

            if (stacks < 2)
                stacks = 2;

            this.slices = slices;
            this.stacks = stacks;
            this.radius = radius;
            CalculateVertices();
        }
        #endregion

        /// <summary>
        /// Creates the sphere vertices
        /// </summary>
        private void CalculateVertices()
        {
            // stacks-1 rings of slices vertices plus two poles; slices 4 and stacks 3 give 4*2+2 =
            // 10, with rings at 1 to 4 and 5 to 8 and the upper pole at 9.
            Vertices = new VertexP3N3T2[(slices * (stacks - 1)) + 2];

            //vertices of the top and bottom circles
            SetVertex(0, X, Y, Z - radius);
            SetVertex(Vertices.Length - 1, X, Y, Z + radius);

            int ij = 1;

            // a is the polar angle per stack measured from the lower pole; b is the angle per
            // slice around a ring.
            double a = Math.PI / stacks;
            double b = (2 * Math.PI) / slices;

            for (int i = 1; i < stacks; i++)
            {
                // Ring i sits at polar angle a*i, and its radius follows from Pythagoras; with
                // radius 1 and stacks 3, ring 1 has z = Z-0.5 and r of about 0.866, and ring 2 has
                // z = Z+0.5 with the same r.
                double z = Z - (Math.Cos(a * i) * radius);
                double r = Math.Sqrt((radius * radius) - (z - Z) * (z - Z));

                //vertices of the circle
                for (int j = 0; j < slices; j++)
                {
                    double c = b * j;

                    // As in the cylinder, sin holds the x coordinate and cos holds the y
                    // coordinate.
                    float sin = X + (float)(r * Math.Cos(c));
                    float cos = Y + (float)(r * Math.Sin(c));

                    SetVertex(ij++, sin, cos, (float)z);
                }
            }

            // SetVertex points each normal from the world origin; a sphere's point out from its centre.
            Vector3 centre = new Vector3(X, Y, Z);
            // Every position, poles included, lies at distance radius from the centre, and radius
            // is positive, so no normalised vector is zero; the poles get (0,0,-1) and (0,0,1).
            for (int k = 0; k < Vertices.Length; k++)
                Vertices[k].Normal = Vector3.Normalize(Vertices[k].Position - centre);
        }

        public override void Draw()
        {
            //Top
            GL.Begin(BeginMode.TriangleFan);
            // Fan around pole 0 with the first ring, closed by repeating vertex 1.
            GL.Normal3(Vertices[0].Normal);
            GL.Vertex3(Vertices[0].Position);
            for (int i = 1; i <= slices; i++)
            {
                GL.Normal3(Vertices[i].Normal);
                GL.Vertex3(Vertices[i].Position);
            }

            GL.Normal3(Vertices[1].Normal); //First point of the base again!
            GL.Vertex3(Vertices[1].Position);
            GL.End();

            //Bottom
            GL.Begin(BeginMode.TriangleFan);
            // Fan around the last pole with the last ring walked backwards from Length-2, closed
            // by repeating Length-2.
            GL.Normal3(Vertices[Vertices.Length - 1].Normal);
            GL.Vertex3(Vertices[Vertices.Length - 1].Position);
            for (int i = 1; i <= slices; i++)
            {
                GL.Normal3(Vertices[Vertices.Length - 1 - i].Normal);
                GL.Vertex3(Vertices[Vertices.Length - 1 - i].Position);
            }

            GL.Normal3(Vertices[Vertices.Length - 2].Normal); //First point of the base again!
            GL.Vertex3(Vertices[Vertices.Length - 2].Position);
            GL.End();

            //center
            for (int i = 0; i < stacks - 2; i++)
            {
                // Band i joins ring i (starting at k1) to ring i+1 (starting at k2); with slices
                // 4, band 0 has k1 1 and k2 5. The stacks-1 rings give stacks-2 bands, so with 2
                // stacks no band is drawn.
                int k1 = i * slices + 1;
                int k2 = (i + 1) * slices + 1;
                GL.Begin(BeginMode.QuadStrip);
                for (int j = 0; j < slices; j++)
                {
                    GL.Normal3(Vertices[k1 + j].Normal);
                    GL.Vertex3(Vertices[k1 + j].Position);
                    GL.Normal3(Vertices[k2 + j].Normal);
                    GL.Vertex3(Vertices[k2 + j].Position);
                }

                // Repeating the first pair closes the band's seam between the last and first
                // slice.
                GL.Normal3(Vertices[k1].Normal); //First point again!
                GL.Vertex3(Vertices[k1].Position);
                GL.Normal3(Vertices[k2].Normal);
                GL.Vertex3(Vertices[k2].Position);
                GL.End();
            }
        }
    }
}

/*
 * Draws three grey reference circles that turn with the camera's view direction and up vector,
 * using fixed-function OpenGL. The constructor precomputes one closed circle of radius 40; Draw
 * squares the viewport, sets its own projection and view, and calls DrawArc three times under
 * different rotations, then restores the caller's projection and viewport.
 */
using OpenTK; using OpenTK.Graphics;  using OpenTK.Graphics.OpenGL;
using SysaNix;
using CPEngineControl.Interfaces;
using TortaTix.Point;
using System;

namespace CPEngineControl.OpenGL
{
    internal class CPArcBallGL
    {
        const int maxVertices = 100;

        private Single[] vertices = new Single[maxVertices * 3];

        /// <summary>
        /// Class constructor method
        /// </summary>
        public CPArcBallGL()
        {
            Double radius = 40.0;
            // Each step is 2π/100 radians, 3.6 degrees, so vertex i lies at angle i × 3.6°.
            Double angle = 2 * Math.PI / 100.0;

            for (int i = 0; i < maxVertices; ++i)
            {
                double theta = i * angle;
                vertices[3 * i] = (float)(radius * Math.Cos(theta));
                vertices[3 * i + 1] = (float)(radius * Math.Sin(theta));
                vertices[3 * i + 2] = 0;
            }

            // Vertex 99, values 297 to 299, is overwritten with vertex 0, so the 100-point line
            // strip ends where it started and closes the circle.
            vertices[297] = vertices[0];
            vertices[298] = vertices[1];
            vertices[299] = vertices[2];
        }

        /// <summary>
        /// Draw ArcBall
        /// </summary>
        /// <param name="projectionType">Projection type</param>
        public void Draw(CPCameraGL camera, CPProjectionType projectionType)
        {
            int[] iOldViewport = new Int32[4];
            GL.GetInteger(GetPName.Viewport, iOldViewport);

            Matrix4d modelview, projection;
            GL.GetDouble(GetPName.ModelviewMatrix, out modelview);
            GL.GetDouble(GetPName.ProjectionMatrix, out projection);

            Int32 newSize;

            // Centers a square viewport on the shorter side: an 800 × 600 viewport gives newSize
            // 100 and a 600 × 600 area starting at x 100.
            if (iOldViewport[2] > iOldViewport[3])
            {
                newSize = (int)((iOldViewport[2] - iOldViewport[3]) / 2.0);
                GL.Viewport(newSize, 0, iOldViewport[2] - 2 * newSize, iOldViewport[3]);
            }
            else
            {
                newSize = (int)((iOldViewport[3] - iOldViewport[2]) / 2.0);
                GL.Viewport(0, newSize, iOldViewport[2], iOldViewport[3] - 2 * newSize);
            }
            
            GL.MatrixMode(MatrixMode.Projection);
            Matrix4 ortho = Matrix4.CreateOrthographic(100.0f, 100.0f, -1000.0f, 1000.0f);
            GL.LoadMatrix(ref ortho);

            GL.MatrixMode(MatrixMode.Modelview);
            Vector3 center = new Vector3(0, 0, 0);
            // The eye sits 125 units behind the origin along the view direction, so the circles
            // follow the camera's orientation but not its position.
            Vector3 eye = center - 125 * camera.ViewDirection;
            Matrix4 model = Matrix4.LookAt(eye, center, camera.UpVector);

            GL.PushMatrix();
            {
                GL.LineWidth(1.0f);
                GL.Color3(0.4, 0.4, 0.4);

                // Top, Front, and Right
                DrawArc(ref model, 0, new Vector3(0, 0, 1));
                DrawArc(ref model, -90, new Vector3(1, 0, 0));
                DrawArc(ref model, 90, new Vector3(0, 1, 0));
            }
            GL.PopMatrix();

            // Reloads the saved projection and viewport; the matrix mode is left at Projection.
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref projection);
            GL.Viewport(iOldViewport[0], iOldViewport[1], iOldViewport[2], iOldViewport[3]);
        } 

        /// <summary>
        /// Replaces the current modelview with the view matrix, rotates by the angle in degrees
        /// about the axis and draws the shared vertices as a line strip, with push and pop keeping
        /// the caller's modelview.
        /// </summary>
        private void DrawArc(ref Matrix4 model, float rotation, Vector3 rotationAxis)
        {
            GL.PushMatrix();
            GL.LoadMatrix(ref model);
            GL.Rotate(rotation, rotationAxis);
            GL.EnableClientState(ArrayCap.VertexArray);
            GL.VertexPointer<Single>(3, VertexPointerType.Float, 0, vertices);
            GL.DrawArrays(BeginMode.LineStrip, 0, maxVertices);
            GL.DisableClientState(ArrayCap.VertexArray);
            GL.PopMatrix();
        }
        
    }
}

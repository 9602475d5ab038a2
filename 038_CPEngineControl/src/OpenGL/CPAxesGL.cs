/*
 * Draws a small orientation gizmo in a 150×150 pixel square at the lower-left corner of the
 * current viewport: three colored axes with cone tips, a white sphere at their origin, and text
 * labels. Draw saves the caller's viewport and projection, swaps in a fixed orthographic
 * projection, and builds a view matrix from the camera's direction and up vector only. The gizmo
 * therefore turns with the camera but never moves or scales with it. DrawAxis and WriteAxis each
 * load that shared view matrix themselves. Draw then restores the projection and viewport.
 */
using System.Drawing;
using CPEngineControl.OpenGL.Solids;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace CPEngineControl.OpenGL
{
    internal class CPAxesGL
    {
        #region axes' constants
        private const float axisLength     = 45.0f;
        /// <summary>
        /// The cone is translated by this length to sit at the shaft's end, and labels are offset
        /// from it.
        /// </summary>
        private const float cylinderHeight = 36.0f;
        #endregion

        private CPCylinderGL cylinder;
        private CPConeGL     cone;
        private CPSphereGL   sphere;
        private Font         axesFont;

        public bool IsXYZ { get; set; }

        public CPAxesGL(bool isXYZ)
        {
            // The cone's height matches the label offset in WriteAxis, so a label lands at 36 +
            // 8.999999 ≈ 45 units, just past the cone tip.
            const float coneHeight   = 8.999999f;
            const float cylinderRadius = 1.5f;

            cylinder    = new CPCylinderGL(cylinderRadius, cylinderHeight, 15);
            cone        = new CPConeGL(2.5f * cylinderRadius, coneHeight, 15);
            sphere      = new CPSphereGL(1.5f * cylinderRadius, 15, 15, 0.0f, 0.0f, 0.0f);

            IsXYZ = isXYZ;
            axesFont = new Font(FontFamily.GenericSansSerif, 8.0f);
        }

        public void Draw(CPCameraGL camera, CPProjectionType projectionType)
        {
            // Saved so the full-window viewport can be restored once the gizmo is drawn.
            int[] viewport = new int[4];
            GL.GetInteger(GetPName.Viewport, viewport);

            Matrix4d modelMatrix, projectionMatrix;
            GL.GetDouble(GetPName.ModelviewMatrix, out modelMatrix);
            GL.GetDouble(GetPName.ProjectionMatrix, out projectionMatrix);

            GL.Viewport(0, 0, 150, 150);

            GL.MatrixMode(MatrixMode.Projection);
            // A 150-unit-wide volume on a 150-pixel viewport gives one unit per pixel, so a
            // 45-unit axis spans about 45 pixels. The ±1000 depth range easily holds geometry
            // about 130 units from the eye.
            Matrix4 OpenTKProjectionMatrix = Matrix4.CreateOrthographic(150.0f, 150.0f, -1000.0f, 1000.0f);
            GL.LoadMatrix(ref OpenTKProjectionMatrix);

            GL.LineWidth(1.0f);

            GL.MatrixMode(MatrixMode.Modelview);

            Vector3 axesOrigin = new Vector3(0.0f, 0.0f, 0.0f);
            // The eye sits 130 units behind a fixed origin along the view direction, so only the
            // camera's orientation affects the gizmo.
            Vector3 axesEye = axesOrigin - 130 * camera.ViewDirection;

            Matrix4 axesModelMatrix = Matrix4.LookAt(axesEye, axesOrigin, camera.UpVector);
            GL.PushMatrix();

            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);

            // The rotations turn the local +Z, along which the cone is shifted, onto +X (90° about
            // Y) and +Y (−90° about X); Z needs none.
            DrawAxis(ref axesModelMatrix, 90.0f,  new Vector3(0.0f, 1.0f, 0.0f), Color.Red);
            DrawAxis(ref axesModelMatrix, -90.0f, new Vector3(1.0f, 0.0f, 0.0f), Color.Green);
            DrawAxis(ref axesModelMatrix, 0.0f,   new Vector3(0.0f, 0.0f, 1.0f), Color.Blue);

            GL.Color3(Color.White);

            GL.PushMatrix();
            GL.LoadMatrix(ref axesModelMatrix);
            sphere.Draw();
            GL.PopMatrix();

            GL.PopMatrix();

            // Called after the pop because WriteAxis pushes and loads the view matrix on its own.
            WriteAxis(ref axesModelMatrix, axesEye);

            GL.MatrixMode(MatrixMode.Projection);

            // Restores the caller's projection, but the matrix mode is left as Projection on
            // return.
            GL.LoadMatrix(ref projectionMatrix);
            GL.Viewport(viewport[0], viewport[1], viewport[2], viewport[3]);

        }

        private void DrawAxis(ref Matrix4 model, float rotation, Vector3 rotationAxis, Color color)
        {
            GL.Color3(color);
            GL.PushMatrix();
            GL.LoadMatrix(ref model);
            GL.Rotate(rotation, rotationAxis);
            cylinder.Draw();
            // Moves to the far end of the shaft so the cone caps it.
            GL.Translate(0.0f, 0.0f, cylinderHeight);
            cone.Draw();
            GL.PopMatrix();
        }

        private void WriteAxis(ref Matrix4 model, Vector3 position)
        {
            const float axesOffset = 8.999999f;

            GL.PushMatrix();
            GL.LoadMatrix(ref model);

            VertexP3N3T2 lastVertex = cone.Vertices[0];

            string a1 = "X";
            string a2 = "Y";
            string a3 = "Z";
            // Map-style names replace X/Y/Z when IsXYZ is false.
            if (IsXYZ == false)
            {
                a1 = "East";
                a2 = "North";
                a3 = "Elevation";
            }

            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, new float[] { 0.0f, 0.0f, 1.0f, 1.0f });
            // The texture is 20 pixels wide per character, so "Elevation" gets 180×20.
            CPTexturedTextGL zAxisText = new CPTexturedTextGL(20 * a3.Length, 20, axesFont);
            zAxisText.DrawText(0, 0, cylinderHeight + axesOffset, a3, Color.Blue);

            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, new float[] { 0.0f, 1.0f, 1.0f, 1.0f });
            CPTexturedTextGL yAxisText = new CPTexturedTextGL(20 * a2.Length, 20, axesFont);
            yAxisText.DrawText(0, cylinderHeight + axesOffset, 0, a2, Color.Green);

            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Diffuse, new float[] { 1.0f, 0.0f, 1.0f, 1.0f });
            CPTexturedTextGL xAxisText = new CPTexturedTextGL(20 * a1.Length, 20, axesFont);
            xAxisText.DrawText(cylinderHeight + axesOffset, 0, 0, a1, Color.Red);

            GL.PopMatrix();
        }
    }
}

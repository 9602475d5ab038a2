using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace CPEngineControl.OpenGL
{
    /// <summary>
    /// Contains location and reference into list information for symbols
    /// </summary>
    class CPSymbolGL
    {
        /// <summary>
        /// OpenGL display list number of the symbol
        /// </summary>
        public uint ListNumber { get; private set; }

        /// <summary>
        /// UTM Point location
        /// </summary>
        public Vector3d Position { get; set; }
        /// <summary>
        /// Symbol size
        /// </summary>
        public double Scale { get; private set; }
        /// <summary>
        /// Symbol bearing
        /// </summary>
        public double Rotation { get; private set; }

        public CPSymbolGL(uint listNumber, double scale, double rotation)
        {
            this.ListNumber = listNumber;
            this.Scale = scale;
            this.Rotation = rotation;
            Position = new Vector3d();
        }

        /// <summary>
        /// Turns data into something for OpenGL to show
        /// </summary>
        public void Draw()
        {
            // Culling is turned off and polygons drawn as outlines, so symbols stay visible from
            // either side; this state is left set for later drawing.
            GL.Disable(EnableCap.CullFace);
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            Vector3d Up_Rotate = new Vector3d(0, 0, 1);
            Vector3d scale_factor = new Vector3d(Scale, Scale, Scale);
            GL.PushMatrix();
            {
                GL.PointSize(1);
                // Translate, scale then rotate about Z, so the symbol turns about its own origin
                // before being scaled and placed at Position.
                GL.Translate(Position.X, Position.Y, Position.Z);
                GL.Scale(scale_factor);
                GL.Rotate(Rotation, Up_Rotate);
                // ListNumber must name a display list already compiled on this context.
                GL.CallList(ListNumber);   //calls the display list to build the next object in scene
            }
            GL.PopMatrix();
        }

    }
}

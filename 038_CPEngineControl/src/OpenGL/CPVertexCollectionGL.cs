using System.Collections.Generic;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace CPEngineControl.OpenGL
{
    /// <summary>
    /// Collection of points that follow a pattern for display
    /// </summary>
    class CPVertexCollectionGL
    {
        /// <summary>
        /// List of XYZ coordinates
        /// </summary>
        public List<double> Vertices { get; private set; }
        /// <summary>
        /// How the vertices should be drawn
        /// </summary>
        public DrawMode Mode { get; private set; }

        /// <summary>
        /// Defines the drawing method used.
        /// </summary>
        public enum DrawMode
        {
            LineStrip,
            Polygon,
            Lines,
            Points,
            None,
        };

        /// <summary>
        /// Creates an OpenGL collection ready for drawing
        /// </summary>
        /// <param name="mode">Display method</param>
        public CPVertexCollectionGL(DrawMode mode)
        {
            Mode = mode;
            Vertices = new List<double>();
        }

        /// <summary>
        /// Draws vertices according to the pattern set at creation
        /// </summary>
        public void Draw()
        {
            // None draws nothing, leaving no Begin without a matching End.
            if (Mode == DrawMode.None)
                return;
           
            switch (Mode)
            {
                case DrawMode.LineStrip:
                    GL.Begin(BeginMode.LineStrip);
                    break;
                case DrawMode.Polygon:
                    // Polygon mode turns on face culling and leaves it enabled after drawing.
                    GL.Enable(EnableCap.CullFace);
                    GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
                    GL.Begin(BeginMode.Polygon);
                    break;
                case DrawMode.Lines:
                    GL.Begin(BeginMode.Lines);
                    break;
                case DrawMode.Points:
                    GL.Begin(BeginMode.Points);
                    GL.PointSize(1.0f);
                    break;
            }
            // Vertices must hold whole X,Y,Z triples; a trailing partial triple throws.
            for (int i = 0; i < Vertices.Count; i += 3)
            {
                GL.Vertex3(Vertices[i], Vertices[i + 1], Vertices[i + 2]);
                
            }
            GL.End();
        }
    }
}

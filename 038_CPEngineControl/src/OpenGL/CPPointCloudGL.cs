using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using OpenTK.Graphics.OpenGL;
using SysaNix;
using TortaTix.Point;

namespace CPEngineControl.OpenGL
{
	/// <summary>
	/// Different ways of drawing the point cloud mesh
	/// </summary>
	enum MeshType
	{
		TrianglePoints,
		TriangleSides,
		Squares,
	}

	/// <summary>
	/// Display triangular mesh within the OpenGL control
	/// </summary>
	class CPPointCloudGL
	{
		/// <summary>
		/// Point coordinates, X,Y,Z,X,Y,Z...
		/// </summary>
		public CPMultiList<double> Vertices { get ; set; }
        
        /// <summary>
        /// Vector normals indexed to their corresponding points
        /// </summary>
        public CPMultiList<double> Normals { get; set; }

		/// <summary>
		/// Indexes of the vertices for each triangle
		/// </summary>
		public CPMultiList<uint> FaceIndexes { get; set; }

		/// <summary>
		/// Optional colours for each vertex, R,G,B,A,R,G,B,A...
		/// </summary>
		public CPMultiList<byte> VertexColors { get; set; }

		/// <summary>
		/// True to show mesh or false to show points
		/// </summary>
		public bool ShowMesh { get; set; }

		/// <summary>
		/// True if points should be shown
		/// </summary>
		public bool ShowPoints { get; set; }

		/// <summary>
		/// Colour of the points themselves
		/// </summary>
		public Color Color { get; set; }

		/// <summary>
		/// Colour of the triangles that form the mesh
		/// </summary>
		public Color MeshColor { get; set; }

        /// <summary>
        /// Edges for point highlighting
        /// </summary>
        private List<byte> selectionColors;

		/// <summary>
		/// How to draw the mesh
		/// </summary>
		public MeshType MeshType { get; set; }

		/// <summary>
		/// Subtractive translation vector
		/// </summary>
		public CPPoint3D TranslationPoint { get; set; }

        /// <summary>
        /// Edges to allow direct editing from line drawing.
        /// Note that the graph does not know what vertex indexes they actually corresond to
        /// </summary>
        private List<uint> edgeList;

        /// <summary>
        /// Starting name for edges
        /// </summary>
        private int firstEdgeName;

		/// <summary>
		/// Initialises with default values
		/// </summary>
		public CPPointCloudGL()
		{
			ShowMesh = false;
			ShowPoints = true;
			selectionColors = null;
			Vertices = null;
			VertexColors = null;
			FaceIndexes = null;
			Color = Color.White;
			MeshColor = Color.Cyan;
			TranslationPoint = new CPPoint3D(0, 0, 0);
		}

		/// <summary>
		/// Turn the data into something OpenGL controls can display
		/// </summary>
		/// <param name="pixelSize">Screen point size</param>
		/// <param name="AlphaColor">Value of alpha in ARGB colour</param>
		public void Draw(float pixelSize, int AlphaColor)
		{
			// Vertices must not be null here; an empty cloud returns before any matrix push, so
			// the pop below always stays paired.
			if (Vertices.Count == 0) { return; }
			GL.PushMatrix();
			GL.Translate(TranslationPoint.X, TranslationPoint.Y, TranslationPoint.Z);

            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
			// When per-vertex colours exist they take over from MeshColor; there must be four
			// bytes per vertex, or the colour array reads past its end.
			if (VertexColors != null && VertexColors.Count > 0)
			{
				GL.EnableClientState(ArrayCap.ColorArray);
                GL.ColorPointer(4, ColorPointerType.UnsignedByte, 0, VertexColors.ToArray());
			}
			else
			{
				// AlphaColor replaces the alpha of MeshColor, for example 128 gives
				// half-transparent cyan.
				GL.Color4(Color.FromArgb(AlphaColor, MeshColor));
			}

			GL.EnableClientState(ArrayCap.VertexArray);
            GL.VertexPointer(3, VertexPointerType.Double, 0, Vertices.ToArray());
            if (ShowPoints)
            {
                GL.PointSize(pixelSize);
                // Vertices holds X,Y,Z triples, so 30 doubles draw 10 points.
                GL.DrawArrays(BeginMode.Points, 0, Vertices.Count / 3);
            }
			
			if (ShowMesh && FaceIndexes != null && FaceIndexes.Count > 0)
			{
                if(MeshType == MeshType.TrianglePoints)
                {
                    GL.DrawElements(BeginMode.Triangles, FaceIndexes.Count, DrawElementsType.UnsignedInt, FaceIndexes.ToArray());
                }
                else if(MeshType == MeshType.TriangleSides)
                {
                    Color curColor = Color.FromArgb(AlphaColor, Color);
                    GL.Color4(curColor);
                    // In this mode FaceIndexes is read as vertex index pairs, one line per pair,
                    // and needs an even count or i + 1 runs off the end.
                    for (int i = 0; i < FaceIndexes.Count; i += 2)
                    {
                        uint startIndex = FaceIndexes[i];
                        uint endIndex = FaceIndexes[i + 1];

                        GL.Begin(BeginMode.Lines);

                        if (VertexColors != null && VertexColors.Count > 0)
                        {
                            // Colour bytes are laid out R,G,B,A per vertex, so vertex 5 starts at
                            // byte 20.
                            GL.Color4(VertexColors[4 * (int)startIndex],
                                      VertexColors[4 * (int)startIndex + 1],
                                      VertexColors[4 * (int)startIndex + 2],
                                      VertexColors[4 * (int)startIndex + 3]);
                        }
                        GL.Vertex3(Vertices[3 * (int)startIndex],
                                   Vertices[3 * (int)startIndex + 1],
                                   Vertices[3 * (int)startIndex + 2]);
                        if (VertexColors != null && VertexColors.Count > 0)
                        {
                            GL.Color4(VertexColors[4 * (int)endIndex],
                                      VertexColors[4 * (int)endIndex + 1],
                                      VertexColors[4 * (int)endIndex + 2],
                                      VertexColors[4 * (int)endIndex + 3]);
                        }
                        GL.Vertex3(Vertices[3 * (int)endIndex],
                                   Vertices[3 * (int)endIndex + 1],
                                   Vertices[3 * (int)endIndex + 2]);
                        GL.End();
                    }
                }
                else
                {
                    GL.DrawElements(BeginMode.Quads, FaceIndexes.Count, DrawElementsType.UnsignedInt, FaceIndexes.ToArray());
                }    
            }
            // Client states enabled above are turned off again so later drawing is not fed these
            // arrays.
            GL.DisableClientState(ArrayCap.VertexArray);
            if (VertexColors != null && VertexColors.Count > 0)
            {
                GL.DisableClientState(ArrayCap.ColorArray);
            }
            if (FaceIndexes != null)
            {
                GL.DisableClientState(ArrayCap.NormalArray);
            }

            // Pops the translation pushed at the start, so TranslationPoint never leaks into later
            // drawing.
            GL.PopMatrix();
            GL.Disable(EnableCap.Blend);
            
        }

        /// <summary>
        /// Create the colours used to pick individual points.
        /// This reverts to the previously created colours if the previous set
        /// contains the right number of colours
        /// </summary>
        /// <param name="firstColor">Name of first colour (ABGR order)</param>
        /// <returns>Last color used</returns>
        private uint CreateSelectionColors(uint firstColor)
        {
            // Do nothing if the previous results are still valid
            if (selectionColors != null)
            {
                // Cached colours are reused only when the vertex count matches and the first
                // colour is unchanged; otherwise the whole set is rebuilt.
                int selCount = selectionColors.Count / 4;
                int vertCount = Vertices.Count / 3;
                if (selCount == vertCount && selCount > 0)
                {
                    byte r = selectionColors[0];
                    byte g = selectionColors[1];
                    byte b = selectionColors[2];
                    byte a = selectionColors[3];
                    uint chk = ColorFromRGBA(r, g, b, a);
                    if (chk == firstColor)
                    {
                        int lastIndex = selectionColors.Count - 4;
                        r = selectionColors[lastIndex];
                        g = selectionColors[lastIndex + 1];
                        b = selectionColors[lastIndex + 2];
                        a = selectionColors[lastIndex + 3];
                        uint lastColor = ColorFromRGBA(r, g, b, a);
                        // Like the rebuild path, the reuse path returns one past the last colour
                        // actually used.
                        return lastColor + 1;
                    }
                }
            }

            selectionColors = new List<byte>();
            int total = Vertices.Count / 3;
            // Each vertex gets the next integer as its colour, split into bytes low first, so
            // 0x00010203 gives R=3, G=2, B=1, A=0.
            uint i = firstColor;
            for (; i < firstColor + total; i++)
            {
                byte r = (byte)(i & 0xFF);
                byte g = (byte)((i >> 8) & 0xFF);
                byte b = (byte)((i >> 16) & 0xFF);
                byte a = (byte)((i >> 24) & 0xFF);
                selectionColors.Add(r);
                selectionColors.Add(g);
                selectionColors.Add(b);
                selectionColors.Add(a);
            }
            return (i);
        }

        /// <summary>
        /// Draw the points in selection mode
        /// </summary>
        /// <param name="firstColor">Colour to start with (ABGR)</param>
        /// <param name="pixelSize">Size of points</param>
        /// <returns>Final color (hopefully black)</returns>
        public uint DrawSelection(uint firstColor, float pixelSize)
        {
            // The selection colours must be built before they are handed to the colour pointer
            // below.
            uint lastColor = CreateSelectionColors(firstColor);
            
            GL.EnableClientState(ArrayCap.ColorArray);
            GL.ColorPointer(4, ColorPointerType.UnsignedByte, 0, selectionColors.ToArray());
            GL.EnableClientState(ArrayCap.VertexArray);
            GL.VertexPointer(3, VertexPointerType.Double, 0, Vertices.ToArray());
            GL.PointSize(pixelSize);
            GL.DrawArrays(BeginMode.Points, 0, Vertices.Count / 3);
            GL.DisableClientState(ArrayCap.ColorArray);
            GL.DisableClientState(ArrayCap.VertexArray);
            return lastColor;
        }

        /// <summary>
        /// Retrieve the point from the control points
        /// </summary>
        /// <param name="color">Selection name</param>
        /// <returns>Point coords or null</returns>
        public CPPoint3D GetPointByColor(uint color)
        {
            uint index = GetPointIndexByColor(color);
            if(index == uint.MaxValue)
            { return null; }
            CPPoint3D retPoint = new CPPoint3D();
            retPoint.X = Vertices[3 * (int)index];
            retPoint.Y = Vertices[3 * (int)index + 1];
            retPoint.Z = Vertices[3 * (int)index + 2];
            return retPoint;
        }

        /// <summary>
        /// Retrieve the point index from the point cloud
        /// (The pick radius is preset to 1 during GL initialisation so it should always be clicked)
        /// </summary>
        /// <param name="color">Selection name</param>
        /// <returns>Point index or maxvalue if the point is not clicked</returns>
        public uint GetPointIndexByColor(uint color)
        {
            if (selectionColors == null) { return uint.MaxValue; }
            byte r = selectionColors[0];
            byte g = selectionColors[1];
            byte b = selectionColors[2];
            byte a = selectionColors[3];
            uint startValue = ColorFromRGBA(r, g, b, a);
            // Unsigned subtraction wraps when color is below the start value, so such colours fall
            // outside the range check and return uint.MaxValue.
            uint index = color - startValue;
            if (index < 0 || index >= Vertices.Count / 3)
            {
                return uint.MaxValue;
            }
            return index;
        }

        /// <summary>
        /// Setup an edge list for this data set
        /// </summary>
        /// <param name="list">Vertex index pairs</param>
        public void SetEdgeList(List<uint> list)
        {
            edgeList = list;
            // Reset here; the real first name is only known once DrawEdgeSelection runs, so edge
            // lookups need a draw first.
            firstEdgeName = 0;
        }


        /// <summary>
        /// Draws edges (which will act as triangle select buttons) for highlighting
        /// using lines for names
        /// </summary>
        /// <param name="firstName">Starting unique name ID</param>
        public void DrawEdgeSelection(ref int firstName)
        {
            if (edgeList == null) { return; }
            // The first name is stored so GetEdgeByName can map a picked name back to its pair;
            // firstName is advanced by one per edge for the caller.
            firstEdgeName = firstName;
            GL.Color4(Color);
            for (int i = 0; i < edgeList.Count; i += 2)
            {
                uint startIndex = edgeList[i];
                uint endIndex = edgeList[i+1];
                // Each edge gets its own selection name, so the picked name identifies the edge.
                GL.LoadName(firstName++);
                GL.Begin(BeginMode.Lines);

                GL.Vertex3(Vertices[3 * (int)startIndex],
                           Vertices[3 * (int)startIndex + 1],
                           Vertices[3 * (int)startIndex + 2]);
                GL.Vertex3(Vertices[3 * (int)endIndex],
                           Vertices[3 * (int)endIndex + 1],
                           Vertices[3 * (int)endIndex + 2]);
                GL.End();
            }
        }

        /// <summary>
        /// Retrieve the point indexes from the point cloud edges
        /// (The pick radius is preset to 1 during GL initialisation so it should always be clicked)
        /// </summary>
        /// <param name="name">Selection name</param>
        /// <param name="v1">Start point index or 0 if the edge is not clicked</param>
        /// <param name="v2">End point index or 0 if the edge is not clicked</param>
        public void GetEdgeByName(int name, out uint v1, out uint v2)
        {
            v2 = v1 = 0;
            if (edgeList == null || name < firstEdgeName || name - firstEdgeName >= edgeList.Count / 2) { return; }
            // Names map to pairs, so with firstEdgeName 100, name 103 reads entries 6 and 7.
            v1 = edgeList[2 * (name - firstEdgeName)];
            v2 = edgeList[2 * (name - firstEdgeName) + 1];
        }

        /// <summary>
        /// Combines 32 bit equivalent of a colour into an integer (ABGR as it is used in OpenGL)
        /// </summary>
        /// <param name="r">Red component</param>
        /// <param name="g">Green component</param>
        /// <param name="b">Blue component</param>
        /// <param name="a">Alpha component</param>
        /// <returns>32 bit version of the colours</returns>
        public static uint ColorFromRGBA(byte r, byte g, byte b, byte a)
        {
            // Packs red in the low byte up to alpha in the high byte, the inverse of
            // RGBAFromColor.
            uint color = r;
            color += ((uint)g << 8);
            color += ((uint)b << 16);
            color += ((uint)a << 24);
            return color;
        }

        /// <summary>
        /// Converts the integer to byte components (ABGR as it is used in OpenGL)
        /// </summary>
        /// <param name="color">32 bit described colour</param>
        /// <param name="r">Red component</param>
        /// <param name="g">Green component</param>
        /// <param name="b">blue component</param>
        /// <param name="a">Alpha component</param>
        public static void RGBAFromColor(uint color, out byte r, out byte g, out byte b, out byte a)
        {
            r = (byte)(color & 0xFF);
            g = (byte)((color >> 8) & 0xFF);
            b = (byte)((color >> 16) & 0xFF);
            a = (byte)((color >> 24) & 0xFF);
        }
	}
}

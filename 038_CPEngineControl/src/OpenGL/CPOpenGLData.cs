using System.Collections.Generic;
using System.Linq;
using TortaTix.Point;
using System.Drawing;
using SysaNix;
using TortaTix.PointCloud;

namespace CPEngineControl.OpenGL
{
	/// <summary>
	/// Parameters shared between the OpenGL Control and the other classes
	/// </summary>
	internal class CPOpenGLData
	{
		/// <summary>
		/// Coordinate axes drawn by the engine
		/// </summary>
		public CPAxesGL Axes { get; set; }

		/// <summary>
		/// Mouse control for the scene
		/// </summary>
		public CPArcBallGL ArcBall { get; set; }
		/// <summary>
		/// Maximum value in world space coordinates
		/// </summary>
		public CPPoint3D MaxPoint { get; set; }
		/// <summary>
		/// Minimum value in world space coordinates
		/// </summary>
		public CPPoint3D MinPoint { get; set; }

		/// <summary>
		/// Geometric point display value that is subtracted from all
		/// </summary>
		public CPPoint3D TranslationPoint { get; set; }

		/// <summary>
		/// All objects included in the display
		/// </summary>
		public List<CPRubberband> RubberbandObjects { get; set; }

		/// <summary>
		/// Display list for the blips for point features
		/// </summary>
		public CPBlipCollectionGL Blips { get; set; }

		/// <summary>
		/// Objects from which display lists must be built
		/// </summary>
		public CPObjectGLCollection GlObjects { get; set; }

		/// <summary>
		/// Access to OpenGL display lists by name
		/// </summary>
		public Dictionary<string, uint> SymbolList { get; set; }
		/// <summary>
		/// Next index for display lists
		/// </summary>
		public uint NextSymbolListNumber { get; set; }

		/// <summary>
		/// Selection polygon boundary for points when editing
		/// </summary>
		public CPFence Fence { get; set; }

		/// <summary>
		/// Size in pixels of the points
		/// </summary>
		public int BlipSize
		{
			get { return Blips.Size; }
			set { Blips.Size = value; }
		}

		/// <summary>
		/// Default drawing colour of points
		/// </summary>
		public Color BlipColor
		{
			get { return Blips.Color; }
			set { Blips.Color = value; }
		}

		/// <summary>
		/// OpenGL screen clearing colour
		/// </summary>
		public Color BackgroundColor { get; set; }

		/// <summary>
		/// OpenGL selection highlight colour
		/// </summary>
		public Color SelectionColor { get; set; }

		/// <summary>
		/// Link back to the engine itself
		/// </summary>
		public CPOpenGLControl Engine { get; private set; }

		/// <summary>
		/// Creates the shared data class from the passed in attributes
		/// </summary>
		/// <param name="engine">The OpenGL engine control</param>
		/// <param name="blipColor">Colour of the point blips</param>
		/// <param name="backColor">The OpenGL clear colour</param>
		/// <param name="selectionColor">The highlight colour within OpenGL</param>
		/// <param name="isXyz">True if the axes should display XYZ, false to use ENU</param>
		public CPOpenGLData(CPOpenGLControl engine, Color blipColor, Color backColor, Color selectionColor, bool isXyz)
		{
			// Blips is created first because BlipSize and BlipColor read and write through it; the
			// 10 is passed as the starting blip size.
			Blips = new CPBlipCollectionGL(this, blipColor, 10);

			// Default world extent of 1000 by 1000 by 100 from the origin, used until real data
			// sets the bounds.
			MaxPoint = new CPPoint3D(1000, 1000, 100);
			MinPoint = new CPPoint3D(0, 0, 0);
			TranslationPoint = new CPPoint3D();
			RubberbandObjects = new List<CPRubberband>();
			// The list always starts with one rubberband, built with no owner, so callers can rely
			// on index 0 existing.
			RubberbandObjects.Add(new CPRubberband(null, true, true));
			// Left null until objects are supplied; readers must check for null before building
			// display lists.
			GlObjects = null;
			SymbolList = new Dictionary<string, uint>();
			// Display list numbering starts at 1 because OpenGL never hands out list 0 as a valid
			// list.
			NextSymbolListNumber = 1;
			Fence = new CPFence();
			Axes = new CPAxesGL(isXyz);
			ArcBall = new CPArcBallGL();
			BackgroundColor = backColor;
			SelectionColor = selectionColor;
			Engine = engine;
		}

	}
}

using System;
using SysaNix;

namespace CPGraphic.GraphObject
{
	#region " CPGraphSheet "

    public class CPGraphSheet : CPExtendedGraphObject
    {
		#region "  Private enumarations  "

		/// <summary>
		/// Defines the Sheet position
		/// </summary>
		private enum Quadrant
		{
			N = 0,
			NE = 1,
			E = 2,
			SE = 3,
			S = 4,
			SW = 5,
			W = 6,
			NW = 7
		}

		/// <summary>
		/// Defines the Sheet label postion
		/// </summary>
		private enum SheetLabelPosition
		{
			Left = 0,
			Right,
			Top,
			Bottom
		}

		#endregion
		
		#region "  Private constants  "

		/// <summary>
		/// Sheet borders being zero index
		/// </summary>		
		private const int TopIndex = 0;
		private const int RightIndex = 1;
		private const int BottomIndex = 2;
		private const int LeftIndex = 3;

		#endregion

		#region "  Private members  "

		private TortaTix.Point.CPPoint3D centerPoint;
		private CPGraphPolyline graphPolyline;

		#endregion // Private members

		#region "  Public properties  "

		#region "  Border  "

		/// <summary>
		/// Get/Set the border color 
		/// </summary>
		public System.Drawing.Color BorderColor
		{
			get { return GetLineColor((int)SheetLineAttributeType.Border); }
			set { SetLineColor((int)SheetLineAttributeType.Border, value);}
		}

		/// <summary>
		/// Get/Set the border pattern
		/// </summary>
		public CPGraphic.Pattern.CPPatternLine BorderPattern
		{
			get { return GetLinePattern((int)SheetLineAttributeType.Border); }
			set { SetLinePattern((int)SheetLineAttributeType.Border, value); }
		}

		/// <summary>
		/// Get/Set the border thickness
		/// </summary>
		public double BorderThickness
		{
			get { return GetLineThickness((int)SheetLineAttributeType.Border); }
			set { SetLineThickness((int)SheetLineAttributeType.Border, value); }
		}

		#endregion

		#region "  Mesh  "

		/// <summary>
		/// Get/Set the Mesh color 
		/// </summary>
		public System.Drawing.Color MeshColor
		{
			get { return GetLineColor((int)SheetLineAttributeType.Mesh); }
			set { SetLineColor((int)SheetLineAttributeType.Mesh, value); }
		}

		/// <summary>
		/// Get/Set the mesh pattern
		/// </summary>
		public CPGraphic.Pattern.CPPatternLine MeshPattern
		{
			get { return GetLinePattern((int)SheetLineAttributeType.Mesh); }
			set { SetLinePattern((int)SheetLineAttributeType.Mesh, value); }
		}

		/// <summary>
		/// Get/Set the mesh thickness
		/// </summary>
		public double MeshThickness
		{
			get { return GetLineThickness((int)SheetLineAttributeType.Mesh); }
			set { SetLineThickness((int)SheetLineAttributeType.Mesh, value); }
		}

		#endregion

		#region "  Text "

		/// <summary>
		/// Get/Set the text color 
		/// </summary>
		public System.Drawing.Color LabelColor
		{
			get { return GetLabelColor((int)SheetLabelType.Static); }
			set { SetLabelColor((int)SheetLabelType.Static, value); }
		}

		/// <summary>
		/// Get/Set the object's text rotation
		/// </summary>
		public new TortaTix.General.CPAngle LabelRotation
		{
			get { return GetLabelRotation((int)SheetLabelType.Static); }
			set { SetLabelRotation((int)SheetLabelType.Static, value); }
		}

		/// <summary>
		/// Get/Set the label font
		/// <value>Text font</value>
		/// </summary>
		public string FontName
		{
			get { return GetLabelFontName((int)SheetLabelType.Static); }
			set { SetLabelFontName((int)SheetLabelType.Static, value); }
		}

		/// <summary>
		/// Get/Set the label font bold style
		/// </summary>
		public bool FontBold
		{
			get { return GetLabelBold((int)SheetLabelType.Static); }
			set { SetLabelBold((int)SheetLabelType.Static, value); }
		}

		/// <summary>
		/// Get/Set the label font italic style
		/// </summary>
		public bool FontItalic
		{
			get { return GetLabelItalic((int)SheetLabelType.Static); }
			set { SetLabelItalic((int)SheetLabelType.Static, value); }
		}

		/// <summary>
		/// Get/Set the label font underline style
		/// </summary>
		public bool FontUnderline
		{
			get { return GetLabelUnderline((int)SheetLabelType.Static); }
			set { SetLabelUnderline((int)SheetLabelType.Static, value); }
		}

		/// <summary>
		/// Get/Set the label strike-out style
		/// <value>Text striked</value>
		/// </summary>
		public bool FontStriked
		{
			get { return GetLabelStriked((int)SheetLabelType.Static); }
			set { SetLabelStriked((int)SheetLabelType.Static, value); }
		}

		/// <summary>
		/// Get/Set the label height
		/// </summary>
		public double LabelHeight
		{
			get { return GetLabelHeight((int)SheetLabelType.Static); }
			set { SetLabelHeight((int)SheetLabelType.Static, value); }
		}

		/// <summary>
		/// Get/Set the label width
		/// </summary>
		public double LabelWidth
		{
			get { return GetLabelWidth((int)SheetLabelType.Static); }
			set { SetLabelWidth((int)SheetLabelType.Static, value); }
		}

		/// <summary>
		/// Get/Set the attribute alignment (Text outline alignment)
		/// </summary>
		public CPGraphic.Font.TextAlignment LabelAlignment
		{
			get { return GetLabelAlignment((int)SheetLabelType.Static); }
			set { SetLabelAlignment((int)SheetLabelType.Static, value); }
		}

		/// <summary>
		/// Get/Set the label X displacement 
		/// </summary>
		public double LabelDisplacementX
		{
			get { return GetLabelDisplacementX((int)SheetLabelType.Static); }
			set { SetLabelDisplacementX((int)SheetLabelType.Static, value); }
		}

		/// <summary>
		/// Get/Set the label Y displacement 
		/// </summary>
		public double LabelDisplacementY
		{
			get { return GetLabelDisplacementY((int)SheetLabelType.Static); }
			set { SetLabelDisplacementY((int)SheetLabelType.Static, value); }
		}

		#endregion

		#region "  Sheet properties  "

		/// <summary>
		/// Get/Set the sheet height 
		/// </summary>
		public double Height
		{
			get { return GetSheetAttribute((int)SheetSheetAttributeType.Static).Height; }
			set 
			{ 
				CPGraphic.Attribute.CPAttributeSheet attSheet = GetSheetAttribute((int)SheetSheetAttributeType.Static);
				attSheet.Height = value;
				attSheet[CPGraphic.Attribute.AttributeSheetFlagType.Height] = true;
				SetAttribute(attSheet, (int)SheetSheetAttributeType.Static);
			}
		}

		/// <summary>
		/// Get/Set the sheet width
		/// </summary>
		public double Width
		{
			get { return GetSheetAttribute((int)SheetSheetAttributeType.Static).Width; }
			set 
			{ 
				CPGraphic.Attribute.CPAttributeSheet attSheet = GetSheetAttribute((int)SheetSheetAttributeType.Static);
				attSheet.Width = value;
				attSheet[CPGraphic.Attribute.AttributeSheetFlagType.Width] = true;
				SetAttribute(attSheet, (int)SheetSheetAttributeType.Static);
			}
		}

		/// <summary>
		/// Get/Set the sheet rotation 
		/// </summary>
		public TortaTix.General.CPAngle Rotation
		{
			get { return GetSheetRotation((int)SheetSheetAttributeType.Static); }
			set { SetSheetRotation((int)SheetSheetAttributeType.Static, value); }
		}

		/// <summary>
		/// Get/Set the Sheet mesh Type
		/// </summary>
		public TortaTix.BasicObjects.SheetMeshType MeshType
		{
			get { return GetSheetMeshType((int)SheetSheetAttributeType.Static); }
			set { SetSheetMeshType((int)SheetSheetAttributeType.Static, value); }
		}

		/// <summary>
		/// Get/Set the Sheet mesh Cross Size
		/// </summary>
		[System.ComponentModel.TypeConverter(typeof(TortaTix.General.CPDimensionConverter))]
		public double MeshCrossSize
		{
			get { return GetSheetMeshCrossSize((int)SheetSheetAttributeType.Static); }
			set { SetSheetMeshCrossSize((int)SheetSheetAttributeType.Static, value); }
		}

		/// <summary>
		/// Get/Set the Show mesh
		/// </summary>
		public bool ShowMesh
		{
			get { return GetSheetShowMesh((int)SheetSheetAttributeType.Static); }
			set { SetSheetShowMesh((int)SheetSheetAttributeType.Static, value); }
		}
		
		/// <summary>
		/// Get/Set the Show top border
		/// </summary>
		public bool ShowTop
		{
			get { return GetSheetShowTopLabel((int)SheetSheetAttributeType.Static); }
			set { SetSheetShowTopLabel((int)SheetSheetAttributeType.Static, value); }
		}
		
		/// <summary>
		/// Get/Set the Show bottom border
		/// </summary>
		public bool ShowBottom
		{
			get { return GetSheetShowBottomLabel((int)SheetSheetAttributeType.Static); }
			set { SetSheetShowBottomLabel((int)SheetSheetAttributeType.Static, value); }
		}
	
		/// <summary>
		/// Get/Set the Show left border
		/// </summary>
		public bool ShowLeft
		{
			get { return GetSheetShowLeftLabel((int)SheetSheetAttributeType.Static); }
			set { SetSheetShowLeftLabel((int)SheetSheetAttributeType.Static, value); }
		}
		
		/// <summary>
		/// Get/Set the Show right border
		/// </summary>
		public bool ShowRight
		{
			get { return GetSheetShowRightLabel((int)SheetSheetAttributeType.Static); }
			set { SetSheetShowRightLabel((int)SheetSheetAttributeType.Static, value); }
		}
		
		/// <summary>
		/// Get/Set the Horizontal label prefix
		/// </summary>
		public string HorizontalLabel
		{
			get { return GetSheetHorizontalLabel((int)SheetSheetAttributeType.Static); }
			set{ SetSheetHorizontalLabel((int)SheetSheetAttributeType.Static, value); }
		}
	
		/// <summary>
		/// Get/Set the Vertical label prefix
		/// </summary>
		public string VerticalLabel
		{
			get { return GetSheetVerticalLabel((int)SheetSheetAttributeType.Static); }
			set{ SetSheetVerticalLabel((int)SheetSheetAttributeType.Static, value); }
		}
		#endregion

		/// <summary>
		/// Gets or sets the object color
		/// </summary>
		private System.Drawing.Color objectColor = System.Drawing.Color.White;
	
		#endregion // Public properties

		#region "  Constructors  "
		/// <summary>
		/// Creates a graphic sheet
		/// </summary>
		/// <param name="layer">The graphic object's layer</param>
		/// <param name="style">The graphic object's style</param>
		/// <param name="origin">The graphic object's origin</param>
		/// <param name="bAddToLayer">Add to layer flag</param>
		public CPGraphSheet(CPGraphic.Layer.CPLayer layer = null, CPGraphic.Style.CPStyle style = null, TortaTix.Point.CPPoint3D origin = null, bool bAddToLayer = true)
			: base(layer, style, GraphType.Sheet, bAddToLayer) 
		{
			PtOrigin = origin;
		}

		/// <summary>
		/// Creates a sheet from another
		/// </summary>
		/// <param name="sheet">The sheet to copy from</param>
		public CPGraphSheet(CPGraphSheet sheet)
			: base(sheet) 
		{
			PtOrigin = sheet.PtOrigin;
		}
		#endregion // Constructors

		#region "  Overridable methods  "

		/// <summary>
		/// Gets the object drawing primitives
		/// </summary>
		/// <param name="filter">The selection filter used to know which drawables are queried</param>
		/// <param name="isLink">Link Flag</param>
		/// <returns>CPDrawableCollection</returns>
		public override CPEngineControl.Drawable.CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
		{
			// The collection and the owned objects are rebuilt from scratch on every call. The
			// border polyline made here is the one GetPoints and CalculateBlips read later, so
			// those require a populate first.
			DrawableCollection.Clear();
			ObjCollection = new CPGraphObjCollection();
			// The border colour goes through the follow-colour rule and is then used for the group
			// colour and the border line.
			objectColor = BorderColor;

			GetFollowColor(ref objectColor);

			DrawableCollection.AddDrawableFormat(CPEngineControl.Drawable.DrawableType.GroupStart, this);

			// Each nested step runs only if the one before returned OK, so a failed Style or Color
			// add leaves no group open.
			if (DrawableCollection.AddDrawableFormat(CPEngineControl.Drawable.DrawableType.Begin, this) == CPStatus.OK)
			{
				if (DrawableCollection.AddDrawableFormat(CPEngineControl.Drawable.DrawableType.SetColor, objectColor) == CPStatus.OK)
				{
					if (DrawableCollection.AddDrawable(CPEngineControl.Drawable.DrawableType.End) == CPStatus.OK)
					{
						DrawableCollection.AddDrawable(CPEngineControl.Drawable.DrawableType.Separator);

						DrawSheet(PtOrigin, isLink);

						if (isLink)
							DrawableCollection.AddDrawableFormat(CPEngineControl.Drawable.DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);

						// CalculateMaxMin runs only when the group closes cleanly, after all items
						// are in the collection.
						if (DrawableCollection.AddDrawable(CPEngineControl.Drawable.DrawableType.Separator) == CPStatus.OK)
						{
							DrawableCollection.AddDrawable(CPEngineControl.Drawable.DrawableType.GroupEnd);
							CalculateMaxMin();
						}
					}
				}
			}

			return DrawableCollection;
		}

		/// <summary>
		/// Draw a sheet
		/// </summary>
		/// <param name="originPoint">Sheet origin</param>
		/// <param name="isLink">Link flag</param>
		private void DrawSheet(TortaTix.Point.CPPoint3D originPoint, bool isLink)
		{
			//Calculate the top-left and the bottom-right points
			double Width = this.Width;
			double Height = this.Height;
			double paperRotation = this.Rotation.Radian;
			// Width and Height are paper units; converting through the current scale makes the
			// frame keep its printed size at any drawing scale.
			Height = PaperToWorld(Height);
			Width = PaperToWorld(Width);
			TortaTix.Point.CPPoint3D TopLeft = new TortaTix.Point.CPPoint3D(originPoint);
			// The origin is the top-left corner and the sheet extends toward −X and +Y from it.
			// Example: origin (0,0), width 10, height 5 gives the opposite corner (−10, 5).
			TortaTix.Point.CPPoint3D BottomRigth = new TortaTix.Point.CPPoint3D(originPoint.X - Width, originPoint.Y + Height);
			//Compute the centerPoint
			centerPoint = new TortaTix.Point.CPPoint3D(Width / 2, Height / 2);
			AdjustAndRotateCenterPoint(originPoint, paperRotation);
			//Create the border lines
			graphPolyline = CreateBorders(originPoint, paperRotation, BottomRigth, TopLeft);
			graphPolyline.Owner = this;
			//Populate the drawable collection
			ObjCollection.Add(graphPolyline);
			DrawableCollection.AddRange(graphPolyline.PopulateDrawableCollection(null, isLink));
			//Create and draw mesh
			if (ShowMesh)
				DrawGrid(graphPolyline, isLink);
		}

		/// <summary>
		/// Adjust and rotate the centerPoint
		/// </summary>
		/// <param name="originPoint">Sheet origin</param>
		/// <param name="rotation">Sheet object rotation</param>
		private void AdjustAndRotateCenterPoint(TortaTix.Point.CPPoint3D originPoint, double rotation)
		{
			// Offsets from the origin use the same signs as the corners in DrawSheet, so the
			// centre sits midway between them.
			centerPoint.X = originPoint.X - centerPoint.X;
			double X = centerPoint.X;
			centerPoint.Y = originPoint.Y + centerPoint.Y;
			double Y = centerPoint.Y;
			// The result p is what becomes the centre; the X and Y computed below are not read
			// afterwards.
			TortaTix.Point.CPPoint2D p = TortaTix.Point.CPPoint2D.Rotate(originPoint, centerPoint, rotation);

			//Rotate the X, Y coordinates
			SysaNix.CPMath.Rotate2DPoint(originPoint.X, originPoint.Y, ref X, ref Y, -rotation);
			centerPoint = new TortaTix.Point.CPPoint3D(p);
		}

		/// <summary>
		/// Create the sheet's border polyline
		/// </summary>
		/// <param name="originPoint">Sheet origin</param>
		/// <param name="rotation">Sheet object rotation</param>
		/// <param name="TopLeft">Sheet top left corner</param>
		/// <param name="BottomRigth">Sheet bottom rigth corner</param>
		/// <returns>Border polyline</returns>
		private CPGraphPolyline CreateBorders(TortaTix.Point.CPPoint3D originPoint, double rotation, TortaTix.Point.CPPoint3D TopLeft, TortaTix.Point.CPPoint3D BottomRigth)
		{
			double X = 0;
			double Y = 0;
			//Create the border polyline
			CPGraphPolyline borderPolyline = new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer, GraphDoc.CurrentStyleCollection[CPGraphic.Style.StyleType.Line], null, TortaTix.PolylineType.Polygon, false);
			//Calculate each border point
			//Top-Left
			X = TopLeft.X;
			Y = TopLeft.Y;
			// Corners are rotated about the origin by −rotation, so the origin corner itself stays
			// fixed.
			SysaNix.CPMath.Rotate2DPoint(originPoint.X, originPoint.Y, ref X, ref Y, -rotation);
			TortaTix.Point.CPPoint3D BorderPoint1 = new TortaTix.Point.CPPoint3D(X, Y);
			//Top-Right
			X = BottomRigth.X;
			Y = TopLeft.Y;
			SysaNix.CPMath.Rotate2DPoint(originPoint.X, originPoint.Y, ref X, ref Y, -rotation);
			TortaTix.Point.CPPoint3D BorderPoint2 = new TortaTix.Point.CPPoint3D(X, Y);
			//Bottom-Rigth
			X = BottomRigth.X;
			Y = BottomRigth.Y;
			SysaNix.CPMath.Rotate2DPoint(originPoint.X, originPoint.Y, ref X, ref Y, -rotation);
			TortaTix.Point.CPPoint3D BorderPoint3 = new TortaTix.Point.CPPoint3D(X, Y);
			//Bottom-Left
			X = TopLeft.X;
			Y = BottomRigth.Y;
			SysaNix.CPMath.Rotate2DPoint(originPoint.X, originPoint.Y, ref X, ref Y, -rotation);
			TortaTix.Point.CPPoint3D BorderPoint4 = new TortaTix.Point.CPPoint3D(X, Y);
			//Populate the polyline
			borderPolyline.Add3DPoint(BorderPoint1);
			borderPolyline.Add3DPoint(BorderPoint2);

			borderPolyline.Add3DPoint(BorderPoint2);
			borderPolyline.Add3DPoint(BorderPoint3);

			borderPolyline.Add3DPoint(BorderPoint3);
			borderPolyline.Add3DPoint(BorderPoint4);

			borderPolyline.Add3DPoint(BorderPoint4);
			borderPolyline.Add3DPoint(BorderPoint1);
			//Stile the polyline
			CPGraphic.Attribute.CPAttributeLine lineAttribute = borderPolyline.GetLineAttribute(0);
			lineAttribute.Color = objectColor;
			lineAttribute[CPGraphic.Attribute.AttributeLineFlagType.Color] = true;
			lineAttribute.Thickness = BorderThickness;
			lineAttribute[CPGraphic.Attribute.AttributeLineFlagType.Thickness] = true;
			borderPolyline.SetAttribute(lineAttribute, 0);

			return borderPolyline;
		}

		/// <summary>
		/// Draws a grid
		/// </summary>
		/// <param name="borderPolyline">The sheet's border polyline</param>
		/// <param name="isLink">Link flag</param>
		private void DrawGrid(CPGraphPolyline borderPolyline, bool isLink)
		{
			TortaTix.Point.CPPoint3D PtP1Row1 = new TortaTix.Point.CPPoint3D();
			TortaTix.Point.CPPoint3D PtP2Row1 = new TortaTix.Point.CPPoint3D();
			CPGraphObjCollection tempPolCol = new CPGraphObjCollection();

			// Grid spacing is 0.1 paper units in world units. Example: at scale 1000 the mesh
			// lines are 100 world units apart.
			double gridSize = PaperToWorld(0.1);
			// Despite their names, these hold the rotated border's max X, max Y, min X and min Y
			// in that order; the loops below use them that way.
			double yTopBorder = Double.NegativeInfinity;
			double yBottomBorder = Double.NegativeInfinity;
			double xLeftBorder = Double.PositiveInfinity;
			double xRigthBorder = Double.PositiveInfinity;
			foreach (TortaTix.Point.CPPoint3D point in borderPolyline.Polyline.Points)
			{
				if (point.X > yTopBorder)
					yTopBorder = point.X;

				if (point.Y > yBottomBorder)
					yBottomBorder = point.Y;

				if (point.X < xLeftBorder)
					xLeftBorder = point.X;

				if (point.Y < xRigthBorder)
					xRigthBorder = point.Y;
			}
			//Use the inexistent side border index as default value 
			int P1SideIndex = -1;
			int P2SideIndex = -1;
			CPGraphic.Attribute.CPAttributeLine lineAttribute = GetLineAttribute((int)SheetLineAttributeType.Mesh);
			//Axe Y values grow here
			for (double gridX = (Math.Floor(xLeftBorder / gridSize) + 1) * gridSize; gridX < yTopBorder; gridX += gridSize)
			{
				//New polyline
				CPGraphPolyline rowmeshPolyline = new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer, GraphDoc.CurrentStyleCollection[CPGraphic.Style.StyleType.Line], null, TortaTix.PolylineType.Polygon, false);

				InterceptAxisWithBorder(borderPolyline, new TortaTix.Point.CPPoint3D(gridX, xRigthBorder), new TortaTix.Point.CPPoint3D(gridX, yBottomBorder), ref PtP1Row1, ref PtP2Row1, ref P1SideIndex, ref P2SideIndex);

				// Orders the ends by Y, and swaps the side indices with them, so P1 is always the
				// lower end whichever side was hit first.
				if (PtP2Row1.Y < PtP1Row1.Y)
				{
					TortaTix.Point.CPPoint3D tempPt = new TortaTix.Point.CPPoint3D(PtP1Row1);
					int tempindex = P1SideIndex;
					PtP1Row1 = PtP2Row1;
					PtP2Row1 = tempPt;
					P1SideIndex = P2SideIndex;
					P2SideIndex = tempindex;
				}
				//Populate the polyline
				rowmeshPolyline.Add3DPoint(PtP1Row1);
				rowmeshPolyline.Add3DPoint(PtP2Row1);
				// The same mesh attribute instance is set on every mesh line.
				rowmeshPolyline.SetAttribute(lineAttribute, 0);
				rowmeshPolyline.Owner = this;
				ObjCollection.Add(rowmeshPolyline);
				//Create and draw lines for Mesh types
				switch (MeshType)
				{
					case TortaTix.BasicObjects.SheetMeshType.Border:
						DrawGridTypeBorder(rowmeshPolyline, false, isLink);
						break;
					case TortaTix.BasicObjects.SheetMeshType.Lines:
						DrawableCollection.AddRange(rowmeshPolyline.PopulateDrawableCollection(null, isLink));
						break;
					case TortaTix.BasicObjects.SheetMeshType.Cross:
						tempPolCol.Add(rowmeshPolyline);
						break;
				}

				//Draw a Label for each axe
				DrawAxeLabel(borderPolyline, PtP1Row1, PtP2Row1, P1SideIndex, P2SideIndex, true, isLink);
			}
			//Axe X values grow here (Like a Y grow)
			for (double gridY = (Math.Floor(xRigthBorder / gridSize) + 1) * gridSize; gridY < yBottomBorder; gridY += gridSize)
			{
				//New polyline
				CPGraphPolyline rowmeshPolyline = new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer, GraphDoc.CurrentStyleCollection[CPGraphic.Style.StyleType.Line], null, TortaTix.PolylineType.Polygon, false);

				InterceptAxisWithBorder(borderPolyline, new TortaTix.Point.CPPoint3D(xLeftBorder, gridY), new TortaTix.Point.CPPoint3D(yTopBorder, gridY), ref PtP1Row1, ref PtP2Row1, ref P1SideIndex, ref P2SideIndex);

				// Orders the ends by X, and swaps the side indices with them, so P1 is always the
				// left end.
				if (PtP2Row1.X < PtP1Row1.X)
				{
					TortaTix.Point.CPPoint3D tempPt = new TortaTix.Point.CPPoint3D(PtP1Row1);
					int tempindex = P1SideIndex;
					PtP1Row1 = PtP2Row1;
					PtP2Row1 = tempPt;
					P1SideIndex = P2SideIndex;
					P2SideIndex = tempindex;
				}
				//Populate the polyline
				rowmeshPolyline.Add3DPoint(PtP1Row1);
				rowmeshPolyline.Add3DPoint(PtP2Row1);
				rowmeshPolyline.SetAttribute(lineAttribute, 0);
				rowmeshPolyline.Owner = this;
				ObjCollection.Add(rowmeshPolyline);
				//Create and draw lines for Mesh types
				switch (MeshType)
				{
					case TortaTix.BasicObjects.SheetMeshType.Border:
						DrawGridTypeBorder(rowmeshPolyline, true, isLink);
						break;
					case TortaTix.BasicObjects.SheetMeshType.Lines:
						DrawableCollection.AddRange(rowmeshPolyline.PopulateDrawableCollection(null, isLink));
						break;
					case TortaTix.BasicObjects.SheetMeshType.Cross:
						tempPolCol.Add(rowmeshPolyline);
						break;
				}

				//Draw a Label for each axe
				DrawAxeLabel(borderPolyline, PtP1Row1, PtP2Row1, P1SideIndex, P2SideIndex, false, isLink);
			}
			//If on cross mesh type, draw cross typed mesh
			if (MeshType == TortaTix.BasicObjects.SheetMeshType.Cross)
			{
				TortaTix.Point.CPPoint3D pt2D = new TortaTix.Point.CPPoint3D();
				foreach (CPGraphPolyline polyline in tempPolCol)
				{
					foreach (CPGraphPolyline polyline2 in tempPolCol)
					{
						if (polyline != polyline2 &&
							TortaTix.General.CPGeomUtil.Intersec2D(polyline.Polyline.Points[0],
																	 polyline.Polyline.Points[1],
																	 polyline2.Polyline.Points[0],
																	 polyline2.Polyline.Points[1],
																	 ref pt2D))
							DrawGridTypeCross(borderPolyline, new TortaTix.Point.CPPoint3D(pt2D), MeshColor, isLink);
					}
				}
			}
		}

		/// <summary>
		/// Draws a grid type Cross
		/// </summary>
		/// <param name="polyline">The border polyline</param>
		/// <param name="ptOrigin">The mesh line to calculate the mesh cross</param>
		/// <param name="color">The line color</param>
		/// <param name="isLink">Link flag</param>
		private void DrawGridTypeCross(CPGraphPolyline polyline, TortaTix.Point.CPPoint3D ptOrigin, System.Drawing.Color color, bool isLink)
		{
			//Create X axe cross
			double x1Cross = ptOrigin.X - PaperToWorld(MeshCrossSize / 1000d / 2d);
			double x2Cross = ptOrigin.X + PaperToWorld(MeshCrossSize / 1000d / 2d);
			TortaTix.Point.CPPoint3D ptP1Cross = new TortaTix.Point.CPPoint3D();
			TortaTix.Point.CPPoint3D ptP2Cross = new TortaTix.Point.CPPoint3D();
			int P1SideIndex = -1;
			int P2SideIndex = -1;
			CPGraphPolyline tempPolCrossLine = new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer, GraphDoc.CurrentStyleCollection[CPGraphic.Style.StyleType.Line], null, TortaTix.PolylineType.Polygon, false);
			InterceptAxisWithBorder(polyline, new TortaTix.Point.CPPoint3D(x1Cross, ptOrigin.Y), new TortaTix.Point.CPPoint3D(x2Cross, ptOrigin.Y), ref ptP1Cross, ref ptP2Cross, ref P1SideIndex, ref P2SideIndex);
			// When the arm crosses no border, the full arm is drawn. Otherwise it is cut at the
			// border, keeping the part on the centre side of the sheet.
			if (ptP1Cross.X == Double.PositiveInfinity)
			{
				tempPolCrossLine.Add3DPoint(new TortaTix.Point.CPPoint3D(x1Cross, ptOrigin.Y));
				tempPolCrossLine.Add3DPoint(new TortaTix.Point.CPPoint3D(x2Cross, ptOrigin.Y));
			}
			else if (ptP1Cross.X > centerPoint.X)
			{
				tempPolCrossLine.Add3DPoint(new TortaTix.Point.CPPoint3D(x1Cross, ptOrigin.Y));
				tempPolCrossLine.Add3DPoint(ptP1Cross);
			}
			else
			{
				tempPolCrossLine.Add3DPoint(ptP1Cross);
				tempPolCrossLine.Add3DPoint(new TortaTix.Point.CPPoint3D(x2Cross, ptOrigin.Y));
			}

			//Create Y axe cross
			double y1Cross = ptOrigin.Y - PaperToWorld(MeshCrossSize / 1000d / 2d);
			double y2Cross = ptOrigin.Y + PaperToWorld(MeshCrossSize / 1000d / 2d);
			TortaTix.Point.CPPoint3D ptP1Cross2 = new TortaTix.Point.CPPoint3D();
			TortaTix.Point.CPPoint3D ptP2Cross2 = new TortaTix.Point.CPPoint3D();
			InterceptAxisWithBorder(polyline, new TortaTix.Point.CPPoint3D(ptOrigin.X, y1Cross), new TortaTix.Point.CPPoint3D(ptOrigin.X, y2Cross), ref ptP1Cross2, ref ptP2Cross2, ref P1SideIndex, ref P2SideIndex);
			if (ptP1Cross2.Y == Double.PositiveInfinity)
			{
				tempPolCrossLine.Add3DPoint(new TortaTix.Point.CPPoint3D(ptOrigin.X, y1Cross));
				tempPolCrossLine.Add3DPoint(new TortaTix.Point.CPPoint3D(ptOrigin.X, y2Cross));
			}
			else if (ptP1Cross2.Y > centerPoint.Y)
			{
				tempPolCrossLine.Add3DPoint(new TortaTix.Point.CPPoint3D(ptOrigin.X, y1Cross));
				tempPolCrossLine.Add3DPoint(ptP1Cross2);
			}
			else
			{
				tempPolCrossLine.Add3DPoint(ptP1Cross2);
				tempPolCrossLine.Add3DPoint(new TortaTix.Point.CPPoint3D(ptOrigin.X, y2Cross));
			}
			//Stile the line
			CPGraphic.Attribute.CPAttributeLine lineattribute = tempPolCrossLine.GetLineAttribute(0);
			lineattribute.Color = color;
			lineattribute[CPGraphic.Attribute.AttributeLineFlagType.Color] = true;
			lineattribute.Thickness = MeshThickness;
			lineattribute[CPGraphic.Attribute.AttributeLineFlagType.Thickness] = true;
			tempPolCrossLine.SetAttribute(lineattribute, 0);
			//Populate the collection
			DrawableCollection.AddRange(tempPolCrossLine.PopulateDrawableCollection(null, isLink));
		}

		/// <summary>
		/// Draws a grid type Border
		/// </summary>
		/// <param name="line">The mesh line to be divided in border mesh</param>
		/// <param name="horizontal">Horizontal flag</param>
		/// <param name="isLink">Link flag</param>
		private void DrawGridTypeBorder(CPGraphPolyline line, bool horizontal, bool isLink)
		{
			//Create two mesh lines
			TortaTix.Point.CPPoint3D pt1 = new TortaTix.Point.CPPoint3D(line.Polyline.Points[0]);
			TortaTix.Point.CPPoint3D pt2 = new TortaTix.Point.CPPoint3D(line.Polyline.Points[1]);
			if (horizontal)
			{
				// Each tick runs from a border end inward by half the cross size. The direction
				// depends on which end lies further along the axis.
				if (line.Polyline.Points[0].X > line.Polyline.Points[1].X)
				{
					pt1.X -= PaperToWorld(MeshCrossSize / 1000d / 2d);
					pt2.X += PaperToWorld(MeshCrossSize / 1000d / 2d);
				}
				else
				{
					pt1.X += PaperToWorld(MeshCrossSize / 1000d / 2d);
					pt2.X -= PaperToWorld(MeshCrossSize / 1000d / 2d);
				}
			}
			else
			{
				if (line.Polyline.Points[0].Y > line.Polyline.Points[1].Y)
				{
					pt1.Y -= PaperToWorld(MeshCrossSize / 1000d / 2d);
					pt2.Y += PaperToWorld(MeshCrossSize / 1000d / 2d);
				}
				else
				{
					pt1.Y += PaperToWorld(MeshCrossSize / 1000d / 2d);
					pt2.Y -= PaperToWorld(MeshCrossSize / 1000d / 2d);
				}
			}
			CPGraphPolyline tempPolCrossLine = new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer, GraphDoc.CurrentStyleCollection[CPGraphic.Style.StyleType.Line], null, TortaTix.PolylineType.Polygon, false);
			// Starts from the border attribute but then takes the mesh colour and thickness.
			CPGraphic.Attribute.CPAttributeLine lineattribute = GetLineAttribute((int)SheetLineAttributeType.Border);
			tempPolCrossLine.Add3DPoint(line.Polyline.Points[0]);
			tempPolCrossLine.Add3DPoint(pt1);
			lineattribute.Color = MeshColor;
			lineattribute[CPGraphic.Attribute.AttributeLineFlagType.Color] = true;
			lineattribute.Thickness = MeshThickness;
			lineattribute[CPGraphic.Attribute.AttributeLineFlagType.Thickness] = true;
			tempPolCrossLine.SetAttribute(lineattribute, 0);
			tempPolCrossLine.Owner = this;
			ObjCollection.Add(tempPolCrossLine);
			DrawableCollection.AddRange(tempPolCrossLine.PopulateDrawableCollection(null, isLink));

			// The second tick is built as a Spline polyline while the first is Polygonal; with two
			// points both describe one segment.
			CPGraphPolyline tempPolCrossLine2 = new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer, GraphDoc.CurrentStyleCollection[CPGraphic.Style.StyleType.Line], null, TortaTix.PolylineType.Polyline, false);
			tempPolCrossLine2.Add3DPoint(line.Polyline.Points[1]);
			tempPolCrossLine2.Add3DPoint(pt2);
			lineattribute.Color = MeshColor;
			lineattribute[CPGraphic.Attribute.AttributeLineFlagType.Color] = true;
			lineattribute.Thickness = MeshThickness;
			lineattribute[CPGraphic.Attribute.AttributeLineFlagType.Thickness] = true;
			tempPolCrossLine2.SetAttribute(lineattribute, 0);
			tempPolCrossLine2.Owner = this;
			ObjCollection.Add(tempPolCrossLine2);
			DrawableCollection.AddRange(tempPolCrossLine2.PopulateDrawableCollection(null, isLink));
		}

		/// <summary>
		/// Intercept the axe with the sheet border
		/// </summary>
		/// <param name="polyline">The sheet border polyline</param>
		/// <param name="Pt1Row1">Axes first row</param>
		/// <param name="Pt2Row1">Axes second row</param>
		/// <param name="Pt1OutRow">The axes end point on left row</param>
		/// <param name="Pt2OutRow">The axes end point on right row</param>
		/// <param name="P1SideIndex">The index which backup which border polyline side axes rows were drawn</param>
		/// <param name="P2SideIndex">The index which backup which border polyline side axes rows were drawn</param>
		private void InterceptAxisWithBorder(CPGraphPolyline polyline, 
											 TortaTix.Point.CPPoint3D Pt1Row1, TortaTix.Point.CPPoint3D Pt2Row1,
											 ref TortaTix.Point.CPPoint3D Pt1OutRow, ref TortaTix.Point.CPPoint3D Pt2OutRow,
											 ref int P1SideIndex, ref int P2SideIndex)
		{
			// The out points are left untouched when nothing is hit; callers pass points prefilled
			// with PositiveInfinity and test for that to detect a miss.
			TortaTix.Point.CPPoint3D tempPtP1 = new TortaTix.Point.CPPoint3D();
			TortaTix.Point.CPPoint3D tempPtP2 = new TortaTix.Point.CPPoint3D();
			TortaTix.Point.CPPoint3D outPt = new TortaTix.Point.CPPoint3D();

			int LineInterceptionCounter = 0;
			// Walks each consecutive pair of border points. The border repeats every corner, so
			// the zero-length pairs between repeats are tested too.
			for (int i = 0; i < polyline.Polyline.Points.Count - 1; i++)
			{
				tempPtP1 = polyline.Polyline.Points[i];
				tempPtP2 = polyline.Polyline.Points[i + 1];
				if (TortaTix.General.CPGeomUtil.Intersec2D(tempPtP1, tempPtP2, Pt1Row1, Pt2Row1, ref outPt))
				{
					// The first hit becomes Pt1OutRow and the second Pt2OutRow. A later hit
					// replaces Pt2OutRow only when it differs from the first, so an axis through a
					// corner, hit on two adjacent sides at the same point, still ends with two
					// distinct ends.
					if (LineInterceptionCounter == 0)
					{
						LineInterceptionCounter++;
						Pt1OutRow = new TortaTix.Point.CPPoint3D(outPt);
						P1SideIndex = i;
					}
					else if (LineInterceptionCounter == 1)
					{
						Pt2OutRow = new TortaTix.Point.CPPoint3D(outPt);
						P2SideIndex = i;
						LineInterceptionCounter++;
					}
					else if (outPt.X != Pt1OutRow.X ||
							 outPt.Y != Pt1OutRow.Y)
					{
						// This IF is a workaround to not trace when catch a polyline point
						//Set the rigth domain
						Pt2OutRow = new TortaTix.Point.CPPoint3D(outPt);
						P2SideIndex = i;
						LineInterceptionCounter++;
					}
						
				}
			}			
		}

		/// <summary>
		/// Draws axe labels, and create label polies used to calculate textspace
		/// </summary>
		/// <param name="borderPolyline">Border polyline</param>
		/// <param name="firstPoint">Point P1</param>
		/// <param name="secondPoint">Point P2</param>
		/// <param name="p1SideIndex">P1's side index</param>
		/// <param name="p2SideIndex">P2's side index</param>
		/// <param name="bVertical">Is Vertival axe flag</param>
		/// <param name="isLink">Link flag</param>
		private void DrawAxeLabel(CPGraphPolyline borderPolyline, TortaTix.Point.CPPoint3D firstPoint, 
															 TortaTix.Point.CPPoint3D secondPoint,
															 int p1SideIndex, int p2SideIndex,
															 bool bVertical,
															 bool isLink)
		{
			//Get the angles to compute the text's correc position on mesh's axe
			TortaTix.Point.CPPoint3D sidePoint1 = borderPolyline.Polyline.Points[p1SideIndex];
			TortaTix.Point.CPPoint3D sidePoint2 = borderPolyline.Polyline.Points[p1SideIndex + 1];
			TortaTix.General.CPAzimuth azimSide1 = new TortaTix.General.CPAzimuth(sidePoint1, sidePoint2);

			TortaTix.Point.CPPoint3D sideP2Point1 = borderPolyline.Polyline.Points[p2SideIndex];
			TortaTix.Point.CPPoint3D sideP2Point2 = borderPolyline.Polyline.Points[p2SideIndex + 1];
			TortaTix.General.CPAzimuth azimSide2 = new TortaTix.General.CPAzimuth(sideP2Point1, sideP2Point2);

			double angleInP1 = CalculateInterceptionAngle(bVertical, azimSide1, p1SideIndex, true);
			double angleInP2 = CalculateInterceptionAngle(bVertical, azimSide2, p2SideIndex, false);

			//Draw the label
			string labelText = "";
			// Vertical axes lie at constant X and are labelled with X, horizontal ones with Y,
			// both rounded to one decimal after the prefix.
			if (bVertical)
				labelText = VerticalLabel + Math.Round(firstPoint.X, 1);
			else
				labelText = HorizontalLabel + Math.Round(firstPoint.Y, 1);
			CPGraphLabel Label = new CPGraphLabel(GraphDoc.LayerCollection.CurrentLayer, GraphDoc.CurrentStyleCollection[CPGraphic.Style.StyleType.Label], firstPoint, labelText, false);
			CPGraphic.Attribute.CPAttributeLabel tempLabelAtt = new CPGraphic.Attribute.CPAttributeLabel(GetLabelAttribute((int)SheetLabelType.Static));
			Label.SetAttribute(tempLabelAtt, 0);

			// The label is populated once at world size only to measure TextSize; the rotated
			// copies LabelP1 and LabelP2 reuse this attribute.
			tempLabelAtt = Label.GetLabelAttribute(0);
			CPGraphic.Attribute.CPAttributeLabel drawingAtt = new CPGraphic.Attribute.CPAttributeLabel(tempLabelAtt);
			drawingAtt.SizeWorld(GraphDoc.CurrentScale);
			Label.SetAttribute(drawingAtt, 0);

			Label.PopulateDrawableCollection(null, isLink);
			//Copy the temporary label twice, to populate the right collection, P1 or P2
			TortaTix.Point.CPPoint3D tempFirstPt = new TortaTix.Point.CPPoint3D(firstPoint);
			TortaTix.Point.CPPoint3D tempSecondPt = new TortaTix.Point.CPPoint3D(secondPoint);
			double textAngle = 0;
			double necessarySpace1 = 0;
			double necessarySpace2 = 0;
			ComputeTextCoordinate(Label, angleInP1, angleInP2, bVertical, tempFirstPt, tempSecondPt, ref textAngle, ref necessarySpace1, ref necessarySpace2);
			//Now that's where we use the text angle
			tempLabelAtt = Label.GetLabelAttribute(0);
			tempLabelAtt.Rotation = textAngle;
			tempLabelAtt[CPGraphic.Attribute.AttributeLabelFlagType.Rotation] = true;
			CPGraphLabel LabelP1 = new CPGraphLabel(GraphDoc.LayerCollection.CurrentLayer, GraphDoc.CurrentStyleCollection[CPGraphic.Style.StyleType.Label], tempFirstPt, labelText, false);
			LabelP1.SetAttribute(tempLabelAtt, 0);
			LabelP1.LabelColor = tempLabelAtt.Color;
			LabelP1.FontName = tempLabelAtt.FontName;
			CPGraphLabel LabelP2 = new CPGraphLabel(GraphDoc.LayerCollection.CurrentLayer, GraphDoc.CurrentStyleCollection[CPGraphic.Style.StyleType.Label], tempSecondPt, labelText, false);
			LabelP2.SetAttribute(tempLabelAtt, 0);
			LabelP2.LabelColor = tempLabelAtt.Color;
			LabelP2.FontName = tempLabelAtt.FontName;

			//Draw the labels in sheet
			bool bP1LabelDrawn = false;
			bool bP2LabelDrawn = false;
			// Side indices follow the border order TopLeft→TopRight→BottomRight→BottomLeft from
			// CreateBorders. After rotation a "top" index means that edge of the sheet, not the
			// edge nearest the top of the screen.
			if ((p1SideIndex == TopIndex && ShowTop) ||
				(p1SideIndex == RightIndex && ShowRight) ||
				(p1SideIndex == BottomIndex && ShowBottom) ||
				(p1SideIndex == LeftIndex && ShowLeft))
				bP1LabelDrawn = true;
			if ((p2SideIndex == TopIndex && ShowTop) ||
				(p2SideIndex == RightIndex && ShowRight) ||
				(p2SideIndex == BottomIndex && ShowBottom) ||
				(p2SideIndex == LeftIndex && ShowLeft))
				bP2LabelDrawn = true;

			// Minimum gap kept between the two labels on one axis, 0.002 × scale. Example: at
			// scale 1000 the gap is 2 world units.
			double byteP1P2Diff = 0.002d * CurrentScale; //This is used to reserve minimal space between bytes
			double neededSpace = 0;
			double Dist = firstPoint.GetDistance(secondPoint);
			// Both labels are added to ObjCollection even when neither is drawn, so the owned
			// objects do not depend on the space test.
			LabelP1.Owner = this;
			ObjCollection.Add(LabelP1);
			LabelP2.Owner = this;
			ObjCollection.Add(LabelP2);
			// When both ends are wanted but the axis is too short for both, P1 is tried before P2,
			// so at most one label is drawn and P1 wins whenever it fits.
			if (bP1LabelDrawn)
			{
				if (bP2LabelDrawn)
				{
					neededSpace = necessarySpace1 + byteP1P2Diff + necessarySpace2;
					if (Dist >= neededSpace)
					{
						//Draw the first,then the second
						DrawableCollection.AddRange(LabelP1.PopulateDrawableCollection(null, isLink));
						DrawableCollection.AddRange(LabelP2.PopulateDrawableCollection(null, isLink));
					}
					else if (Dist > necessarySpace1)
					{
						DrawableCollection.AddRange(LabelP1.PopulateDrawableCollection(null, isLink));
					}
					else if (Dist > necessarySpace2)
					{
						DrawableCollection.AddRange(LabelP2.PopulateDrawableCollection(null, isLink));
					}
					else
						bP1LabelDrawn = bP2LabelDrawn = false;
				}
				else
				{
					//Draw P1 Label
					if (Dist > necessarySpace1)
						DrawableCollection.AddRange(LabelP1.PopulateDrawableCollection(null, isLink));
				}
			}
			else
				if (bP2LabelDrawn)
				{
					//Draw P2 Label
					if (Dist > necessarySpace2)
						DrawableCollection.AddRange(LabelP2.PopulateDrawableCollection(null, isLink));
				}

		}

		/// <summary>
		/// Calculate the axes interception with the border
		/// </summary>
		/// <param name="bVertical">Vertical axe flag</param>
		/// <param name="azimSide">The side on the "Azimute" base</param>
		/// <param name="sideIndex">The side index</param>
		/// <param name="bIsP1">P1 axe flag</param>
		/// <returns>Angle to rotate the text</returns>
		private double CalculateInterceptionAngle(bool bVertical, TortaTix.General.CPAzimuth azimSide, int sideIndex, bool bIsP1)
		{
			//Create the Azimth
			TortaTix.General.CPAzimuth Azimth = new TortaTix.General.CPAzimuth();
			Azimth.Radian = (bVertical) ? 0 : 90d * Math.PI / 180d;

			// At exact multiples of 90° the border is axis-aligned and every mesh line meets a
			// side square-on, so a right angle is returned and ComputeTextCoordinate adds no slant
			// offset. Exact float equality means a rotation a hair off 90° takes the general path.
			if (Rotation.Radian == 0 || Rotation.Radian == 360d * Math.PI / 180d || Rotation.Radian == 90d * Math.PI / 180d || Rotation.Radian == 180d * Math.PI / 180d || Rotation.Radian == 270d * Math.PI / 180d)
				return 90*Math.PI/180d;
			 
			//Get the reference angles
			double paperAz = Rotation.Radian; //Paper Azimuth
			// Folds the rotation into [0, π) so sheets rotated by θ and θ+180° share reference
			// angles. Example: 200° becomes 20°.
			if (Rotation.Radian >= 180d * Math.PI / 180d)
					paperAz = Rotation.Radian - 180d * Math.PI / 180d;


			double LeftReferenceAngle = paperAz;

			// Folds again into [0, π/2): 120° gives |90° − 120°| = 30°. The right reference is
			// then its supplement, 150°.
			if (LeftReferenceAngle >= 90*Math.PI/180d)
				LeftReferenceAngle = Math.Abs(90d * Math.PI / 180d - LeftReferenceAngle);

			double RigthReferenceAngle = Math.PI - LeftReferenceAngle;

			// Each branch below keeps angleInP1 at 0 unless the side and quadrant match a listed
			// case; a 0 result tells ComputeTextCoordinate to add no slant offset.
			Quadrant Quad = GetSheetQuadrant();

			double angleInP1 = 0;
			if (bVertical)
			{
				//Check to which side that axe is
				if (bIsP1)
				{
					//Check to see the axe's label space
					if (sideIndex == TopIndex)
					{
						if (Quad == Quadrant.SE)
							angleInP1 = LeftReferenceAngle;
						else if (Quad == Quadrant.SW)
							angleInP1 = RigthReferenceAngle;
					}
					else if (sideIndex == RightIndex)
					{
						if (Quad == Quadrant.NE || Quad == Quadrant.SE)
							angleInP1 = RigthReferenceAngle;
					}
					else if (sideIndex == BottomIndex)
					{
						if (Quad == Quadrant.NE)
							angleInP1 = LeftReferenceAngle;
						else if (Quad == Quadrant.NW)
							angleInP1 = RigthReferenceAngle;
					}
					else
					{
						if (Quad == Quadrant.SW || Quad == Quadrant.NW)
							angleInP1 = LeftReferenceAngle;
					}
				}
				else
				{
					//Check to see the axe's label space
					if (sideIndex == TopIndex)
					{
						if (Quad == Quadrant.NE)
							angleInP1 = RigthReferenceAngle;
						else if (Quad == Quadrant.NW)
							angleInP1 = LeftReferenceAngle;
					}
					else if (sideIndex == RightIndex)
					{
						if (Quad == Quadrant.SW || Quad == Quadrant.NW)
							angleInP1 = RigthReferenceAngle;
					}
					else if (sideIndex == BottomIndex)
					{
						if (Quad == Quadrant.SE)
							angleInP1 = RigthReferenceAngle;
						else if (Quad == Quadrant.SW)
							angleInP1 = LeftReferenceAngle;
					}
					else
						if (Quad == Quadrant.NE || Quad == Quadrant.SE)
						angleInP1 = LeftReferenceAngle;
				}
			}
			else
			{
				//Check to which side that axe is
				if (bIsP1)
				{
					//Check to see the axe's label space
					if (sideIndex == TopIndex)
					{
						if (Quad == Quadrant.SW)
							angleInP1 = LeftReferenceAngle;
						else if (Quad == Quadrant.NW)
							angleInP1 = RigthReferenceAngle;
					}
					else if (sideIndex == RightIndex)
					{
						if (Quad == Quadrant.SE || Quad == Quadrant.SW)
							angleInP1 = RigthReferenceAngle;
					}
					else if (sideIndex == BottomIndex)
					{
						if (Quad == Quadrant.NE)
							angleInP1 = RigthReferenceAngle;
						else if (Quad == Quadrant.SE)
							angleInP1 = LeftReferenceAngle;
					}
					else
					{
						if (Quad == Quadrant.NE || Quad == Quadrant.NW)
							angleInP1 = LeftReferenceAngle;
					}
				}
				else
				{
					//Check to see the axe's label space
					if (sideIndex == TopIndex)
					{
						if (Quad == Quadrant.NE)
							angleInP1 = LeftReferenceAngle;
						else if (Quad == Quadrant.SE)
							angleInP1 = RigthReferenceAngle;
					}
					else if (sideIndex == RightIndex)
					{
						if (Quad == Quadrant.NE || Quad == Quadrant.NW)
							angleInP1 = RigthReferenceAngle;
					}
					else if (sideIndex == BottomIndex)
					{
						if (Quad == Quadrant.SW)
							angleInP1 = RigthReferenceAngle;
						else if (Quad == Quadrant.NW)
							angleInP1 = LeftReferenceAngle;
					}
					else
						if (Quad == Quadrant.SE || Quad == Quadrant.SW)
							angleInP1 = LeftReferenceAngle;
				}
			}

			return angleInP1;
		}

		/// <summary>
		/// Computes the text's rotation point
		/// </summary>
		/// <param name="grafLabel">The label</param>
		/// <param name="angInP1">Angle on P1</param>
		/// <param name="angInP2">Angle on P2</param>
		/// <param name="bVertical">Axe Direction</param>
		/// <param name="textInitPositionP1">Text position on P1</param>
		/// <param name="textInitPositionP2">Text position on P2</param>
		/// <param name="textAngle">Angle to Rotation</param>
		/// <param name="text1NecessarySpace">Necessary distance between texts</param>
		/// <param name="text2NecessarySpace">Necessary distance between texts</param>
		private void ComputeTextCoordinate(CPGraphLabel grafLabel, double angInP1, double angInP2,
																   bool bVertical,
																   TortaTix.Point.CPPoint3D textInitPositionP1,
																   TortaTix.Point.CPPoint3D textInitPositionP2,
																   ref double textAngle, ref double text1NecessarySpace,
																   ref double text2NecessarySpace)
		{
			//Temporary Values
			double displacementX = 1.5;
			double displacementY = 1.5;
			double destX1 = 0;
			textAngle = 0;
			//Calculte the P1 displacement
			double displacementW = displacementX/1000d * CurrentScale;
			double displacementH = displacementY/1000d * CurrentScale;
			CPGraphic.Attribute.CPAttributeLabel lblAtt = grafLabel.GetLabelAttribute(0);
			// Text height in world units plus a displacement margin on both sides, across the axis
			// direction.
			double textHeight = lblAtt.HeightWorld + 2 * ((bVertical) ? displacementW : displacementH); ;
			
			double initialAngle1 = 0;
			// Only an acute, non-zero crossing angle shifts the text along the axis, by textHeight
			// / tan(angle), so its corner clears the slanted border. Example: textHeight 3, angle
			// 45° gives a shift of 3; a 90° or obtuse angle gives none.
			if (angInP1 != 0 && angInP1 < 90d * Math.PI / 180d)
				initialAngle1 = textHeight / Math.Tan(angInP1);
			// TextSize is read after the label was populated in DrawAxeLabel; it stands for the
			// label length along the axis.
			destX1 = grafLabel.TextSize;

			if (bVertical)
				displacementH += initialAngle1;
			else
				displacementW += initialAngle1;

			double initialAngle2 = 0;
			double displacementHor2 = displacementX / 1000d * CurrentScale;
			double displacementVer2 = displacementY / 1000d * CurrentScale;
			if (angInP2 != 0 && angInP2 < 90d * Math.PI / 180d)
				initialAngle2 = textHeight / Math.Tan(angInP2);
			double destX2 = grafLabel.TextSize;

			if (bVertical)
				displacementVer2 += initialAngle2;
			else
				displacementHor2 += initialAngle2;

			Quadrant Quad = GetSheetQuadrant();


			//Set Coordinates to P1
			if (bVertical)
			{
				// Space each label takes along its axis from its border point: the slant-adjusted
				// offset plus the rendered text length. DrawAxeLabel compares these with the axis
				// length.
				text1NecessarySpace = displacementH + destX1;
				text2NecessarySpace = destX2 + displacementVer2;
				if (Quad == Quadrant.N || Quad == Quadrant.NE)
				{
					textInitPositionP1.X -= displacementW;
					textInitPositionP1.Y += displacementH;
					textInitPositionP2.X -= displacementHor2;
					textInitPositionP2.Y -= displacementVer2 + destX2;
					textAngle = Math.PI / 2; //90 Degrees
				}
				else if (Quad == Quadrant.E || Quad == Quadrant.SE)
				{
					textInitPositionP1.X += displacementW;
					textInitPositionP1.Y += displacementH + destX1;
					textInitPositionP2.X += displacementHor2;
					textInitPositionP2.Y -= displacementVer2;
					textAngle = 3 * Math.PI / 2; //270 Degrees
				}
				else if (Quad == Quadrant.S || Quad == Quadrant.SW)
				{
					textInitPositionP1.X += displacementW;
					textInitPositionP1.Y += displacementH + destX1;
					textInitPositionP2.X += displacementHor2;
					textInitPositionP2.Y -= displacementVer2;
					textAngle = 3 * Math.PI / 2; //270 Degrees
				}
				else if (Quad == Quadrant.W || Quad == Quadrant.NW)
				{
					textInitPositionP1.X -= displacementW;
					textInitPositionP1.Y += displacementH;
					textInitPositionP2.X -= displacementHor2;
					textInitPositionP2.Y += displacementVer2 + destX2;
					textAngle = Math.PI / 2; //90 Degrees
				}
			}
			else
			{
				text1NecessarySpace = displacementW + destX1;
				text2NecessarySpace = destX2 + displacementHor2;
				if (Quad == Quadrant.N || Quad == Quadrant.NE)
				{
					textInitPositionP1.X += displacementW;
					textInitPositionP1.Y += displacementH;
					textInitPositionP2.X -= displacementHor2 + destX2;
					textInitPositionP2.Y += displacementVer2;
					textAngle = 0; //0 Degrees
				}
				else if (Quad == Quadrant.E || Quad == Quadrant.SE)
				{
					textInitPositionP1.X += displacementW;
					textInitPositionP1.Y += displacementH;
					textInitPositionP2.X -= displacementHor2 + destX2;
					textInitPositionP2.Y += displacementVer2;
					textAngle = 0; //0 Degrees
				}
				else if (Quad == Quadrant.S || Quad == Quadrant.SW)
				{
					textInitPositionP1.X += displacementW + destX1;
					textInitPositionP1.Y -= displacementH;
					textInitPositionP2.X -= displacementHor2;
					textInitPositionP2.Y -= displacementVer2;
					textAngle = Math.PI / 2; //90 Degrees
				}
				else if (Quad == Quadrant.W || Quad == Quadrant.NW)
				{
					textInitPositionP1.X += displacementW + destX1;
					textInitPositionP1.Y -= displacementH;
					textInitPositionP2.X -= displacementHor2;
					textInitPositionP2.Y -= displacementVer2;
					textAngle = Math.PI / 2; //90 Degrees
				}
			}
		}

		/// <summary>
		/// Get the sheet's quadrant
		/// </summary>
		/// <returns>Sheet quadrant</returns>
		private Quadrant GetSheetQuadrant()
		{
			Quadrant Quad;

			// A rotation of exactly 0 or of a full turn selects N.
			if (Rotation.Radian == 0d || Rotation.Radian == 2 * Math.PI)
				Quad = Quadrant.N;
			else if (Rotation.Radian == 90 * Math.PI / 180)
				Quad = Quadrant.E;
			else if (Rotation.Radian == 180 * Math.PI / 180)
				Quad = Quadrant.S;
			else if (Rotation.Radian == 270 * Math.PI / 180)
				Quad = Quadrant.W;
			else if (Rotation.Radian > 0 * Math.PI / 180 && Rotation.Radian < 90 * Math.PI / 180)
				Quad = Quadrant.NE;
			else if (Rotation.Radian > 90 * Math.PI / 180 && Rotation.Radian < 180 * Math.PI / 180)
				Quad = Quadrant.SE;
			else if (Rotation.Radian > 180 * Math.PI / 180 && Rotation.Radian < 270 * Math.PI / 180)
				Quad = Quadrant.SW;
			else
				Quad = Quadrant.NW;
			return Quad;
		}

		/// <summary>
		/// Convert the paper size to world size
		/// </summary>
		/// <param name="paperSize">Paper Size</param>
		/// <returns>World size</returns>
		private double PaperToWorld(double paperSize)
		{
			// Paper size times CurrentScale. Example: 0.2 at scale 500 gives 100.
			return paperSize * CurrentScale;
		}

		/// <summary>
		/// Gets the object's shape
		/// </summary>
		/// <returns>CPPointCollection</returns>
		public override System.Collections.ObjectModel.Collection<TortaTix.Point.CPPoint3D> GetPoints()
		{
			System.Collections.ObjectModel.Collection<TortaTix.Point.CPPoint3D> polyPointCol = new System.Collections.ObjectModel.Collection<TortaTix.Point.CPPoint3D>();
			TortaTix.Point.CPPoint3D pt = null;

			// Requires a prior PopulateDrawableCollection; before that graphPolyline is null.
			foreach (TortaTix.Point.CPPoint3D point in graphPolyline.Polyline.Points)
			{
				pt = new TortaTix.Point.CPPoint3D(point.X, point.Y, point.Z);
				polyPointCol.Add(pt);
			}
			return polyPointCol;
		}

		/// <summary>
		/// Scales the object
		/// </summary>
		/// <param name="scale">Scale rate</param>
		/// <param name="origin">Scale origin point</param>
		public override void ScaleObject(double scale, TortaTix.Point.CPPoint3D origin)
		{
			// Width and height are paper sizes and are not scaled here; only the origin and the
			// label size change.
			PtOrigin = PtOrigin.Scale(scale, origin);
			CPGraphic.Attribute.CPAttributeLabel labelAttribute = this.GetLabelAttribute((int)SheetLabelType.Static);

			labelAttribute.Height *= scale;
			labelAttribute[CPGraphic.Attribute.AttributeLabelFlagType.Height] = true;
			labelAttribute.Width *= scale;
			labelAttribute[CPGraphic.Attribute.AttributeLabelFlagType.Width] = true;
			this.SetAttribute(labelAttribute, (int)SheetLabelType.Static);
		}


		/// <summary>
		/// Method to call rotate during the draw of an sheet
		/// </summary>
		/// <param name="rotRadian">Rotation to the grap sheet</param>
		public override void RotateObject(double rotRadian)
		{
			// Sets the absolute rotation, not an increment, and then lets the base handle the
			// rest.
			this.Rotation = new TortaTix.General.CPAngle(rotRadian);
			base.RotateObject(rotRadian);
		}

		/// <summary>
		/// Rotates the object
		/// </summary>
		/// <param name="rotRadian">Rotation angle</param>
		/// <param name="rotOrigin">Rotation origin point</param>
		public override void RotateObject(double rotRadian, TortaTix.Point.CPPoint3D rotOrigin)
		{
			PtOrigin = PtOrigin.Rotate(rotRadian, rotOrigin, SysaNix.AxisId.zAxis);

			CPGraphic.Attribute.CPAttributeSheet attSheet = GetSheetAttribute((int)SheetSheetAttributeType.Static);
			// Adds the delta as azimuths so the stored rotation is wrapped back to the azimuth
			// range. Example: 350° + 20° is kept as 10°.
			TortaTix.General.CPAngle angle = new TortaTix.General.CPAzimuth(attSheet.Rotation).ToAngle();
			attSheet.Rotation = new TortaTix.General.CPAzimuth((angle.Radian + rotRadian)).ToAngle().Radian;
			attSheet[CPGraphic.Attribute.AttributeSheetFlagType.Rotation] = true;
			SetAttribute(attSheet, (int)SheetSheetAttributeType.Static);
		}

		/// <summary>
		/// Get the sheet's border vertex
		/// </summary>
		/// <param name="filter">Selection filter that contents soft blips request</param>
		/// <returns>Border vertex</returns>
		protected override System.Collections.Generic.List<CPEngineControl.CPBlip> CalculateBlips(CPObjectFilter filter)
		{
			System.Collections.Generic.List<CPEngineControl.CPBlip> tempBlipCol = new System.Collections.Generic.List<CPEngineControl.CPBlip>();

			
			// Valida os pontos da polyline formadora dos bordos
			foreach (TortaTix.Point.CPPoint3D p in graphPolyline.Polyline.Points)
			{
				// Cria e adiciona o blip na coleção de Blips
				tempBlipCol.Add(new CPEngineControl.CPBlip(this, p.X, p.Y, 0, CPEngineControl.CPBlipType.None));
			}

			return tempBlipCol;
		}
		/// <summary>
		/// Serialize in
		/// </summary>
		/// <param name="binStream">The binary stream</param>
		public override void SerializeIn(System.IO.BinaryReader binStream)
		{
			base.SerializeIn(binStream);

			// Only version 1 data carries the origin; other versions leave PtOrigin as the base
			// class set it.
			if (Version == 1)
			{
				PtOrigin = new TortaTix.Point.CPPoint3D();
				PtOrigin.SerializeIn(binStream);
			}
		}

		/// <summary>
		/// Serialize out
		/// </summary>
		/// <param name="binStream">The binary stream</param>
		public override void SerializeOut(System.IO.BinaryWriter binStream)
		{
			base.SerializeOut(binStream);
			// The origin is always written after the base data, so it must not be null when
			// saving.
			PtOrigin.SerializeOut(binStream);
		}
		#endregion // Overridable methods
	}
	#endregion // CPGraphSheet
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.ComponentModel;
using System.IO;

using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using CPEngineControl;
using CPEngineControl.Drawable;
using CPGraphic.Attribute;
using CPGraphic.Layer;
using CPGraphic.Pattern;
using CPGraphic.Style;
using TortaTix;


namespace CPGraphic.GraphObject {
/// <summary>
/// Graph object spline, to design road profiles program
/// </summary>
	public class CPGraphSpline : CPExtendedGraphObject {
		#region Properties

		///<summary>
		///Spline color
		///</summary>
		public System.Drawing.Color LineColor {
			get { return GetLineColor(0); }
			set { SetLineColor(0, value); }
		}

		///<summary>
		///Line pattern
		///</summary>
		public CPPatternLine LinePattern {
			get { return GetLinePattern(0); }
			set { SetLinePattern(0, value); }
		}

		///<summary>
		///Line thickness
		///</summary>
		public double LineThickness {
			get { return GetLineThickness(0); }
			set { SetLineThickness(0, value); }
		}

		///<summary>
		///Spline tension
		///</summary>
		public int Tension {
			// Line attributes use slot 0 and spline attributes slot 1; the setter writes both the
			// attribute and the held spline so that they stay in step.
			get { return GetSplineTension(1); }
			set {
				SetSplineTension(1,value);
				Spline.Tension = value;
			}
		}
		
		///<summary>
		///Spline type
		///</summary>
		public SplineType SplineType {
			get { return GetSplineType(1); }
			set {
				SetSplineType(1, value);
				Spline.SplineType = value;
			}
		}
		
		///<summary>
		///Spline smoothing
		///</summary>
		public int Smoothing {
			get { return GetSplineSmoothing(1); }
			set {
				SetSplineSmoothing(1, value);
				Spline.Smoothing = value;
			}
		}
		
		///<summary>
		///Spline used
		///</summary>
        public CPSpline Spline {
            get; private set;
        }
		
		///<summary>
		///Return the perimeter
		///</summary>
		[TypeConverter(typeof(CPDimensionConverter))]
		public double Perimeter {
			get { return Spline.Perimeter; }
		}

		///<summary>
		///Return the number of spline points
		///</summary>
		public int NumPoints {
			get { return GetPoints3DSize(); }
		}
		
		/// <summary>
		/// Get point of pivoting
		/// </summary>
		public override CPPoint3D PtOrigin {
			set {
				if (this.Spline != null) {
					// Shift that brings the first control point onto the new origin; every control
					// point is moved by it, so the shape is kept. With a first point at (10,5) and
					// an origin of (12,8), every point moves by (2,3,0).
					CPPoint3D ptShift = new CPPoint3D(value.X - Spline.Points[0].X, value.Y - Spline.Points[0].Y, 0);
					foreach (CPPoint3D coord in Spline.Points) {
						coord.Move(ptShift);
					}
				}
			}
			get {
				if (this.Spline != null) {
					// The first control point serves as the pivot, and this needs at least one
					// point.
					return this.Spline.Points[0];
				}
				else return null;
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor Spline
		/// </summary>
		/// <param name="layer">Layer</param>
		/// <param name="style">Style</param>
		/// <param name="spline">Spline</param>
		/// <param name="type">Spline type</param>
		/// <param name="addToLayer">Add to layer</param>
		public CPGraphSpline(
			CPLayer layer = null,
			CPStyle style = null,
			CPSpline spline = null,
			SplineType type = SplineType.Cubic,
			bool addToLayer = true
		)
			: base(layer, style, GraphType.Spline, addToLayer) {
			if (spline != null) {
				// The spline passed in is copied, so later edits to this object do not change the
				// caller's spline.
				Spline = new CPSpline(spline);
			}
			else {
				Spline = new CPSpline(type);
			}
		}
		
		/// <summary>
		/// Constructor Spline
		/// </summary>
		/// <param name="graphSpline">Graphic spline</param>
		public CPGraphSpline(
			CPGraphSpline graphSpline
		)
			: base(graphSpline) {
				// The copy takes its own spline, so moving one object leaves the other unchanged.
				Spline = new CPSpline(graphSpline.Spline);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Get the size of internal list of spline points
		/// </summary>
		/// <returns>Size of the list of spline points</returns>
		public int GetPoints3DSize() {
			return Spline.Points.Count;
		}
		
		/// <summary>
		/// Add a coordinate to the list of spline ppoint
		/// </summary>
		/// <param name="newPoint">New point to add</param>
		public void Add3DPoint(CPPoint3D newPoint) {
			Spline.Points.Add(newPoint);
		}
		
		/// <summary>
		/// Add a point
		/// </summary>
		/// <param name="newPoint">New point</param>
		public void AddPoint3D(CPPoint3D newPoint) {
			Spline.Points.Add(newPoint);
		}
		
		/// <summary>
		/// Add a point
		/// </summary>
		/// <param name="dX">X coordinate</param>
		/// <param name="dY">Y coordinate</param>
		/// <param name="dZ">Z coordiante</param>
		public void AddPoint3D(double dX, double dY, double dZ) {
			Spline.Points.Add(new CPPoint3D(dX, dY, dZ));
		}

		/// <summary>
		/// Delete a point
		/// </summary>
		/// <param name="newPoint">Point to delete</param>
		public void DeletePoint3D(CPPoint3D newPoint) {
			Spline.Points.Remove(newPoint);
		}
		
		/// <summary>
		/// Calculates the spline and populates the list of drawable elements
		/// </summary>
		/// <param name="filter">General filter</param>
		/// <param name="isLink">Is link </param>
		/// <returns>Return collection with drawingb elements</returns>
		public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink) {
			// The collection is rebuilt from nothing on every call, so old drawables never pile
			// up.
			DrawableCollection.Clear();
            CPAttributeLine lineattribute = GetLineAttribute(0);
            CPPoint3DCollection exitcoords = new CPPoint3DCollection();
			Color followColor = lineattribute.Color;
			// The follow color may replace the line color before it is written into the format
			// stream.
			GetFollowColor(ref followColor);

			DrawableCollection.AddDrawableFormat(DrawableType.Begin, this);
			DrawableCollection.AddDrawableFormat(DrawableType.SetColor, followColor);
			DrawableCollection.AddDrawableFormat(DrawableType.SetThickness, lineattribute.Thickness);

			// If the spline cannot be calculated, only the Id, color and thickness entries are
			// added, with no EndId and no update of min and max.
			if (Spline.CalculateSpLine() == CPStatus.OK) {
				CPPoint3D spPoint = null;
				foreach (CPPoint3D rPoint in Spline.SplinePoints) {
					// Points are copied so that the drawables do not share instances with the
					// spline.
					spPoint = new CPPoint3D(rPoint.X, rPoint.Y, rPoint.Z);
					exitcoords.Add(spPoint);
				}

				DrawableCollection.AddRange(lineattribute.PatternLine.PopulateDrawableCollection(exitcoords, PolylineType.Polyline));

				if (isLink) {
					// Linked objects are drawn with the settings alpha, added after the line and
					// before EndId.
					DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
				}

				DrawableCollection.AddDrawable(DrawableType.End);

				//Calculate min and max
				CalculateMaxMin();
			}

			return DrawableCollection;
		}
		
		/// <summary>
		/// Calculates the blips of the graphic object
		/// </summary>
		/// <param name="filter">General filter</param>
		/// <returns>List of blips</returns>
		protected override List<CPBlip> CalculateBlips(CPObjectFilter filter) {
			List<CPBlip> blips = new List<CPBlip>();
			// Blips sit on the control points, not on the calculated curve, so the user grabs what
			// is edited.
			foreach (CPPoint3D point in Spline.Points) {
				blips.Add(new CPBlip(this, point.X, point.Y, point.Z, CPBlipType.None));
			}
			return blips;
		}

		/// <summary>
		/// Graph object is closed
		/// </summary>
		/// <returns>Object is closed</returns>
		///
		public override bool IsClosed() {
			return Spline.IsClosed();
		}

		/// <summary>
		/// Get points of graphic object
		/// </summary>
		/// <returns></returns>
		public override Collection<CPPoint3D> GetPoints() {
			Collection<CPPoint3D> points = new Collection<CPPoint3D>();
			CPPoint3D ptOrigin = new CPPoint3D(0, 0, 0);

			// This call runs the spline calculation again on every call; on failure an empty
			// collection comes back.
			if (Spline.CalculateSpLine() == CPStatus.OK) {
				CPPoint3D spPoint = null;
				foreach (CPPoint3D point in Spline.SplinePoints) {
					// The origin is zero, so each curve point is copied as it stands.
					spPoint = new CPPoint3D(ptOrigin.X + point.X, ptOrigin.Y + point.Y, ptOrigin.Z + point.Z);
					points.Add(spPoint);
				}
			}

			return points;
		}
		
		/// <summary>
		/// Get spline control points
		/// </summary>
		/// <returns>Collection of spline points</returns>
		public Collection<CPPoint3D> GetSplineControlPoints() {
			Collection<CPPoint3D> exitcoords = new Collection<CPPoint3D>();
            CPPoint3D spPoint;
            foreach (CPPoint3D point in Spline.Points) {
                spPoint = new CPPoint3D(point.X, point.Y, point.Z);
                exitcoords.Add(spPoint);
			}

			return exitcoords;
		}

		/// <summary>
		/// Move the graphic object along the vector
		/// </summary>
		/// <param name="vector">Vector of move</param>
		/// <param name="recalculateDrawables">Force recalculate drawables</param>
		public override void MoveObject(CPPoint3D vector, bool recalculateDrawables = true) {
			// The calculated curve points are not moved here; they reflect the change only after
			// the spline is calculated again.
			foreach (CPPoint3D point in Spline.Points) {
				point.Move(vector);
			}
		}

		/// <summary>
		/// Scale the graphic object
		/// </summary>
		/// <param name="scale">Scale</param>
		/// <param name="origin">Origin</param>
		public override void ScaleObject(double scale, CPPoint3D origin) {
			foreach (CPPoint3D point in Spline.Points) {
				CPPoint3D move = point.Scale(scale, origin);
				point.X = move.X;
				point.Y = move.Y;
				// Z is always set to zero, so scaling flattens the control points onto the plane.
				point.Z = 0;
			}

			base.ScaleObject(scale, origin);
		}
		
		/// <summary>
		/// Rotate the graphic object
		/// </summary>
		/// <param name="rotRadian">Radian to rotate</param>
		/// <param name="rotOrigin">Origin</param>
		public override void RotateObject(double rotRadian, CPPoint3D rotOrigin) {
			foreach (CPPoint3D point in Spline.Points) {
				CPPoint3D rotate = point.Rotate(rotRadian, rotOrigin);
				point.X = rotate.X;
				point.Y = rotate.Y;
				// As in scaling, Z is always set to zero here.
				point.Z = 0;
			}

			base.RotateObject(rotRadian, rotOrigin);
		}
		#endregion

		#region SnapType

		/// <summary>
		/// Indicate if accept the Snap type
		/// </summary>
		/// <param name="type">Type Snap</param>
		/// <returns>True if accepted</returns>
		public override bool AcceptSnapType(SnapType type) {
			// Road centre is the only snap type accepted; other types go to the base class.
			return (type == SnapType.RoadCenter);
		}

		/// <summary>
		/// Get snap point
		/// </summary>
		/// <param name="snapType">Snap type</param>
		/// <param name="cursorPosition">Position of cursor</param>
		/// <param name="origin">Origin</param>
		/// <returns>Return the best snap point</returns>
		public override CPPoint3D GetSnapPoint(SnapType snapType, CPPoint3D cursorPosition, CPPoint3D origin=null) {
			switch (snapType) {
				case SnapType.RoadCenter:
					{
						//Look for the nearest position
						double dMinDistance = Double.PositiveInfinity;
						CPPoint3D axePoint = null;
						// This is a linear search over the calculated curve points. If there are
						// none, axePoint stays null and no snap point is returned.
						foreach (CPPoint3D point in Spline.SplinePoints) {
							double dDistance = cursorPosition.GetDistance(point);
							if (dDistance < dMinDistance) {
								dMinDistance = dDistance;
								axePoint = point;
							}
						}

						return (axePoint != null) ? new CPPoint3D(axePoint) : null;
					}
			}

			return base.GetSnapPoint(snapType, cursorPosition, origin);
		}
		#endregion

		/// <summary>
		/// Override
		/// </summary>
		/// <returns>Info string</returns>
		public override string ToString() {
			return base.ToString() + "\n" + Spline.ToString();
		}


		/// <summary>
		/// Create paralell spline
		/// </summary>
		/// <param name="distance">Paralell distance</param>
		/// <returns>Paralell spline</returns>
		public CPGraphSpline Parallel(double distance) {
			// The copy is not added to the layer, and it starts as a copy of this spline's points.
			// A distance of zero returns that copy unchanged.
			CPGraphSpline splineParalell = new CPGraphSpline(Layer, Style, Spline, Spline.SplineType, false);

			if (distance != 0) {
				// Delete points
				splineParalell.Spline.Points.Clear();
				int numPoints = Spline.Points.Count;
				
				CPPoint3D pPointLast = new CPPoint3D();
				CPAzimuth azimuthCurr;
				// This needs at least two control points. The end offsets run at right angles to
				// the first and last segments.
				CPAzimuth azimuthLast = new CPAzimuth(Spline.Points[0], Spline.Points[1]);
				pPointLast.CalcPointCoord(Spline.Points[0], azimuthLast.Radian + Math.PI / 2, distance);
				splineParalell.Spline.Points.Add(pPointLast);

				for (int i = 1; i < numPoints - 1; ++i) {
					azimuthCurr = new CPAzimuth(Spline.Points[i], Spline.Points[i + 1]);
					// The turn angle is folded to the range zero to pi, so the half angle stays
					// below a right angle.
					CPAngle angle = new CPAngle(azimuthCurr.Radian - azimuthLast.Radian);
					if (angle.Radian > Math.PI) {
						angle = 2 * Math.PI - angle;
					}
					// The sign gives the turn direction, and its product with the angle points the
					// bisector to the same side at each vertex.
					int tipoGiro = CPMath.SignedSide(Spline.Points[i - 1].X, Spline.Points[i - 1].Y, Spline.Points[i].X, Spline.Points[i].Y, Spline.Points[i + 1].X, Spline.Points[i + 1].Y);
					CPPoint3D pPointTemp = new CPPoint3D();
					if (tipoGiro != 0) {
						CPAngle angleParalell = new CPAngle((angle.Radian * tipoGiro) / 2);
						angleParalell += (Math.PI / 2);
						pPointTemp = new CPPoint3D(
							Spline.Points[i], azimuthCurr + angleParalell.Radian,
							distance / Math.Cos(angle.Radian / 2));
					}
					else {
						// Collinear points need only a plain right-angle offset.
						pPointTemp = new CPPoint3D(
							Spline.Points[i],
							azimuthCurr + Math.PI / 2,
							distance);
					}

					splineParalell.Spline.Points.Add(pPointTemp);
					azimuthLast = azimuthCurr;
				}

				CPPoint3D pPointFinal = new CPPoint3D();
				CPAzimuth azimuthFinal = new CPAzimuth(Spline.Points[numPoints - 2], Spline.Points[numPoints - 1]);
				pPointFinal.CalcPointCoord(Spline.Points[numPoints - 1], azimuthFinal.Radian + Math.PI / 2, distance);
				splineParalell.Spline.Points.Add(pPointFinal);
			}
			return splineParalell;
		}
		
		/// <summary>
		/// Calculates distance to a spline segment
		/// </summary>
		/// <param name="pt">Point to calculate</param>
		/// <param name="idxSeg">Segment index</param>
		/// <returns>Distance of the point</returns>
		public double XYDistanceToPoint(CPPoint3D pt, int idxSeg=0) {
			// The segment index is clamped at the top so the last segment is used; a negative
			// index is not clamped.
			if (idxSeg > NumPoints - 2) {
				idxSeg = NumPoints - 2;
			}

			CPLine line = new CPLine(Spline.Points[idxSeg], Spline.Points[idxSeg + 1]);
			PointPosition side = CPMath.Side(line.StartPoint.X, line.StartPoint.Y, line.EndPoint.X, line.EndPoint.Y, pt.X, pt.Y);
			CPPoint3D pointProjection = line.PointProjection(pt, false);
			double dReturn = pt.GetDistance(pointProjection);
			// Points left of the segment give a negative result, and points on the right or on the
			// line give a positive one.
			dReturn = (side == PointPosition.Left) ? -dReturn : dReturn;
			return dReturn;
		}

		#region Load/Save - Serialization
		
		/// <summary>
		/// Charge of data of the document
		/// </summary>
		/// <param name="binStream">Stream to the file</param>
		public override void SerializeIn(BinaryReader binStream) {
			base.SerializeIn(binStream);
			// The spline data is read only for version 1, while SerializeOut always writes it.
			if (Version == 1) {
				Spline.SerializeIn(binStream);
			}
		}

		/// <summary>
		/// Save the contents of the document to file
		/// </summary>
		/// <param name="binStream">File stream</param>
		public override void SerializeOut(BinaryWriter binStream) {
			base.SerializeOut(binStream);
			Spline.SerializeOut(binStream);
		}

		#endregion
	}
}

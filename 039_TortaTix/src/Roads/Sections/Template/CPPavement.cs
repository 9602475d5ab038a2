/*
 * Builds the cross-section outline of a layered road pavement from a platform's surface and
 * shoulder points, and writes and reads its settings in a binary stream. CalculatePoints walks
 * Layers in order. The surface layer copies the platform's three surface points, and each shoulder
 * layer is outlined beside them. Every later layer takes the previous layer's bottom as its top
 * and gets a new bottom one layer height lower. Side-specific private helpers compute the left and
 * right top, bottom and shoulder points, passing break points, the last shoulder edge and angles
 * back through ref parameters and shared locals. A surface layer must come before any base,
 * sub-base or subgrade layer, which is the order OrganizeLayer produces.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TortaTix.Roads.Sections.Template {
	public class CPPavement : CPTemplateObject {
		public bool IsEPointMobile { get; set; }
		public bool IsParallelToPlatform { get; set; }
		/// <summary>
		/// CalculatePoints reads index 0 as the slope limit and index 2 as the replacement slope
		/// magnitude for a subgrade that is not parallel to the platform.
		/// </summary>
		public double?[] FormulaData { get; set; }
		/// <summary>
		/// Index 1 adds a point to the right of the first project point and index 0 adds one to the
		/// left of the last, each by the absolute value.
		/// </summary>
		public double?[] Distance { get; set; }
		public double?[] VegetalLayer { get; set; }
		/// <summary>
		/// CalculatePoints reads the Slope and Width1 of the cut or fill group for a side, chosen
		/// by ObjectUse, to place that side's concordance point.
		/// </summary>
		public double? LeftCutSlope { get; set; }
		public double? LeftCutWidth1 { get; set; }
		public double? LeftCutWidth2 { get; set; }
		public double? LeftCutHeight { get; set; }
		public double? LeftFillSlope { get; set; }
		public double? LeftFillWidth1 { get; set; }
		public double? LeftFillWidth2 { get; set; }
		public double? LeftFillHeight { get; set; }
		public double? RightCutSlope { get; set; }
		public double? RightCutWidth1 { get; set; }
		public double? RightCutWidth2 { get; set; }
		public double? RightCutHeight { get; set; }
		public double? RightFillSlope { get; set; }
		public double? RightFillWidth1 { get; set; }
		public double? RightFillWidth2 { get; set; }
		public double? RightFillHeight { get; set; }
		/// <summary>
		/// Order matters: geometry is stacked from index 0 downwards, and each non-shoulder layer
		/// starts from the bottom of the one before it.
		/// </summary>
		public List<CPPavementLayer> Layers { get; set; }
		/// <summary>
		/// Results of CalculatePoints, reset to null at its start; the first is set from a shoulder
		/// and the cut/fill slope, the second is the next layer top point computed after it.
		/// </summary>
		public TortaTix.Point.CPPoint2D FirstLeftConcordancePoint { get; set; }
		public TortaTix.Point.CPPoint2D SecondLeftConcordancePoint { get; set; }
		public TortaTix.Point.CPPoint2D LastRightConcordancePoint { get; set; }
		public TortaTix.Point.CPPoint2D SecondRightConcordancePoint { get; set; }
		/// <summary>
		/// Result of CalculatePoints: the bottom outline of the last non-shoulder layer, plus the
		/// optional Distance points, in reverse of build order so the leftmost point comes first.
		/// </summary>
		public List<TortaTix.Point.CPPoint2D> ProjectPoints { get; set; }
		public bool StartEndFromShoulder { get; set; }
		//--------------------------------
		private double intersectPrecision = 0.00000001;


		/// <summary>
		/// Starts with every optional value unset (null), no layers, a platform-parallel subgrade
		/// and StartEndFromShoulder true.
		/// </summary>
		public CPPavement() : base(TemplateObject.Pavement) {
			FormulaData = new double?[3];
			Distance = new double?[2];
			VegetalLayer = new double?[2];
			Layers = new List<CPPavementLayer>();
			IsEPointMobile = false;
			IsParallelToPlatform = true;
			FormulaData[0] = null;
			FormulaData[1] = null;
			FormulaData[2] = null;
			Distance[0] = null;
			Distance[1] = null;
			VegetalLayer[0] = null;
			VegetalLayer[1] = null;
			LeftCutSlope = null;
			LeftCutWidth1 = null;
			LeftCutWidth2 = null;
			LeftCutHeight = null;
			LeftFillSlope = null;
			LeftFillWidth1 = null;
			LeftFillWidth2 = null;
			LeftFillHeight = null;
			RightCutSlope = null;
			RightCutWidth1 = null;
			RightCutWidth2 = null;
			RightCutHeight = null;
			RightFillSlope = null;
			RightFillWidth1 = null;
			RightFillWidth2 = null;
			RightFillHeight = null;
			StartEndFromShoulder = true;
		}

		/// <summary>
		/// Deep-copies the layers through the CPPavementLayer copy constructor and copies every
		/// setting into new arrays. ProjectPoints and the concordance points are not copied; they
		/// stay null until CalculatePoints runs on the copy.
		/// </summary>
		public CPPavement(CPPavement pavement) : base(pavement) {
			FormulaData = new double?[3];
			Distance = new double?[2];
			VegetalLayer = new double?[2];
			Layers = new List<CPPavementLayer>();
			foreach (CPPavementLayer tmp in pavement.Layers) {
				Layers.Add(new CPPavementLayer(tmp));
			}
			IsEPointMobile = pavement.IsEPointMobile;
			IsParallelToPlatform = pavement.IsParallelToPlatform;
			FormulaData[0] = pavement.FormulaData[0];
			FormulaData[1] = pavement.FormulaData[1];
			FormulaData[2] = pavement.FormulaData[2];
			Distance[0] = pavement.Distance[0];
			Distance[1] = pavement.Distance[1];
			VegetalLayer[0] = pavement.VegetalLayer[0];
			VegetalLayer[1] = pavement.VegetalLayer[1];
			LeftCutSlope = pavement.LeftCutSlope;
			LeftCutWidth1 = pavement.LeftCutWidth1;
			LeftCutWidth2 = pavement.LeftCutWidth2;
			LeftCutHeight = pavement.LeftCutHeight;
			LeftFillSlope = pavement.LeftFillSlope;
			LeftFillWidth1 = pavement.LeftFillWidth1;
			LeftFillWidth2 = pavement.LeftFillWidth2;
			LeftFillHeight = pavement.LeftFillHeight;
			RightCutSlope = pavement.RightCutSlope;
			RightCutWidth1 = pavement.RightCutWidth1;
			RightCutWidth2 = pavement.RightCutWidth2;
			RightCutHeight = pavement.RightCutHeight;
			RightFillSlope = pavement.RightFillSlope;
			RightFillWidth1 = pavement.RightFillWidth1;
			RightFillWidth2 = pavement.RightFillWidth2;
			RightFillHeight = pavement.RightFillHeight;
			StartEndFromShoulder = pavement.StartEndFromShoulder;
		}

		/// <summary>
		/// Rebuilds Points for every layer and ProjectPoints, top layer first, and returns Success
		/// or the first error code met. On an error it returns at once, leaving the layers handled
		/// so far filled in and the rest with empty lists.
		/// </summary>
		public CodeError CalculatePoints(CPPlatform platform, ObjectUse leftUse, ObjectUse rightUse) {
			// Running sum of the heights of the non-shoulder layers already processed; it sets how
			// far below the platform surface the next bottom line is drawn.
			double displacementHeight = 0.0;
			ProjectPoints = new List<TortaTix.Point.CPPoint2D>();
			// Current top of the stack, used as the next layer's top: index 0 is the left edge, 1
			// the middle and 2 the right edge. Each non-shoulder layer replaces it with its own
			// bottom.
			TortaTix.Point.CPPoint2D[] lastSurfacePoints = new TortaTix.Point.CPPoint2D[3];
			// Set once from the surface layer's points; they stay fixed for the rest of the loop,
			// unlike fudgeLeft/fudgeRight.
			double leftSurfaceSlope = 0;
			double rightSurfaceSlope = 0;
			bool bSurfInit = false;
			// Angles from the surface layer's LeftCutDx/LeftCutDy, mirrored for the right side.
			// They are passed to the shoulder helpers as their surface direction.
			double leftShoulderSlope = 0;
			double rightShoulderSlope = 0;
			// Bottom edge of the most recent shoulder layer, filled by the shoulder helpers. The
			// next shoulder layer takes it as its top edge, and the layer-top helpers use it as a
			// direction.
			TortaTix.Point.CPPoint2D[] lastLeftShoulder = null;
			TortaTix.Point.CPPoint2D[] lastRightShoulder = null;
			// Angle returned by the shoulder helpers: the shoulder's side angle, Math.PI when the
			// platform has no shoulder on that side, or PositiveInfinity on failure. It stays 0
			// until a shoulder layer is met.
			double lastLeftAngle = 0;
			double lastRightAngle = 0;
			bool hasAlreadyProcessedLeftShoulder = false;
			bool hasAlreadyProcessedRightShoulder = false;
			FirstLeftConcordancePoint = null;
			SecondLeftConcordancePoint = null;
			LastRightConcordancePoint = null;
			SecondRightConcordancePoint = null;
			// Clears the previous run's results first, so no layer keeps stale points if an early
			// return skips it.
			for (int i = 0; i < Layers.Count; i++) {
				CPPavementLayer pavLayer = Layers[i];
				pavLayer.Points = new List<TortaTix.Point.CPPoint2D>();
				if (pavLayer.Type == PavementLayerType.Shoulder) {
					pavLayer.LeftShoulderPoints = new List<TortaTix.Point.CPPoint2D>();
					pavLayer.RightShoulderPoints = new List<TortaTix.Point.CPPoint2D>();
				}
			}

			// Ponto de quebra lievntado sobre o talude
			TortaTix.Point.CPPoint2D breakLeftPoint = null;
			// Start as the surface slopes and may be replaced by the subgrade formula. They give
			// the slope used for layer bottoms and the next layer's top.
			TortaTix.Point.CPPoint2D breakRightPoint = null;
			double fudgeLeft = 0.0;
			double fudgeRight = 0.0;
			int j;
			// j is the layer index; shoulder layers only outline themselves and set break and
			// concordance data, while every other layer adds a full closed outline.
			for (j = 0; j < Layers.Count; j++) {
				CPPavementLayer pavLayer = Layers[j];
				if (pavLayer.Type == PavementLayerType.Shoulder) {
					// lastSurfacePoints[0] is the left edge of the pavement top reached so far.
					// For a shoulder listed before any surface layer it is still null, so the
					// later comparison needs the surface layer first.
					lastLeftAngle = CalculateShoulderLeftPoints(platform, ref pavLayer, ref hasAlreadyProcessedLeftShoulder,
						ref lastLeftShoulder, leftShoulderSlope, leftSurfaceSlope, ref breakLeftPoint, lastSurfacePoints[0]);
					if (platform.LeftShoulder.UseIt) {
						// PositiveInfinity is the helper's failure signal; Math.PI, returned when
						// the shoulder is unused, never reaches this check.
						if (lastLeftAngle == double.PositiveInfinity) {
							return CodeError.ShoulderLeftSide;
						}
						// A break point higher than the current pavement edge is pulled down to
						// that edge, so the break never rises above the layer top it splits.
						if (breakLeftPoint != null && breakLeftPoint.Y > lastSurfacePoints[0].Y) {
							breakLeftPoint = lastSurfacePoints[0];
						}
						// The concordance point needs the slope and first width of the group
						// matching this side's use; otherwise none is computed.
						bool leftCutFillTest = (leftUse == ObjectUse.Cut && LeftCutSlope != null && LeftCutWidth1 != null) ||
												(leftUse == ObjectUse.Fill && LeftFillSlope != null && LeftFillWidth1 != null);
						// Computed only once per run, from the first shoulder layer that has an
						// edge; later shoulder layers keep it.
						if (leftCutFillTest && lastLeftShoulder != null && FirstLeftConcordancePoint == null) {
							// Direction from the components (-100, -100·slope), the leftward
							// counterpart of the right side's (100, ...).
							double angleToUse = leftUse == ObjectUse.Cut ? new TortaTix.General.CPAzimuth(-100 * 1.0, 100 * -LeftCutSlope.Value).Radian :
								new TortaTix.General.CPAzimuth(-100.0, 100.0 * (-LeftFillSlope.Value)).Radian;
							double widthToUse = leftUse == ObjectUse.Cut ? LeftCutWidth1.Value : LeftFillWidth1.Value;
							TortaTix.Point.CPPoint3D ptTmp = new TortaTix.Point.CPPoint3D();
							// Meets the slope line from the shoulder's outer point with a line
							// through the point Width1 further left at the same height. Example:
							// an outer point at X = -6 with Width1 = 2 places that second line
							// through X = -8.
							if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(pavLayer.LeftShoulderPoints[0]), angleToUse,
								new TortaTix.Point.CPPoint3D(pavLayer.LeftShoulderPoints[0].X - widthToUse, pavLayer.LeftShoulderPoints[0].Y), Math.PI, ref ptTmp,
								intersectPrecision, true)) {
								FirstLeftConcordancePoint = new TortaTix.Point.CPPoint2D(ptTmp.X, ptTmp.Y);
							} else {
								return CodeError.ConcordanceLeftSide;
							}
						}
					}
					//------------------- RIGHT
					lastRightAngle = CalculateShoulderRightPoints(platform, ref pavLayer, ref hasAlreadyProcessedRightShoulder,
						ref lastRightShoulder, rightShoulderSlope, rightSurfaceSlope, ref breakRightPoint, lastSurfacePoints[2]);
					// Same checks as the left side, mirrored: the outer point is
					// RightShoulderPoints[1] and the width is added to X.
					if (platform.RightShoulder.UseIt) {
						if (lastRightAngle == double.PositiveInfinity) {
							return CodeError.ShoulderRightSide;
						}
						if (breakRightPoint != null && breakRightPoint.Y > lastSurfacePoints[2].Y) {
							breakRightPoint = lastSurfacePoints[2];
						}
						bool rightCutFillTest = (rightUse == ObjectUse.Cut && RightCutSlope != null && RightCutWidth1 != null) ||
												(rightUse == ObjectUse.Fill && RightFillSlope != null && RightFillWidth1 != null);
						if (rightCutFillTest && lastRightShoulder != null && LastRightConcordancePoint == null) {
							double angleToUse = rightUse == ObjectUse.Cut ? new TortaTix.General.CPAzimuth(100 * 1.0, 100 * -RightCutSlope.Value).Radian :
								new TortaTix.General.CPAzimuth(100.0, 100.0 * (-RightFillSlope.Value)).Radian;
							double widthToUse = rightUse == ObjectUse.Cut ? RightCutWidth1.Value : RightFillWidth1.Value;
							TortaTix.Point.CPPoint3D ptTmp = new TortaTix.Point.CPPoint3D();
							if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(pavLayer.RightShoulderPoints[1]), angleToUse,
								new TortaTix.Point.CPPoint3D(pavLayer.RightShoulderPoints[1].X + widthToUse, pavLayer.RightShoulderPoints[1].Y),
								Math.PI, ref ptTmp, intersectPrecision, true)) {
								LastRightConcordancePoint = new TortaTix.Point.CPPoint2D(ptTmp.X, ptTmp.Y);
							} else {
								return CodeError.ConcordanceRightSide;
							}
						}
					}
				} else {
					// Fresh list even for the surface layer, so points from the shoulder branch of
					// an earlier run do not survive.
					pavLayer.Points = new List<TortaTix.Point.CPPoint2D>();
					// Only the first surface layer is seeded from the platform; later surface
					// layers take the general branch and stack below it.
					if (pavLayer.Type == PavementLayerType.Surface && !bSurfInit) {
						pavLayer.Points.Add(platform.SurfacePoints[0]);
						pavLayer.Points.Add(platform.SurfacePoints[1]);
						pavLayer.Points.Add(platform.SurfacePoints[2]);
						// Grade over the absolute run, so a falling edge is negative on either
						// side. Example: SurfacePoints[0] = (-3.5, -0.07) and SurfacePoints[1] =
						// (0, 0) give (-0.07 - 0) / 3.5 = -0.02.
						fudgeLeft = leftSurfaceSlope = (platform.SurfacePoints[0].Y - platform.SurfacePoints[1].Y) / Math.Abs(platform.SurfacePoints[0].X - platform.SurfacePoints[1].X);
						fudgeRight = rightSurfaceSlope = (platform.SurfacePoints[2].Y - platform.SurfacePoints[1].Y) / Math.Abs(platform.SurfacePoints[2].X - platform.SurfacePoints[1].X);
						bSurfInit = true;
						lastSurfacePoints[0] = platform.SurfacePoints[0];
						lastSurfacePoints[1] = platform.SurfacePoints[1];
						lastSurfacePoints[2] = platform.SurfacePoints[2];
						// The right angle reuses LeftCutDx with the run sign flipped, so both
						// sides share one side-slope definition.
						leftShoulderSlope = new TortaTix.General.CPAzimuth(pavLayer.LeftCutDx * -1, pavLayer.LeftCutDy * -1).Radian;
						rightShoulderSlope = new TortaTix.General.CPAzimuth(pavLayer.LeftCutDx, pavLayer.LeftCutDy * -1).Radian;
					} else if (bSurfInit) {
						// New point with the same coordinates, so this layer does not share the
						// object already stored in the previous layer's Points.
						lastSurfacePoints[1] = new TortaTix.Point.CPPoint2D(lastSurfacePoints[1].X, lastSurfacePoints[1].Y);
						// New top-left edge from the previous bottom; a null result means no
						// intersection, reported as a left pavement error.
						lastSurfacePoints[0] = CalculateLayerTopLeftPoints(pavLayer, platform, lastLeftShoulder, lastSurfacePoints[0],
							lastSurfacePoints[1], fudgeLeft, lastLeftAngle, ref breakLeftPoint, FirstLeftConcordancePoint);
						if (lastSurfacePoints[0] == null) {
							return CodeError.PavementLeftSide;
						} else if (FirstLeftConcordancePoint != null && SecondLeftConcordancePoint == null) {
							SecondLeftConcordancePoint = lastSurfacePoints[0];
						}
						lastSurfacePoints[2] = CalculateLayerTopRightPoints(pavLayer, platform, lastRightShoulder, lastSurfacePoints[2],
							lastSurfacePoints[1], fudgeRight, lastRightAngle, ref breakRightPoint, LastRightConcordancePoint);
						if (lastSurfacePoints[2] == null) {
							return CodeError.PavementRightSide;
						} else if (LastRightConcordancePoint != null && SecondRightConcordancePoint == null) {
							SecondRightConcordancePoint = lastSurfacePoints[2];
						}
						// Top points are added left to right: left edge, optional left break,
						// middle, optional right break, right edge.
						pavLayer.Points.Add(lastSurfacePoints[0]);
						if (breakLeftPoint != null) {
							pavLayer.Points.Add(breakLeftPoint);
						}
						pavLayer.Points.Add(lastSurfacePoints[1]);
						if (breakRightPoint != null) {
							pavLayer.Points.Add(breakRightPoint);
						}
						pavLayer.Points.Add(lastSurfacePoints[2]);
					} else {
						// Reached when a non-shoulder layer comes before any surface layer.
						return CodeError.NoSurfaceLayer;
					}

					bool subGradeNotParallel = false;
					// A non-parallel subgrade on a platform whose edges differ in height uses
					// FormulaData[2] as its slope, when the left slope magnitude is within
					// FormulaData[0]. Otherwise it keeps the surface slopes.
					if (pavLayer.Type == PavementLayerType.SubGrade && !IsParallelToPlatform) {
						if (platform.SurfacePoints[0].Y != platform.SurfacePoints[2].Y &&
							(Math.Abs(leftSurfaceSlope) <= FormulaData[0].GetValueOrDefault()) && (FormulaData[0].HasValue)) {
							fudgeLeft = FormulaData[2].Value;
							fudgeRight = FormulaData[2].Value;
							fudgeLeft = leftSurfaceSlope > 0 ? fudgeLeft : -fudgeLeft;
							fudgeRight = rightSurfaceSlope > 0 ? fudgeRight : -fudgeRight;
						} else {
							fudgeLeft = leftSurfaceSlope;
							fudgeRight = rightSurfaceSlope;
						}

						// Overwrites the layer's own setting, so a non-parallel subgrade keeps
						// break points only on sides that are not lower than the middle.
						pavLayer.FollowShoulder = FollowShoulder.Higher;
						subGradeNotParallel = true;
					}

					// Never drops the break, and Higher drops it only on a side whose edge is
					// below the middle point. Once dropped here, later layers also run without it.
					if (breakRightPoint != null) {
						if (pavLayer.FollowShoulder == FollowShoulder.Never ||
							(pavLayer.FollowShoulder == FollowShoulder.Higher && platform.SurfacePoints[2].Y < platform.SurfacePoints[1].Y)) {
							breakRightPoint = null;
						}
					}
					if (breakLeftPoint != null) {
						if (pavLayer.FollowShoulder == FollowShoulder.Never ||
							(pavLayer.FollowShoulder == FollowShoulder.Higher && platform.SurfacePoints[0].Y < platform.SurfacePoints[1].Y)) {
							breakLeftPoint = null;
						}
					}
					// Returns [outer left bottom, middle bottom] and, when a break point exists,
					// moves that break point down to this layer's bottom.
					List<TortaTix.Point.CPPoint2D> bottomLine = CalculateLayerBottomLeftPoints(pavLayer, fudgeLeft, platform, displacementHeight,
						lastSurfacePoints[0], subGradeNotParallel, ref breakLeftPoint);
					if (bottomLine == null) {
						return CodeError.PavementLeftSide;
					}
					List<TortaTix.Point.CPPoint2D> bottomLineRight = CalculateLayerBottomRightPoints(pavLayer, fudgeRight, platform,
						displacementHeight, lastSurfacePoints[2], subGradeNotParallel, ref breakRightPoint);
					if (bottomLineRight == null) {
						return CodeError.PavementRightSide;
					}
					// Rebuilt for each non-shoulder layer, so after the loop only the last such
					// layer's bottom remains.
					ProjectPoints = new List<TortaTix.Point.CPPoint2D>();
					// Bottom points are appended right to left after the top points, so Points
					// runs around the layer as one closed outline.
					TortaTix.Point.CPPoint2D firstPoint = new TortaTix.Point.CPPoint2D(bottomLineRight[0].X, bottomLineRight[0].Y);
					pavLayer.Points.Add(firstPoint);
					lastSurfacePoints[2] = firstPoint;
					ProjectPoints.Add(new TortaTix.Point.CPPoint2D(firstPoint, TortaTix.General.GeometricType.Point2D));
					// Repeats the keep-or-drop rule for the bottom, adding the lowered break only
					// where FollowShoulder allows it for that side.
					if (pavLayer.FollowShoulder != FollowShoulder.Never && breakRightPoint != null) {
						if (pavLayer.FollowShoulder == FollowShoulder.Always ||
							platform.SurfacePoints[2].Y >= platform.SurfacePoints[1].Y) {
							pavLayer.Points.Add(breakRightPoint);
							ProjectPoints.Add(new TortaTix.Point.CPPoint2D(breakRightPoint, TortaTix.General.GeometricType.Point2D));
						}
					}
					// The middle bottom comes only from the left helper; the right helper returns
					// just the right bottom.
					firstPoint = new TortaTix.Point.CPPoint2D(bottomLine[1].X, bottomLine[1].Y);
					pavLayer.Points.Add(firstPoint);
					lastSurfacePoints[1] = firstPoint;
					ProjectPoints.Add(new TortaTix.Point.CPPoint2D(firstPoint, TortaTix.General.GeometricType.Point2D));
					if (pavLayer.FollowShoulder != FollowShoulder.Never && breakLeftPoint != null) {
						if (pavLayer.FollowShoulder == FollowShoulder.Always ||
							platform.SurfacePoints[0].Y >= platform.SurfacePoints[1].Y) {
							pavLayer.Points.Add(breakLeftPoint);
							ProjectPoints.Add(new TortaTix.Point.CPPoint2D(breakLeftPoint, TortaTix.General.GeometricType.Point2D));
						}
					}
					// The left bottom is added, then a copy of the left top point closes the
					// outline. lastSurfacePoints[0] is replaced only after that copy is taken.
					firstPoint = new TortaTix.Point.CPPoint2D(bottomLine[0].X, bottomLine[0].Y);
					pavLayer.Points.Add(firstPoint);
					pavLayer.Points.Add(new TortaTix.Point.CPPoint2D(lastSurfacePoints[0].X, lastSurfacePoints[0].Y));
					lastSurfacePoints[0] = firstPoint;
					ProjectPoints.Add(new TortaTix.Point.CPPoint2D(firstPoint, TortaTix.General.GeometricType.Point2D));
					// The next layer's parallel bottom line is offset by this sum plus its own
					// height.
					displacementHeight += pavLayer.Height;
				}
			}
			// The padding indexes ProjectPoints[0] and the last element, so at least one
			// non-shoulder layer must have been processed. Example: a first point at X = 5.2 with
			// Distance[1] = -0.5 inserts (5.7, same Y) in front.
			if (Distance[1].HasValue) {
				ProjectPoints.Insert(0, new TortaTix.Point.CPPoint2D(ProjectPoints[0].X + Math.Abs(Distance[1].Value), ProjectPoints[0].Y));
			}
			if (Distance[0].HasValue) {
				int lastIndex = ProjectPoints.Count - 1;
				ProjectPoints.Add(new TortaTix.Point.CPPoint2D(ProjectPoints[lastIndex].X - Math.Abs(Distance[0].Value), ProjectPoints[lastIndex].Y));
			}
			// Reversal turns right-to-left build order into left-to-right, so the Distance[0]
			// point ends up first.
			List<TortaTix.Point.CPPoint2D> inverted = new List<TortaTix.Point.CPPoint2D>();
			for (int i = ProjectPoints.Count - 1; i >= 0; i--) {
				inverted.Add(ProjectPoints[i]);
			}
			ProjectPoints = inverted;
			return CodeError.Success;
		}

		/// <summary>
		/// Finds the left edge of a layer's top by intersecting two lines. One is the
		/// shoulder-bottom direction from the previous left edge, used when there is a shoulder and
		/// a break point. The other is the surface slope from the middle point. Both meet a line
		/// along the given side angle through an anchor point. Returns null when they do not meet.
		/// </summary>
		private TortaTix.Point.CPPoint2D CalculateLayerTopLeftPoints(CPPavementLayer pavLayer, CPPlatform platform, TortaTix.Point.CPPoint2D[] lastLeftShoulder,
			TortaTix.Point.CPPoint2D startBottomPoint, TortaTix.Point.CPPoint2D middleBottomPoint, double leftSurfaceSlope, double leftShoulderSlopeAzimuth,
			ref TortaTix.Point.CPPoint2D breakPoint, TortaTix.Point.CPPoint2D concordancePoint) {
			TortaTix.Point.CPPoint3D extremLeftPoint = null;
			double width = 0;
			if (platform.LeftShoulder.UseIt) {
				width = platform.LeftShoulder.Width;
			}
			// The anchor lies the shoulder width, if used, plus |Start| left of the platform edge.
			// Example: edge X = -3.5, shoulder width 2.5 and Start = 0.3 give X = -6.3.
			width += Math.Abs(pavLayer.Start);
			extremLeftPoint = new TortaTix.Point.CPPoint3D(platform.SurfacePoints[0].X - width, platform.SurfacePoints[0].Y);
			// The anchor may not lie right of the previous layer's left edge. An anchor computed
			// at -5.8 against a previous edge at -6.0 moves to -6.0.
			if (extremLeftPoint.X > startBottomPoint.X) {
				extremLeftPoint.X = startBottomPoint.X;
			}

			if (lastLeftShoulder == null && extremLeftPoint == null) {
				return new TortaTix.Point.CPPoint2D(startBottomPoint.X, startBottomPoint.Y);
			}
			// Direction from the components (-100, 100·slope), used for the surface line through
			// the middle point.
			double surfaceAngleToUse = new TortaTix.General.CPAzimuth(-100 * 1.0, 100 * leftSurfaceSlope).Radian;
			TortaTix.Point.CPPoint3D nPoint = new TortaTix.Point.CPPoint3D();
			// Anchor priority is concordance point, then the shoulder-based anchor, then the
			// shoulder's outer point.
			if (lastLeftShoulder != null && breakPoint != null) {
				TortaTix.Point.CPPoint2D diffPoint = concordancePoint != null ? concordancePoint :
					extremLeftPoint != null ? extremLeftPoint : lastLeftShoulder[0];
				double azimuthToUse = new TortaTix.General.CPAzimuth(lastLeftShoulder[1], lastLeftShoulder[0]).Radian;
				if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(startBottomPoint.X, startBottomPoint.Y), azimuthToUse, new TortaTix.Point.CPPoint3D(diffPoint),
					leftShoulderSlopeAzimuth, ref nPoint, intersectPrecision, false)) {
					return new TortaTix.Point.CPPoint2D(nPoint.X, nPoint.Y);
				}
			} else {
				// Same anchor priority, ending with the previous edge itself.
				TortaTix.Point.CPPoint2D diffPoint = concordancePoint != null ? concordancePoint :
					extremLeftPoint != null ? extremLeftPoint : lastLeftShoulder != null ? lastLeftShoulder[0] : startBottomPoint;
				if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(middleBottomPoint), surfaceAngleToUse, new TortaTix.Point.CPPoint3D(diffPoint),
					leftShoulderSlopeAzimuth, ref nPoint, intersectPrecision, true)) {
					return new TortaTix.Point.CPPoint2D(nPoint.X, nPoint.Y);
				}
			}
			return null;
		}

		/// <summary>
		/// Right-side mirror of CalculateLayerTopLeftPoints. It adds the shoulder width and |End|
		/// to the right edge, and the shoulder edge runs from index 0 to 1.
		/// </summary>
		private TortaTix.Point.CPPoint2D CalculateLayerTopRightPoints(CPPavementLayer pavLayer, CPPlatform platform, TortaTix.Point.CPPoint2D[] lastRightShoulder,
			TortaTix.Point.CPPoint2D endBottomPoint, TortaTix.Point.CPPoint2D middleBottomPoint, double rightSurfaceSlope, double rightShoulderSlopeAzimuth,
			ref TortaTix.Point.CPPoint2D breakPoint, TortaTix.Point.CPPoint2D concordancePoint) {
			TortaTix.Point.CPPoint3D extremLeftPoint = null;
			double width = 0;
			if (platform.RightShoulder.UseIt) {
				width = platform.RightShoulder.Width;
			}
			width += Math.Abs(pavLayer.End);
			extremLeftPoint = new TortaTix.Point.CPPoint3D(platform.SurfacePoints[2].X + width, platform.SurfacePoints[2].Y);
			// The anchor may not lie left of the previous layer's right edge.
			if (extremLeftPoint.X < endBottomPoint.X) {
				extremLeftPoint.X = endBottomPoint.X;
			}

			if (lastRightShoulder == null && extremLeftPoint == null) {
				return new TortaTix.Point.CPPoint2D(endBottomPoint.X, endBottomPoint.Y);
			}
			double surfaceAngleToUse = new TortaTix.General.CPAzimuth(100 * 1.0, 100 * rightSurfaceSlope).Radian;
			TortaTix.Point.CPPoint3D nPoint = new TortaTix.Point.CPPoint3D();
			// With a shoulder and a break, the line is cast from the previous right edge along the
			// last right shoulder edge.
			if (lastRightShoulder != null && breakPoint != null) {
				TortaTix.Point.CPPoint2D diffPoint = concordancePoint != null ? concordancePoint :
					extremLeftPoint != null ? extremLeftPoint : lastRightShoulder[1];
				double azimuthToUse = new TortaTix.General.CPAzimuth(lastRightShoulder[0], lastRightShoulder[1]).Radian;
				if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(endBottomPoint.X, endBottomPoint.Y), azimuthToUse, new TortaTix.Point.CPPoint3D(diffPoint),
					rightShoulderSlopeAzimuth, ref nPoint, intersectPrecision, false)) {
					return new TortaTix.Point.CPPoint2D(nPoint.X, nPoint.Y);
				}
			} else {
				TortaTix.Point.CPPoint2D diffPoint = concordancePoint != null ? concordancePoint :
					extremLeftPoint != null ? extremLeftPoint : lastRightShoulder != null ? lastRightShoulder[1] : endBottomPoint;
				if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(middleBottomPoint), surfaceAngleToUse, new TortaTix.Point.CPPoint3D(diffPoint),
					rightShoulderSlopeAzimuth, ref nPoint, intersectPrecision, true)) {
					return new TortaTix.Point.CPPoint2D(nPoint.X, nPoint.Y);
				}
			}
			return null;
		}

		/// <summary>
		/// Computes a layer's left bottom. With no break point it returns [outer bottom, middle
		/// bottom]. With a break point it moves the break down to this layer's bottom and returns
		/// the same pair.
		/// </summary>
		private List<TortaTix.Point.CPPoint2D> CalculateLayerBottomLeftPoints(CPPavementLayer pavLayer, double surfaceSlope, CPPlatform platform, double totalHeight,
			TortaTix.Point.CPPoint2D extremLeftPoint, bool bSubGradeNotParallel, ref TortaTix.Point.CPPoint2D breakPoint) {
			List<TortaTix.Point.CPPoint2D> newPavLayerPoints = new List<TortaTix.Point.CPPoint2D>();
			TortaTix.Point.CPPoint3D nPoint = new TortaTix.Point.CPPoint3D(); //Ponto Ult. Pav.
			TortaTix.Point.CPPoint3D bPoint = new TortaTix.Point.CPPoint3D(); // Ponto plataf.
			// alpha is the layer's left side angle. omejo is the surface direction for the current
			// slope, and Math.PI is added to or subtracted from it to flip it.
			double alpha = new TortaTix.General.CPAzimuth(pavLayer.LeftCutDx * -1, pavLayer.LeftCutDy * -1).Radian;
			double omejo = new TortaTix.General.CPAzimuth(-100 * 1.0, 100 * surfaceSlope).Radian;
			// No break: the bottom is one straight line from the outer side down to the vertical
			// through the platform middle.
			if (breakPoint == null) {
				TortaTix.BasicObjects.CPLine surfaceLine = new TortaTix.BasicObjects.CPLine(platform.SurfacePoints[1].X, platform.SurfacePoints[1].Y,
					platform.SurfacePoints[0].X, platform.SurfacePoints[0].Y);
				TortaTix.BasicObjects.CPLine fundi1 = null;
				// Non-parallel subgrade: the bottom line is anchored below the higher platform
				// edge, at a depth of totalHeight plus this layer's height. It then runs along the
				// slope to the middle vertical.
				if (bSubGradeNotParallel) {
					TortaTix.Point.CPPoint3D tmpPoint = null;
					// Left edge higher: the line runs from below it towards the middle in the
					// flipped direction. Otherwise it is anchored below the right edge.
					if (platform.SurfacePoints[0].Y > platform.SurfacePoints[1].Y) {
						tmpPoint = new TortaTix.Point.CPPoint3D(platform.SurfacePoints[0].X, platform.SurfacePoints[0].Y - totalHeight - pavLayer.Height);
						if (!TortaTix.General.CPGeomUtil.Intersec2D(tmpPoint, omejo - Math.PI, new TortaTix.Point.CPPoint3D(platform.SurfacePoints[1]), Math.PI,
							ref bPoint, intersectPrecision, true)) {
							return null;
						}
					} else {
						tmpPoint = new TortaTix.Point.CPPoint3D(platform.SurfacePoints[2].X, platform.SurfacePoints[2].Y - totalHeight - pavLayer.Height);
						if (!TortaTix.General.CPGeomUtil.Intersec2D(tmpPoint, omejo, new TortaTix.Point.CPPoint3D(platform.SurfacePoints[1]), Math.PI,
							ref bPoint, intersectPrecision, true)) {
							return null;
						}
					}
					// fundi1 starts at the middle bottom, and the side line from the top-left edge
					// meets it there to give the outer bottom.
					fundi1 = new TortaTix.BasicObjects.CPLine(bPoint, tmpPoint);
					if (!TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(extremLeftPoint), alpha, fundi1.StartPoint,
						omejo, ref nPoint, intersectPrecision, true)) {
						return null;
					}
				} else {
					// Linea ultima camada
					fundi1 = surfaceLine.Parallel(System.Convert.ToDouble(-totalHeight) - pavLayer.Height);
					// Parallel case: the surface line from middle to left edge is offset by
					// -(totalHeight + Height). The side line meets it to give the outer bottom,
					// and the middle vertical gives bPoint.
					if (!TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(extremLeftPoint), alpha, fundi1.StartPoint,
						omejo, ref nPoint, intersectPrecision, true) ||
						!TortaTix.General.CPGeomUtil.Intersec2D(fundi1.EndPoint, omejo - Math.PI, new TortaTix.Point.CPPoint3D(platform.SurfacePoints[1]),
						Math.PI, ref bPoint, intersectPrecision, true)) {
						return null;
					}
				}
				newPavLayerPoints.Add(new TortaTix.Point.CPPoint2D(nPoint.X, nPoint.Y));
				newPavLayerPoints.Add(new TortaTix.Point.CPPoint2D(bPoint.X, bPoint.Y));

			} else {
				// Talude diferente, ponto de quebra já calculado com o anterior
				TortaTix.BasicObjects.CPLine fundi1 = new TortaTix.BasicObjects.CPLine(pavLayer.Points[1].X, pavLayer.Points[1].Y, pavLayer.Points[0].X, pavLayer.Points[0].Y); // Linha do pavimento anterior
				// Offset of the upper segment by the layer height; its intersection with the side
				// line gives the new outer bottom.
				TortaTix.BasicObjects.CPLine fundi2 = fundi1.Parallel(System.Convert.ToDouble(-pavLayer.Height)); // Linha através do pavimento feita uma paralela da anterior
				double alpha1 = Double.PositiveInfinity;
				alpha1 = new TortaTix.General.CPAzimuth(pavLayer.Points[1].X, pavLayer.Points[1].Y, pavLayer.Points[0].X, pavLayer.Points[0].Y).Radian;
				TortaTix.Point.CPPoint3D extra = new TortaTix.Point.CPPoint3D();

				// Three steps: outer bottom from the side line, new break from the vertical
				// through the old break, and middle bottom from the vertical through Points[2].
				// Any failure returns null.
				if (!TortaTix.General.CPGeomUtil.Intersec2D(fundi1.EndPoint, alpha, fundi2.StartPoint, alpha1, ref nPoint, intersectPrecision, true) ||
					!TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(nPoint), alpha1 - Math.PI, new TortaTix.Point.CPPoint3D(breakPoint),
					Math.PI, ref extra, intersectPrecision, true) ||
					!TortaTix.General.CPGeomUtil.Intersec2D(extra, omejo - Math.PI, new TortaTix.Point.CPPoint3D(pavLayer.Points[2]),
					Math.PI, ref bPoint, intersectPrecision, true)) {
					return null;
				}

				newPavLayerPoints.Add(new TortaTix.Point.CPPoint2D(nPoint.X, nPoint.Y));
				// Written back through ref so the caller's outline and the next layer use the
				// lowered break.
				breakPoint = new TortaTix.Point.CPPoint2D(extra.X, extra.Y);
				newPavLayerPoints.Add(new TortaTix.Point.CPPoint2D(bPoint.X, bPoint.Y));
			}
			return newPavLayerPoints;
		}

		/// <summary>
		/// Right-side counterpart of the bottom calculation. It returns a single point, the right
		/// bottom, and may lower the right break point; the middle bottom comes from the left
		/// helper.
		/// </summary>
		private List<TortaTix.Point.CPPoint2D> CalculateLayerBottomRightPoints(CPPavementLayer pavLayer, double surfaceSlope, CPPlatform platform, double totalHeight,
			TortaTix.Point.CPPoint2D extremeRightPoint, bool bSubGradeNotParallel, ref TortaTix.Point.CPPoint2D breakPoint) {
			List<TortaTix.Point.CPPoint2D> newPavLayerPoints = new List<TortaTix.Point.CPPoint2D>();
			// Mirror of the left alpha, built from the same LeftCutDx with a positive run.
			double alpha = new TortaTix.General.CPAzimuth(pavLayer.LeftCutDx, pavLayer.LeftCutDy * -1).Radian;
			double omejo = new TortaTix.General.CPAzimuth(100 * 1.0, 100 * surfaceSlope).Radian;
			// The last two points, right break then right edge, define the upper segment when a
			// break exists.
			int lastIndex = pavLayer.Points.Count - 1;
			TortaTix.Point.CPPoint3D nPoint = new TortaTix.Point.CPPoint3D();
			if (breakPoint == null) {
				TortaTix.BasicObjects.CPLine surfaceLine = new TortaTix.BasicObjects.CPLine(platform.SurfacePoints[1].X, platform.SurfacePoints[1].Y,
					platform.SurfacePoints[2].X, platform.SurfacePoints[2].Y);
				TortaTix.BasicObjects.CPLine fundi1 = null;
				// Anchors the bottom below the higher platform edge, choosing it by the same
				// comparison as the left side.
				if (bSubGradeNotParallel) {
					TortaTix.Point.CPPoint3D tmpPoint = null;
					if (platform.SurfacePoints[0].Y > platform.SurfacePoints[1].Y) {
						tmpPoint = new TortaTix.Point.CPPoint3D(platform.SurfacePoints[0].X, platform.SurfacePoints[0].Y - totalHeight - pavLayer.Height);
					} else {
						tmpPoint = new TortaTix.Point.CPPoint3D(platform.SurfacePoints[2].X, platform.SurfacePoints[2].Y - totalHeight - pavLayer.Height);
					}
					// Intersects the side line from the right top edge directly with the sloped
					// line through the anchor, without a separate middle point.
					if (!TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(extremeRightPoint), alpha, tmpPoint, omejo,
						ref nPoint, intersectPrecision, true)) {
						return null;
					}
				} else {
					// Linea ultima camada
					fundi1 = surfaceLine.Parallel(System.Convert.ToDouble(totalHeight) + pavLayer.Height);
					// Parallel case: the side line meets the surface line from middle to right
					// edge, offset by totalHeight plus this layer's height.
					if (!TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(extremeRightPoint), alpha, fundi1.StartPoint, omejo, ref nPoint, intersectPrecision, true)) {
						return null;
					}
				}
				newPavLayerPoints.Add(new TortaTix.Point.CPPoint2D(nPoint.X, nPoint.Y));
			} else {
				TortaTix.BasicObjects.CPLine fundi1 = new TortaTix.BasicObjects.CPLine(pavLayer.Points[lastIndex - 1].X, pavLayer.Points[lastIndex - 1].Y,
					pavLayer.Points[lastIndex].X, pavLayer.Points[lastIndex].Y); // Linha do pavimento anterior
				TortaTix.BasicObjects.CPLine fundi2 = fundi1.Parallel(System.Convert.ToDouble(pavLayer.Height)); // Linha através do pavimento feita uma paralela da anterior
				double alpha1 = Double.PositiveInfinity;
				alpha1 = new TortaTix.General.CPAzimuth(pavLayer.Points[lastIndex - 1].X, pavLayer.Points[lastIndex - 1].Y,
					pavLayer.Points[lastIndex].X, pavLayer.Points[lastIndex].Y).Radian;
				TortaTix.Point.CPPoint3D extra = new TortaTix.Point.CPPoint3D();

				// Outer bottom from the offset segment, then the new break from the vertical
				// through the old one; there is no middle step on this side.
				if (!TortaTix.General.CPGeomUtil.Intersec2D(fundi1.EndPoint, alpha, fundi2.StartPoint, alpha1, ref nPoint, intersectPrecision, true) ||
					!TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(nPoint), alpha1 - Math.PI, new TortaTix.Point.CPPoint3D(breakPoint),
					Math.PI, ref extra, intersectPrecision, true)) {
					return null;
				}

				// Returned through ref so the caller adds this lower break to the outline.
				newPavLayerPoints.Add(new TortaTix.Point.CPPoint2D(nPoint.X, nPoint.Y));
				breakPoint = new TortaTix.Point.CPPoint2D(extra.X, extra.Y);
			}
			return newPavLayerPoints;
		}

		/// <summary>
		/// Outlines one left shoulder layer in shoulderLayer.LeftShoulderPoints as five points: top
		/// outer, top inner, bottom inner, bottom outer and a copy of the first. It stores the
		/// bottom edge in lastLeftShoulder. Returns the side angle, PositiveInfinity on failure, or
		/// Math.PI when the platform has no left shoulder.
		/// </summary>
		private double CalculateShoulderLeftPoints(CPPlatform platform, ref CPPavementLayer shoulderLayer, ref bool hasAlreadyProcessedLeftShoulder,
			ref TortaTix.Point.CPPoint2D[] lastLeftShoulder, double surfaceAzimuth, double surfaceSlope, ref TortaTix.Point.CPPoint2D breakPoint,
			TortaTix.Point.CPPoint2D firstBottomPoint) {
			TortaTix.Point.CPPoint2D[] leftShoulderPoints = new TortaTix.Point.CPPoint2D[2];
			// Cleared up front, so a break point from an earlier layer never survives this call.
			breakPoint = null;
			if (platform.LeftShoulder.UseIt) {
				// alpha runs inward along the platform's shoulder edge and alphai is its reverse.
				// omegal is the layer's left side angle.
				double alpha = new TortaTix.General.CPAzimuth(platform.LeftShoulderPoints[1], platform.LeftShoulderPoints[0]).Radian;
				double alphai = new TortaTix.General.CPAzimuth(platform.LeftShoulderPoints[0], platform.LeftShoulderPoints[1]).Radian;
				double omegal = new TortaTix.General.CPAzimuth(shoulderLayer.LeftCutDx * -1, shoulderLayer.LeftCutDy * -1).Radian;
				shoulderLayer.LeftShoulderPoints = new List<TortaTix.Point.CPPoint2D>();
				// The first shoulder layer starts from the platform's shoulder points; later ones
				// start from the bottom edge of the previous shoulder.
				if (!hasAlreadyProcessedLeftShoulder) {
					lastLeftShoulder = new TortaTix.Point.CPPoint2D[2];
					leftShoulderPoints[0] = new TortaTix.Point.CPPoint2D(platform.LeftShoulderPoints[0], TortaTix.General.GeometricType.Point2D);
					leftShoulderPoints[1] = new TortaTix.Point.CPPoint2D(platform.LeftShoulderPoints[1], TortaTix.General.GeometricType.Point2D);
					// A nonzero Step lowers the inner point. The edge is then rebuilt from the
					// intersections with the surface direction and the side line, so it keeps the
					// shoulder direction.
					if (shoulderLayer.Step != 0) {
						leftShoulderPoints[1].Y -= shoulderLayer.Step;
						TortaTix.Point.CPPoint3D a = new TortaTix.Point.CPPoint3D();
						TortaTix.Point.CPPoint3D b = new TortaTix.Point.CPPoint3D();
						if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(leftShoulderPoints[1]), alpha, new TortaTix.Point.CPPoint3D(platform.LeftShoulderPoints[1]),
							surfaceAzimuth, ref a, intersectPrecision, true) &&
							TortaTix.General.CPGeomUtil.Intersec2D(a, alpha, new TortaTix.Point.CPPoint3D(platform.LeftShoulderPoints[0]),
							omegal, ref b, intersectPrecision, true)) {
							leftShoulderPoints[0] = new TortaTix.Point.CPPoint2D(b.X, b.Y);
							leftShoulderPoints[1] = new TortaTix.Point.CPPoint2D(a.X, a.Y);
						} else {
							// Erro
							return Double.PositiveInfinity;
						}
					}
					// Set only after a successful first pass, so a Step failure leaves the next
					// shoulder layer to retry from the platform points.
					hasAlreadyProcessedLeftShoulder = true;
				} else {
					leftShoulderPoints[0] = lastLeftShoulder[0];
					leftShoulderPoints[1] = lastLeftShoulder[1];
				}

				shoulderLayer.LeftShoulderPoints.Add(leftShoulderPoints[0]);
				shoulderLayer.LeftShoulderPoints.Add(leftShoulderPoints[1]);
				// Grade of the shoulder top over its absolute run, zero for a vertical edge.
				// Example: outer (-6, -0.24) and inner (-3.5, -0.04) give -0.2 / 2.5 = -0.08.
				double vertDiff = leftShoulderPoints[0].Y - leftShoulderPoints[1].Y;
				double horzDiff = Math.Abs(leftShoulderPoints[0].X - leftShoulderPoints[1].X);
				double origDeg = horzDiff != 0 ? vertDiff / horzDiff : 0;
				TortaTix.BasicObjects.CPLine fundi1 = new TortaTix.BasicObjects.CPLine(leftShoulderPoints[0].X, leftShoulderPoints[0].Y,
					leftShoulderPoints[1].X, leftShoulderPoints[1].Y);
				// The top edge offset by the layer height; its ends give the bottom edge
				// candidates.
				TortaTix.BasicObjects.CPLine fundi2 = fundi1.Parallel(System.Convert.ToDouble(shoulderLayer.Height));
				TortaTix.Point.CPPoint3D aPoint = new TortaTix.Point.CPPoint3D();
				TortaTix.Point.CPPoint3D nPoint = new TortaTix.Point.CPPoint3D();
				// aPoint é o ponto de cima
				if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(leftShoulderPoints[1]), surfaceAzimuth, fundi2.StartPoint, alphai, ref nPoint, intersectPrecision, true)) {
					// If that candidate lies below the pavement's current left edge, the edge
					// point becomes the inner bottom, so the shoulder bottom never drops past it.
					if (SysaNix.CPMath.Fix(nPoint.Y, 4) < SysaNix.CPMath.Fix(firstBottomPoint.Y, 4)) {
						if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(firstBottomPoint), alpha, new TortaTix.Point.CPPoint3D(leftShoulderPoints[0]),
							omegal, ref nPoint, intersectPrecision, true)) {
							shoulderLayer.LeftShoulderPoints.Add(new TortaTix.Point.CPPoint2D(firstBottomPoint.X, firstBottomPoint.Y));
							shoulderLayer.LeftShoulderPoints.Add(new TortaTix.Point.CPPoint2D(nPoint.X, nPoint.Y));
							// The copy of the first point closes the outline; the bottom edge,
							// points 2 and 3, is kept as the next shoulder's top.
							shoulderLayer.LeftShoulderPoints.Add(new TortaTix.Point.CPPoint2D(shoulderLayer.LeftShoulderPoints[0].X, shoulderLayer.LeftShoulderPoints[0].Y));

							lastLeftShoulder[1] = shoulderLayer.LeftShoulderPoints[2];
							lastLeftShoulder[0] = shoulderLayer.LeftShoulderPoints[3];
						} else {
							return Double.PositiveInfinity;
						}
					} else {
						// Otherwise the outer bottom is where the side line from the outer top
						// meets the offset edge.
						if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(leftShoulderPoints[0]), omegal, fundi2.EndPoint, alpha, ref aPoint, intersectPrecision, true)) {
							shoulderLayer.LeftShoulderPoints.Add(new TortaTix.Point.CPPoint2D(nPoint.X, nPoint.Y));
							shoulderLayer.LeftShoulderPoints.Add(new TortaTix.Point.CPPoint2D(aPoint.X, aPoint.Y));
							shoulderLayer.LeftShoulderPoints.Add(new TortaTix.Point.CPPoint2D(shoulderLayer.LeftShoulderPoints[0].X, shoulderLayer.LeftShoulderPoints[0].Y));

							lastLeftShoulder[1] = shoulderLayer.LeftShoulderPoints[2];
							lastLeftShoulder[0] = shoulderLayer.LeftShoulderPoints[3];
						} else {
							return Double.PositiveInfinity;
						}
					}
					// A break point appears when the shoulder grade and surface slope differ at
					// three digits. Example: -0.08 against -0.02 puts a break at the inner bottom
					// point.
					if (SysaNix.CPMath.Fix(origDeg, 3) != SysaNix.CPMath.Fix(surfaceSlope, 3)) {
						breakPoint = new TortaTix.Point.CPPoint2D(lastLeftShoulder[1], TortaTix.General.GeometricType.Point2D);
					}
					// Returning the side angle tells the caller the shoulder succeeded; it is
					// later used as the side direction for the layer tops.
					return omegal;
				}
				// The inner bottom intersection failed.
				return Double.PositiveInfinity;
			} else {
				// No left shoulder: nothing is outlined, and LeftShoulderPoints keeps the empty
				// list set by CalculatePoints.
				return Math.PI;
			}
		}

		/// <summary>
		/// Right-side mirror of CalculateShoulderLeftPoints. Index 0 is the inner point and 1 the
		/// outer one, and the outline is top inner, top outer, bottom outer, bottom inner, then a
		/// copy of the first.
		/// </summary>
		private double CalculateShoulderRightPoints(CPPlatform platform, ref CPPavementLayer shoulderLayer, ref bool hasAlreadyProcessedRightShoulder,
			ref TortaTix.Point.CPPoint2D[] lastRightShoulder, double surfaceAzimuth, double surfaceSlope, ref TortaTix.Point.CPPoint2D breakPoint,
			TortaTix.Point.CPPoint2D lastBottomPoint) {
			TortaTix.Point.CPPoint2D[] rightShoulderPoints = new TortaTix.Point.CPPoint2D[2];
			breakPoint = null;
			if (platform.RightShoulder.UseIt) {
				double alpha = new TortaTix.General.CPAzimuth(platform.RightShoulderPoints[0], platform.RightShoulderPoints[1]).Radian;
				double alphai = new TortaTix.General.CPAzimuth(platform.RightShoulderPoints[1], platform.RightShoulderPoints[0]).Radian;
				// Mirror of the left angle, from the same LeftCutDx with a positive run.
				double omegal = new TortaTix.General.CPAzimuth(shoulderLayer.LeftCutDx, shoulderLayer.LeftCutDy * -1).Radian;
				shoulderLayer.RightShoulderPoints = new List<TortaTix.Point.CPPoint2D>();
				if (!hasAlreadyProcessedRightShoulder) {
					lastRightShoulder = new TortaTix.Point.CPPoint2D[2];
					rightShoulderPoints[0] = new TortaTix.Point.CPPoint2D(platform.RightShoulderPoints[0], TortaTix.General.GeometricType.Point2D);
					rightShoulderPoints[1] = new TortaTix.Point.CPPoint2D(platform.RightShoulderPoints[1], TortaTix.General.GeometricType.Point2D);
					// Here the inner point is index 0, so Step lowers RightShoulderPoints[0].
					if (shoulderLayer.Step != 0) {
						rightShoulderPoints[0].Y -= shoulderLayer.Step;
						TortaTix.Point.CPPoint3D a = new TortaTix.Point.CPPoint3D();
						TortaTix.Point.CPPoint3D b = new TortaTix.Point.CPPoint3D();
						if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(rightShoulderPoints[0]), alpha, new TortaTix.Point.CPPoint3D(platform.RightShoulderPoints[0]),
							surfaceAzimuth, ref a, intersectPrecision, true) &&
							TortaTix.General.CPGeomUtil.Intersec2D(a, alpha, new TortaTix.Point.CPPoint3D(platform.RightShoulderPoints[1]),
							omegal, ref b, intersectPrecision, true)) {
							rightShoulderPoints[0] = new TortaTix.Point.CPPoint2D(a.X, a.Y);
							rightShoulderPoints[1] = new TortaTix.Point.CPPoint2D(b.X, b.Y);
						} else {
							// Erro
							return Double.PositiveInfinity;
						}
					}
					hasAlreadyProcessedRightShoulder = true;
				} else {
					rightShoulderPoints[0] = lastRightShoulder[0];
					rightShoulderPoints[1] = lastRightShoulder[1];
				}

				shoulderLayer.RightShoulderPoints.Add(rightShoulderPoints[0]);
				shoulderLayer.RightShoulderPoints.Add(rightShoulderPoints[1]);
				double vertDiff = rightShoulderPoints[1].Y - rightShoulderPoints[0].Y;
				double horzDiff = Math.Abs(rightShoulderPoints[0].X - rightShoulderPoints[1].X);
				double origDeg = horzDiff != 0 ? vertDiff / horzDiff : 0;
				TortaTix.BasicObjects.CPLine fundi1 = new TortaTix.BasicObjects.CPLine(rightShoulderPoints[0].X, rightShoulderPoints[0].Y,
					rightShoulderPoints[1].X, rightShoulderPoints[1].Y);
				TortaTix.BasicObjects.CPLine fundi2 = fundi1.Parallel(System.Convert.ToDouble(shoulderLayer.Height));
				TortaTix.Point.CPPoint3D aPoint = new TortaTix.Point.CPPoint3D();
				TortaTix.Point.CPPoint3D bPoint = new TortaTix.Point.CPPoint3D();
				// aPoint é o ponto de cima (?)
				if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(rightShoulderPoints[0]), surfaceAzimuth, fundi2.EndPoint, alphai,
					ref aPoint, intersectPrecision, true)) {
					// Compared at three digits, where the left side uses four.
					if (SysaNix.CPMath.Fix(aPoint.Y, 3) < SysaNix.CPMath.Fix(lastBottomPoint.Y, 3)) {
						if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(lastBottomPoint), alpha, new TortaTix.Point.CPPoint3D(rightShoulderPoints[1]),
							omegal, ref bPoint, intersectPrecision, true)) {
							shoulderLayer.RightShoulderPoints.Add(new TortaTix.Point.CPPoint2D(bPoint.X, bPoint.Y));
							shoulderLayer.RightShoulderPoints.Add(new TortaTix.Point.CPPoint2D(lastBottomPoint.X, lastBottomPoint.Y));
							shoulderLayer.RightShoulderPoints.Add(new TortaTix.Point.CPPoint2D(shoulderLayer.RightShoulderPoints[0].X, shoulderLayer.RightShoulderPoints[0].Y));

							lastRightShoulder[1] = shoulderLayer.RightShoulderPoints[2];
							lastRightShoulder[0] = shoulderLayer.RightShoulderPoints[3];
						} else {
							return Double.PositiveInfinity;
						}
					} else {
						if (TortaTix.General.CPGeomUtil.Intersec2D(new TortaTix.Point.CPPoint3D(rightShoulderPoints[1]), omegal, fundi2.StartPoint,
							alpha, ref bPoint, intersectPrecision, true)) {
							shoulderLayer.RightShoulderPoints.Add(new TortaTix.Point.CPPoint2D(bPoint.X, bPoint.Y));
							shoulderLayer.RightShoulderPoints.Add(new TortaTix.Point.CPPoint2D(aPoint.X, aPoint.Y));
							shoulderLayer.RightShoulderPoints.Add(new TortaTix.Point.CPPoint2D(shoulderLayer.RightShoulderPoints[0].X, shoulderLayer.RightShoulderPoints[0].Y));

							lastRightShoulder[1] = shoulderLayer.RightShoulderPoints[2];
							lastRightShoulder[0] = shoulderLayer.RightShoulderPoints[3];
						} else {
							return Double.PositiveInfinity;
						}
					}
					// The break point is the bottom inner point, stored in lastRightShoulder[0].
					if (SysaNix.CPMath.Fix(origDeg, 3) != SysaNix.CPMath.Fix(surfaceSlope, 3)) {
						breakPoint = new TortaTix.Point.CPPoint2D(lastRightShoulder[0], TortaTix.General.GeometricType.Point2D);
					}
					return omegal;
				}
				return Double.PositiveInfinity;
			} else {
				return Math.PI;
			}
		}

		/// <summary>
		/// Rebuilds Layers ordered Surface, Shoulder, Base, SubBase, SubGrade, keeping the original
		/// order within each type. Layers of any other type, such as Generic, are dropped.
		/// </summary>
		public void OrganizeLayer() {
			List<CPPavementLayer> newList = new List<CPPavementLayer>();
			GetLayers(PavementLayerType.Surface, ref newList);
			GetLayers(PavementLayerType.Shoulder, ref newList);
			GetLayers(PavementLayerType.Base, ref newList);
			GetLayers(PavementLayerType.SubBase, ref newList);
			GetLayers(PavementLayerType.SubGrade, ref newList);
			Layers.Clear();
			foreach (CPPavementLayer tmp in newList) {
				Layers.Add(tmp);
			}
		}

		/// <summary>
		/// Appends the matching layers to the given list without clearing it, so repeated calls
		/// build one list in call order.
		/// </summary>
		public void GetLayers(PavementLayerType type, ref List<CPPavementLayer> layers) {
			foreach (CPPavementLayer actual in Layers) {
				if (actual.Type == type) {
					layers.Add(actual);
				}
			}
		}

		#region DAT/TXT

		/// <summary>
		/// Positive infinity marks a null value in the stream, so a stored real infinity also comes
		/// back as null.
		/// </summary>
		private static double? ReadNullableDouble(BinaryReader binStream) {
			double value = binStream.ReadDouble();
			return value == double.PositiveInfinity ? null : value;
		}

		/// <summary>
		/// Must read in exactly the order SerializeOut writes. Layers and all arrays are replaced,
		/// not merged.
		/// </summary>
		public override void SerializeIn(BinaryReader binStream) {
			base.SerializeIn(binStream);
			byte vers = 1;
			// A version byte follows only when the base header's Version is at least 100; older
			// data is treated as layout 1.
			if (Version >= 100) {
				vers = binStream.ReadByte();
			}
			if (vers >= 1) {
				Layers = new List<CPPavementLayer>();
				int qLayers = binStream.ReadInt32();
				for (int i = 0; i < qLayers; i++) {
					// Each layer starts as Generic, and its stored data is read over it by its own
					// SerializeIn.
					CPPavementLayer newLayer = new CPPavementLayer(PavementLayerType.Generic);
					newLayer.SerializeIn(binStream);
					Layers.Add(newLayer);
				}
				IsEPointMobile = binStream.ReadBoolean();
				IsParallelToPlatform = binStream.ReadBoolean();
				FormulaData = new double?[3];
				Distance = new double?[2];
				VegetalLayer = new double?[2];
				FormulaData[0] = ReadNullableDouble(binStream);
				FormulaData[1] = ReadNullableDouble(binStream);
				FormulaData[2] = ReadNullableDouble(binStream);
				Distance[0] = ReadNullableDouble(binStream);
				Distance[1] = ReadNullableDouble(binStream);
				VegetalLayer[0] = ReadNullableDouble(binStream);
				VegetalLayer[1] = ReadNullableDouble(binStream);
				LeftCutSlope = ReadNullableDouble(binStream);
				LeftCutWidth1 = ReadNullableDouble(binStream);
				LeftCutWidth2 = ReadNullableDouble(binStream);
				LeftCutHeight = ReadNullableDouble(binStream);
				LeftFillSlope = ReadNullableDouble(binStream);
				LeftFillWidth1 = ReadNullableDouble(binStream);
				LeftFillWidth2 = ReadNullableDouble(binStream);
				LeftFillHeight = ReadNullableDouble(binStream);
				RightCutSlope = ReadNullableDouble(binStream);
				RightCutWidth1 = ReadNullableDouble(binStream);
				RightCutWidth2 = ReadNullableDouble(binStream);
				RightCutHeight = ReadNullableDouble(binStream);
				RightFillSlope = ReadNullableDouble(binStream);
				RightFillWidth1 = ReadNullableDouble(binStream);
				RightFillWidth2 = ReadNullableDouble(binStream);
				RightFillHeight = ReadNullableDouble(binStream);
				// StartEndFromShoulder exists only from layout 3; older layouts default to true,
				// as the constructor does.
				if (vers >= 3) {
					StartEndFromShoulder = binStream.ReadBoolean();
				} else {
					StartEndFromShoulder = true;
				}
			}
		}

		/// <summary>
		/// Writes layout 3. Every nullable value goes out as a double, with null as positive
		/// infinity, so ReadNullableDouble can restore it.
		/// </summary>
		public override void SerializeOut(BinaryWriter binStream) {
			// SerializeIn reads the version byte only when Version is at least 100, so it is set
			// before the base call writes the header.
			Version = 100;
			base.SerializeOut(binStream);
			binStream.Write((byte)3);
			binStream.Write(Layers.Count);
			for (int i = 0; i < Layers.Count; i++) {
				Layers[i].SerializeOut(binStream);
			}
			binStream.Write(IsEPointMobile);
			binStream.Write(IsParallelToPlatform);
			binStream.Write(FormulaData[0] == null ? double.PositiveInfinity : FormulaData[0].Value);
			binStream.Write(FormulaData[1] == null ? double.PositiveInfinity : FormulaData[1].Value);
			binStream.Write(FormulaData[2] == null ? double.PositiveInfinity : FormulaData[2].Value);
			binStream.Write(Distance[0] == null ? double.PositiveInfinity : Distance[0].Value);
			binStream.Write(Distance[1] == null ? double.PositiveInfinity : Distance[1].Value);
			binStream.Write(VegetalLayer[0] == null ? double.PositiveInfinity : VegetalLayer[0].Value);
			binStream.Write(VegetalLayer[1] == null ? double.PositiveInfinity : VegetalLayer[1].Value);
			binStream.Write(LeftCutSlope == null ? double.PositiveInfinity : LeftCutSlope.Value);
			binStream.Write(LeftCutWidth1 == null ? double.PositiveInfinity : LeftCutWidth1.Value);
			binStream.Write(LeftCutWidth2 == null ? double.PositiveInfinity : LeftCutWidth2.Value);
			binStream.Write(LeftCutHeight == null ? double.PositiveInfinity : LeftCutHeight.Value);
			binStream.Write(LeftFillSlope == null ? double.PositiveInfinity : LeftFillSlope.Value);
			binStream.Write(LeftFillWidth1 == null ? double.PositiveInfinity : LeftFillWidth1.Value);
			binStream.Write(LeftFillWidth2 == null ? double.PositiveInfinity : LeftFillWidth2.Value);
			binStream.Write(LeftFillHeight == null ? double.PositiveInfinity : LeftFillHeight.Value);
			binStream.Write(RightCutSlope == null ? double.PositiveInfinity : RightCutSlope.Value);
			binStream.Write(RightCutWidth1 == null ? double.PositiveInfinity : RightCutWidth1.Value);
			binStream.Write(RightCutWidth2 == null ? double.PositiveInfinity : RightCutWidth2.Value);
			binStream.Write(RightCutHeight == null ? double.PositiveInfinity : RightCutHeight.Value);
			binStream.Write(RightFillSlope == null ? double.PositiveInfinity : RightFillSlope.Value);
			binStream.Write(RightFillWidth1 == null ? double.PositiveInfinity : RightFillWidth1.Value);
			binStream.Write(RightFillWidth2 == null ? double.PositiveInfinity : RightFillWidth2.Value);
			binStream.Write(RightFillHeight == null ? double.PositiveInfinity : RightFillHeight.Value);
			binStream.Write(StartEndFromShoulder);
		}
		#endregion
	}
}

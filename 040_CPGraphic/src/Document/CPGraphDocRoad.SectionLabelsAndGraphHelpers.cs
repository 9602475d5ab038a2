/*
 * Builds the graphics for road cross-section drawings: elevation and distance label frames under
 * each section, area and volume text frames, leader lines to profile points, and the helpers that
 * turn section coordinates into polylines, labels and points. Coordinates arrive with elevation in
 * Z. The helpers move it into Y and can stretch it about graduationOrigin by scale or distortion
 * factors. The elevation frame draws downward from the shared field frameTopPosition and then
 * lowers it by its own height, so the frames stack in the order they are drawn. With a null block
 * it only widens the minX/maxX extents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Roads;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Volumes;
using CPGraphic.Document.Settings;
using CPGraphic.Font;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;
using CPGraphic.Attribute;

namespace CPGraphic.Document
{
	/// <summary>
	/// Clase que representa un documento de dibujo
	/// </summary>
	public partial class CPGraphDocRoad : CPGraphDoc
	{
		#region Private methods

		/// <summary>
		/// Draws one elevation/distance frame with a vertical tick and two rotated labels per
		/// profile point. It runs a forward pass over points from the first positive distance, then
		/// a backward pass over the earlier points. When sectionBlock is null nothing is drawn, and
		/// only minX/maxX grow where labels had to be pushed apart.
		/// </summary>
		private void DrawSectionFrameElevation (CPGraphBlock sectionBlock, CrossSectionFrameType frameType, CPSectionProfile profile,
			CPSections sections, ref double minX, ref double maxX)
		{
			CPFrameProperties fp = Settings.RoadSettings.SectionSettings.FramesSettings[frameType];
			double scaleZ = 0.001 * Settings.RoadSettings.SectionSettings.VerticalScale; // Scale to mm to real size
			// The sizes are divided by the scale factors because CreateGraphLine multiplies
			// offsets from graduationOrigin by them, so a 0.5 marker ends up 0.5 drawing units
			// long whatever the scale.
			double distMarkerSize = 0.5 / sections.ScaleFactorX;
			double elevMarkerSize = 0.5 / sections.ScaleFactorZ;
			double separageDelta = 2.5 / sections.ScaleFactorZ;
			double vPos = frameTopPosition;
			double botPos = frameTopPosition - fp.Height / sections.ScaleFactorZ;
			// Labels are anchored one scaled millimetre above the frame bottom, at botPos plus
			// 0.001 times VerticalScale.
			double lineTextPos = botPos + scaleZ;

			CPStyleLabel textStyle = GetLabelStyle (GetSectionFrameStyleName (GraphDocStrings.Frame_value_style_prefix, frameType), fp.Font);
			// textSize is the clearance each label needs on either side of its tick, in unscaled
			// distance units. For example, LabelHeight 2 with ScaleFactorX 1 gives 3.
			double textSize = (textStyle.LabelHeight + 1) / sections.ScaleFactorX;  // + 1 as margin
			CPStyleLine markerStyle = GetLineStyle (GetSectionFrameStyleName (GraphDocStrings.Frame_border_style_prefix, frameType),
				fp.Border);

			// Labels through the profile, down side
			int firstpositive = FindFirstPositiveDistance (profile.Points);
			// A negative index is clamped to 0, so every point goes through the forward pass and
			// the backward pass does nothing.
			if(firstpositive < 0)
				firstpositive = 0;
			double oldDist = 0;
			// Forward pass: each label is compared with the previous one to its left, whose
			// position is kept in oldDist.
			for(int i = firstpositive; i < profile.Points.Count; i += 1)
			{
				var profPoint = profile.Points[i];
				var elevY = vPos;
				double distToOld = double.PositiveInfinity;

				double pointDist; // in meters
				if(i == firstpositive)
					pointDist = (double)profPoint.Distance;
				else
				{
					pointDist = (double)profPoint.Distance;
					var pointX = oldDist + textSize;
					var posX = pointDist - textSize;
					// A negative gap means overlap. With textSize 3, oldDist 10 and a point at 14,
					// the gap is (14-3)-(10+3) = -2, so the label moves to 16.
					distToOld = posX - pointX;

					if(distToOld < 0 && Settings.RoadSettings.SectionSettings.SeparateElevationTexts)
					{
						// The shift goes right by exactly the overlap. A short tick then stays at
						// the true distance, and a slanted leader joins its foot to the shifted
						// label, which starts separageDelta lower.
						pointDist += Math.Abs (distToOld);
						if (sectionBlock != null)
							sectionBlock.AddGraphObj (CreateGraphLine (sectionBlock.Layer, markerStyle,
								new CPPoint3D (profPoint.Distance.Value, 0.0, vPos),
								new CPPoint3D (profPoint.Distance.Value, 0.0, vPos - elevMarkerSize), true, sections.ScaleFactorX,
									sections.ScaleFactorZ, false));
						elevY = vPos - separageDelta;
						if (sectionBlock != null)
							sectionBlock.AddGraphObj (CreateGraphLine (sectionBlock.Layer, markerStyle,
								new CPPoint3D (profPoint.Distance.Value, 0.0, vPos - elevMarkerSize),
								new CPPoint3D (pointDist, 0.0, elevY), true, sections.ScaleFactorX, sections.ScaleFactorZ, false));
					}
				}

				var distStartX = pointDist + distMarkerSize;
				var distEndX = pointDist - distMarkerSize;
				// oldDist keeps the shifted position, so the next overlap test measures against
				// where the label was actually drawn.
				oldDist = pointDist;
				if (sectionBlock != null)
				{
					// The tick runs from elevY down to the frame bottom. The elevation text
					// (TopLeft) and the distance text (BottomLeft) are both rotated a quarter turn
					// and sit on either side of the tick.
					sectionBlock.AddGraphObj (CreateGraphLine (sectionBlock.Layer, markerStyle,
						new CPPoint3D (pointDist, 0.0, elevY), new CPPoint3D (pointDist, 0.0, botPos), true, sections.ScaleFactorX,
							sections.ScaleFactorZ, false));

					// Elevation text
					string elevationText = CPFormatter.FormatValue (profPoint.Elevation.Value, fp.Precision);
					var graphLabel = CreateGraphLabel (sectionBlock.Layer, textStyle, new CPPoint3D (distStartX, 0, lineTextPos), elevationText,
						Math.PI / 2, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor,
						TextAlignment.TopLeft, true);
					if (graphLabel != null)
						sectionBlock.AddGraphObj (graphLabel);

					var distanceText = CPFormatter.FormatValue (profPoint.Distance.Value, fp.Precision);
					graphLabel = CreateGraphLabel (sectionBlock.Layer, textStyle, new CPPoint3D (distEndX, 0, lineTextPos), distanceText,
						Math.PI / 2, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor,
						TextAlignment.BottomLeft, true);
					if (graphLabel != null)
						sectionBlock.AddGraphObj (graphLabel);
				}
				else if (distToOld < 0)
				{
					// In the measuring pass the extents only grow for overlapping points, using
					// the label's left edge and one scaled unit past it.
					minX = Math.Min (minX, distEndX - textSize);
					maxX = Math.Max (maxX, distEndX + 1 / sections.ScaleFactorX);
				}
			}

			// Labels through the profile, top side
			oldDist = 0;
			// Backward pass over the points before firstpositive, from right to left. oldDist is
			// reset to 0, so the first point handled is measured against distance zero.
			for (int i = firstpositive - 1; i >= 0; i-=1) {
				var profPoint = profile.Points[i];
				var elevY = vPos;
				double distToOld = double.PositiveInfinity;

				double pointDist; // in meters
				if (i == firstpositive)
					pointDist = (double)profPoint.Distance;
				else {
					pointDist = (double)profPoint.Distance;
					var posX = (double)pointDist + textSize;
					var pointX = oldDist - textSize;
					// This mirrors the forward test: the gap runs from this label's right edge to
					// the previous label's left edge. A negative gap pushes the label left by the
					// overlap.
					distToOld = pointX - posX;

					if (distToOld < 0 && Settings.RoadSettings.SectionSettings.SeparateElevationTexts) {
						pointDist -= Math.Abs (distToOld);
						if (sectionBlock != null)
							sectionBlock.AddGraphObj(CreateGraphLine(sectionBlock.Layer, markerStyle,
								new CPPoint3D (profPoint.Distance.Value, 0.0, vPos),
								new CPPoint3D (profPoint.Distance.Value, 0.0, vPos - elevMarkerSize), true, sections.ScaleFactorX,
									sections.ScaleFactorZ, false));
						elevY = vPos - separageDelta;
						if (sectionBlock != null)
							sectionBlock.AddGraphObj(CreateGraphLine(sectionBlock.Layer, markerStyle,
								new CPPoint3D (profPoint.Distance.Value, 0.0, vPos - elevMarkerSize),
								new CPPoint3D (pointDist, 0.0, elevY), true, sections.ScaleFactorX, sections.ScaleFactorZ, false));
					}
				}

				var distStartX = (double)pointDist + distMarkerSize;
				var distEndX = (double)pointDist - distMarkerSize;
				oldDist = pointDist;
				if (sectionBlock != null) {
					sectionBlock.AddGraphObj (CreateGraphLine (sectionBlock.Layer, markerStyle,
						new CPPoint3D (pointDist, 0.0, elevY), new CPPoint3D (pointDist, 0.0, botPos), true, sections.ScaleFactorX,
							sections.ScaleFactorZ, false));

					// Elevation text
					string elevationText = CPFormatter.FormatValue (profPoint.Elevation.Value, fp.Precision);
					var graphLabel = CreateGraphLabel(sectionBlock.Layer, textStyle, new CPPoint3D (distStartX, 0, lineTextPos),
						elevationText, Math.PI / 2, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor,
						TextAlignment.TopLeft, true);
					if (graphLabel != null)
						sectionBlock.AddGraphObj (graphLabel);

					string distanceText = CPFormatter.FormatValue (profPoint.Distance.Value, fp.Precision);
					graphLabel = CreateGraphLabel(sectionBlock.Layer, textStyle, new CPPoint3D (distEndX, 0, lineTextPos), distanceText,
						Math.PI / 2, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor,
						TextAlignment.BottomLeft, true);
					if (graphLabel != null)
						sectionBlock.AddGraphObj (graphLabel);
				} else if (distToOld < 0) {
					// The leftmost point (i == 0) reserves only half a textSize on its left, while
					// the others reserve a full textSize.
					if (i > 0)
						minX = Math.Min (minX, distEndX - textSize);
					else
						minX = Math.Min (minX, distEndX - textSize / 2);
					maxX = Math.Max (maxX, distEndX + 1 / sections.ScaleFactorX);
				}
			}

			// Advance the frame top position for next labels!
			frameTopPosition -= (fp.Height / sections.ScaleFactorZ);
		}

		/// <summary>
		/// Writes cut and fill area, volume and accumulated volume texts for the stake into the
		/// frame that starts at frameTopPosition. Unlike the elevation frame, it does not move
		/// frameTopPosition. sectionBlock must be non-null, because CreateAreaVolumeText reads its
		/// Layer directly.
		/// </summary>
		private void DrawSectionFrameArea(CPGraphBlock sectionBlock, CPStake stake, double maxX, CPSections sections,
			CrossSectionFrameType frameType)
		{
			// With no selected volumes or stake areas, the frame gets no text at all.
			if (sections.SelectedVolumes == null)
				return;

			var fp = Settings.RoadSettings.SectionSettings.FramesSettings [frameType];
			BindingList<CPStakeAreas> stakesAreas = null;
			stakesAreas = sections.SelectedVolumes.StakeAreas;

			if (stakesAreas == null)
				return;

			string cutArea = "";
			string fillArea = "";
			string cutVol = "";
			string fillVol = "";
			string sigmaCutVol = "";
			string sigmaFillVol = "";
			// The first entry whose Progressive equals the stake's is used. If none matches, all
			// six strings stay empty and CreateLabel returns null for each, so nothing is drawn.
			foreach(CPStakeAreas stakeArea in stakesAreas)
				if(stakeArea.Progressive == stake.Progressive)
				{
					GetFillCutStrings (stakeArea, fp, ref cutArea, ref fillArea, ref cutVol, ref fillVol, ref sigmaCutVol,
						ref sigmaFillVol);
					break;
				}

			CPStyleLabel labelStyle = GetLabelStyle (
				GetSectionFrameStyleName (GraphDocStrings.Frame_value_style_prefix, frameType), fp.Font);
			// xPos is the frame top and zPos its bottom, both vertical positions.
			double xPos = frameTopPosition;
			double zPos = frameTopPosition - fp.Height / sections.ScaleFactorZ;
			double xStart = graduationOrigin.X / sections.ScaleFactorX;
			double xEnd = maxX;
			double lineHeight = labelStyle.LabelHeight / sections.ScaleFactorZ;
			// The margin centres a block five line heights tall. For example, a frame 20 high with
			// lineHeight 2 gives initialSep (20-10)/2 = 5, so the rows sit at top-7, top-11 and
			// top-15 with bottom-left alignment.
			double initialSep = (xPos - zPos - 5 * lineHeight) / 2;
			// The left column starts 0.005 past xStart, and that sum is divided by ScaleFactorX
			// once more.
			double positionStartX = (xStart + 0.005) /* Hacer un poco de margen */ / sections.ScaleFactorX;
			// Fill texts start halfway between the graduation origin and maxX, the right extent
			// passed in.
			double positionEndY = (xEnd + xStart) / 2;
			double z3 = xPos - (initialSep + lineHeight);
			double z2 = z3 - 2 * lineHeight;
			double z1 = z2 - 2 * lineHeight;

			// Generar textos de areas y volumenes
			CreateAreaVolumeText (positionStartX, z3, cutArea, labelStyle, sections, sectionBlock);
			CreateAreaVolumeText (positionStartX, z2, cutVol, labelStyle, sections, sectionBlock);
			CreateAreaVolumeText (positionStartX, z1, sigmaCutVol, labelStyle, sections, sectionBlock);
			CreateAreaVolumeText (positionEndY, z3, fillArea, labelStyle, sections, sectionBlock);
			CreateAreaVolumeText (positionEndY, z2, fillVol, labelStyle, sections, sectionBlock);
			CreateAreaVolumeText (positionEndY, z1, sigmaFillVol, labelStyle, sections, sectionBlock);
		}

		/// <summary>
		/// Places one unrotated bottom-left label with distortion applied and adds it to the block.
		/// Empty text produces no label.
		/// </summary>
		private void CreateAreaVolumeText (double xPos, double zPos, string theText, CPStyleLabel textStyle, CPSections sections,
			CPGraphBlock sectionBlock)
		{
			var graphLabel = CreateGraphLabel (sectionBlock.Layer, textStyle, new CPPoint3D (xPos, 0, zPos),
				theText, 0, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor,
				TextAlignment.BottomLeft, true);

			if (graphLabel != null)
				sectionBlock.AddGraphObj (graphLabel);
		}

		/// <summary>
		/// For each profile point, draws a leader line and two labels with its distance and
		/// elevation to three decimals. LeaderLineType 0 gives horizontal text above and below a
		/// horizontal line raised above the point. Vertical gives a vertical line starting at the
		/// point, with text rotated a quarter turn on either side.
		/// </summary>
		private void DrawLeaderLines (CPGraphBlock sectionBlock, CPLayer sectionlayer, CPSections sections,
			List<CPSectionProfilePoint> profPoints)
		{
			CPStyleLabel labelStyle = GetLabelStyle (GraphDocStrings.Section_leaderline_label_style,
				Settings.RoadSettings.SectionSettings.LeaderLineText);
			// This sets the alignment on the style object returned by GetLabelStyle, so it carries
			// over to anything else that uses the same style.
			labelStyle.LabelAlignment = TextAlignment.BottomLeft;
			CPStyleLine lineStyle = (CPStyleLine)CreateStyle (StyleType.Line,
				GraphDocStrings.Section_leaderline_line_style, Settings.RoadSettings.SectionSettings.LeaderLineLine.Color);
			lineStyle.LinePattern = PatternCollection.Get (Settings.RoadSettings.SectionSettings.LeaderLineLine.Pattern.Name);
			// The gap and text-height settings are divided by 1000 and then multiplied by vScale
			// or hScale below.
			double initialGap = (double)Settings.RoadSettings.SectionSettings.LeaderLineInitialGap / 1000;
			double bottomGap = (double)Settings.RoadSettings.SectionSettings.LeaderLineBottomGap / 1000;
			double topGap = (double)Settings.RoadSettings.SectionSettings.LeaderLineTopGap / 1000;
			double textHeight = (double)Settings.RoadSettings.SectionSettings.LeaderLineText.Height / 1000;
			double vScale = Settings.RoadSettings.SectionSettings.VerticalScale;
			double hScale = Settings.RoadSettings.SectionSettings.HorizontalScale;
			// The horizontal layout raises the line by this much, so one text line and both gaps
			// fit between the point and the line.
			double minVertDist = textHeight + bottomGap + topGap;
			foreach (var pp in profPoints) {
				double initialVertPos = minVertDist;
				var endLinePt = new CPPoint3D (pp.Distance.Value, pp.Elevation.Value, 0);
				var distText = GraphDocStrings.DistanceLeaderText + CPFormatter.FormatValue (pp.Distance.Value, 3);
				var elevText = GraphDocStrings.ElevationLeaderText + CPFormatter.FormatValue (pp.Elevation.Value , 3);
				double rotation = Settings.RoadSettings.SectionSettings.LeaderLineType == 0 ? 0.0 : Math.PI * 0.5;
				// These labels sit at the origin and are built with false for the layer flag. They
				// exist only to measure how long each text is.
				var textDist = new CPGraphLabel (sectionlayer, labelStyle, new CPPoint3D (0, 0, 0), distText, false);
				var textElev = new CPGraphLabel (sectionlayer, labelStyle, new CPPoint3D (0, 0, 0), elevText, false);
				if (Settings.RoadSettings.SectionSettings.LeaderLineType == LeaderLineType.Vertical) {
					var attrDist = textDist.GetLabelAttribute(0);
					attrDist.Rotation = Math.PI * 0.5;
					var attrElev = textElev.GetLabelAttribute(0);
					attrElev.Rotation = Math.PI * 0.5;
				}

				// Populating the drawables and computing the bounds gives PtMin/PtMax, which are
				// read just below.
				textDist.PopulateDrawableCollection (null, false);
				textElev.PopulateDrawableCollection (null, false);
				textDist.CalculateMaxMin ();
				textElev.CalculateMaxMin ();

				double textDistHeight;
				double textElevHeight;
				// Horizontal text is measured along X. Rotated text is measured along Y.
				if (Settings.RoadSettings.SectionSettings.LeaderLineType == 0) {
					textDistHeight = textDist.PtMax.X - textDist.PtMin.X;
					textElevHeight = textElev.PtMax.X - textElev.PtMin.X;
				} else {
					textDistHeight = textDist.PtMax.Y - textDist.PtMin.Y;
					textElevHeight = textElev.PtMax.Y - textElev.PtMin.Y;
				}

				// The line must reach past the longer of the two texts. Its length is the measured
				// size scaled like the gap settings, plus initialGap.
				double textHeightMax = Math.Max (textDistHeight, textElevHeight);
				if (Settings.RoadSettings.SectionSettings.LeaderLineType == LeaderLineType.Vertical) {
					textHeightMax = (textHeightMax / 1000.0) * vScale;
					initialVertPos = 0.0;
					textHeightMax += initialGap * vScale;
				} else {
					textHeightMax = (textHeightMax / 1000.0) * hScale;
					initialVertPos *= vScale;
					textHeightMax += initialGap * hScale;
				}

				// startLinePt is a copy of endLinePt, so moving it leaves the point on the profile
				// unchanged.
				var startLinePt = new CPPoint3D (endLinePt);
				CPPoint3D endLineElev;
				CPPoint3D startDistText;
				CPPoint3D startElevText;
				if (Settings.RoadSettings.SectionSettings.LeaderLineType == 0) {
					startLinePt.Y += initialVertPos;
					endLineElev = new CPPoint3D (startLinePt);
					endLineElev.X += textHeightMax;
					// The distance text sits bottomGap above the line. The elevation text hangs
					// topGap plus one text height below it, and both are indented by initialGap.
					startDistText = new CPPoint3D (startLinePt.X + initialGap * hScale, startLinePt.Y + bottomGap * vScale);
					startElevText = new CPPoint3D (startLinePt.X + initialGap * hScale, startLinePt.Y - topGap * vScale - textHeight * vScale);
				} else {
					endLineElev = new CPPoint3D (startLinePt);
					endLineElev.Y += textHeightMax;
					// In vertical mode the texts start initialGap up the line, with the distance
					// text bottomGap to its left and the elevation text topGap plus one text
					// height to its right.
					startDistText = new CPPoint3D (startLinePt.X - bottomGap * hScale, startLinePt.Y + initialGap * vScale);
					startElevText = new CPPoint3D (startLinePt.X + topGap * hScale + textHeight * hScale, startLinePt.Y + initialGap * vScale);
				}

				// Only the horizontal layout needs the stub from the point up to the raised line
				// start. In vertical mode the line starts at the point itself.
				if (Settings.RoadSettings.SectionSettings.LeaderLineType == 0) {
					// Add start vertical segment when text is horizontal
					var gps = CreateGraphLine (sectionBlock.Layer, lineStyle,
						new CPPoint3D (endLinePt.X, 0.0, endLinePt.Y),
						new CPPoint3D (startLinePt.X, 0.0, startLinePt.Y), true, sections.ScaleFactorX, sections.ScaleFactorZ, false);
					sectionBlock.AddGraphObj (gps);
				}

				// Add horizontal segment
				var gph = CreateGraphLine (sectionBlock.Layer, lineStyle,
					new CPPoint3D (startLinePt.X, 0.0, startLinePt.Y), new CPPoint3D (endLineElev.X, 0.0, endLineElev.Y),
					true, sections.ScaleFactorX, sections.ScaleFactorZ, false);

				sectionBlock.AddGraphObj (gph);

				// Add texts
				var grl = CreateGraphLabel (sectionBlock.Layer, labelStyle, new CPPoint3D (startDistText.X, 0.0, startDistText.Y),
					distText, rotation, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor,
					TextAlignment.BottomLeft, true);
				// The labels are added without a null check, so empty text or a non-finite
				// distance would pass a null to AddGraphObj.
				sectionBlock.AddGraphObj (grl);

				grl = CreateGraphLabel (sectionBlock.Layer, labelStyle, new CPPoint3D (startElevText.X, 0.0, startElevText.Y),
					elevText, rotation, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor,
					TextAlignment.BottomLeft, true);
				sectionBlock.AddGraphObj (grl);
			}
		}

		/// <summary>
		/// Fills the six frame strings from the first entry of each area and volume list and from
		/// the accumulated volumes. It requires those lists to be non-empty. Areas get an m2 suffix
		/// and volumes m3.
		/// </summary>
		private void GetFillCutStrings (CPStakeAreas stakeAreas, CPFrameProperties fp,
			ref string strCutArea, ref string strFillArea, ref string strCutVolume, ref string strFillVolume,
			ref string strSigmaCutVolume, ref string strSigmaFillVolume)
		{
			strCutArea = GraphDocStrings.CutArea + CPFormatter.FormatValue (stakeAreas.AllAreasCut[0], fp.Precision) + " m2";
			strFillArea = GraphDocStrings.FillArea + CPFormatter.FormatValue (stakeAreas.AllAreasFill[0], fp.Precision) + " m2";
			strCutVolume = GraphDocStrings.CutVolume + CPFormatter.FormatValue (stakeAreas.AllVolumesCut[0], fp.Precision) + " m3";
			strFillVolume = GraphDocStrings.FillVolume + CPFormatter.FormatValue (stakeAreas.AllVolumesFill[0], fp.Precision) + " m3";
			strSigmaCutVolume = GraphDocStrings.SigmaCutVolume
				+ CPFormatter.FormatValue (stakeAreas.AccumulateCutVolume, fp.Precision) + " m3";
			strSigmaFillVolume = GraphDocStrings.SigmaFillVolume
				+ CPFormatter.FormatValue (stakeAreas.AccumulateFillVolume, fp.Precision) + " m3";
		}

		// El valor de Z de los puntos es en realidad la elevación sobre el plano...
		private CPGraphPolyline CreateProfileGraphPolyline(CPLayer layer, CPStyleLine style, CPPoint3DCollection points, bool distort,
			double distortFactor, CPStake stake = null, bool addToLayer = true)
		{
			// Builds new points (X, Z', 0) from the input. With distortion, Z' = (Z - origin.Z) *
			// distortFactor + origin.Z: for example, origin 100, factor 10 and Z 102 give 120.
			CPGraphPolyline gp = new CPGraphPolyline(layer, style, null, PolylineType.Multiline, addToLayer);
			foreach(var p in points)
			{
				double p2Z = p.Z;
				if (distort)
					p2Z = (p2Z - graduationOrigin.Z) * distortFactor + graduationOrigin.Z;

				var point = new CPPoint3D (p.X, p2Z, 0);
				gp.Add3DPoint(point);
			}

			// The caller's collection is emptied afterwards, so it cannot be reused for another
			// polyline.
			points.Clear();
			gp.Reference = stake;
			// The polyline is selectable only when it refers to a stake. CreateProfileGraphLine
			// overrides this with its own flag.
			gp.IsSelectable = stake != null;
			return gp;
		}

		/// <summary>
		/// Wraps two points in a collection for CreateProfileGraphPolyline. The selectable flag
		/// passed in replaces the one derived from the stake.
		/// </summary>
		private CPGraphPolyline CreateProfileGraphLine(CPLayer layer, CPStyleLine style, CPPoint3D start, CPPoint3D end,
			bool distort, double distortFactor, bool isSelectable, CPStake stake = null, bool addToLayer = true)
		{
			CPPoint3DCollection points = new CPPoint3DCollection();
			points.Add(start);
			points.Add(end);
			CPGraphPolyline gp = CreateProfileGraphPolyline(layer, style, points, distort, distortFactor, stake, addToLayer);
			gp.IsSelectable = isSelectable;
			return gp;
		}

		private CPGraphLabel CreateProfileGraphLabel(CPLayer layer, CPStyle style, CPPoint3D position, string text, double angle,
			CPObject reference, double distortFactor, bool distort, bool isSelectable, TextAlignment alignment = TextAlignment.BottomCenter)
		{
			// The caller's position object is modified in place, and its Z becomes 0.
			position.Y = position.Z;
			position.Z = 0;

			if (distort)
			{
				// Only the vertical axis is distorted here, about graduationOrigin.Z.
				position.Y = (position.Y - graduationOrigin.Z) * (distortFactor) + graduationOrigin.Z;
				if (angle != 0)
				{
					// The angle changes so the text stays parallel to a line stretched vertically
					// by distortFactor. For example, 45° with factor 10 becomes atan(10) ≈ 84.3°.
					var tanRot = Math.Tan (angle);
					var newAngle = tanRot * distortFactor;
					angle = Math.Atan (newAngle);
				}
			}

			var gpl = CreateLabel(layer, style, position, text, angle, reference, true, alignment);
			if (gpl != null)
				gpl.IsSelectable = isSelectable;
			return gpl;
		}

		/// <summary>
		/// Returns null for whitespace-only text or an X that is +infinity or NaN, so callers must
		/// check the result. Null text would throw on Trim.
		/// </summary>
		private CPGraphLabel CreateLabel(CPLayer layer, CPStyle style, CPPoint3D position, string text, double angle,
			CPObject reference, bool addLayer, TextAlignment alignment = TextAlignment.BottomCenter)
		{
			if(text.Trim().Length == 0 || position.X == double.PositiveInfinity || double.IsNaN(position.X))
				return null;

			CPGraphLabel gpl = new CPGraphLabel(layer, style, position, text, addLayer);
			// Rotation and alignment are set on the first label attribute with their flags raised,
			// then written back with SetAttribute.
			CPAttributeLabel gpla = gpl.GetLabelAttribute(0);
			gpla.Rotation = angle;
			gpla[AttributeLabelFlagType.Rotation] = true;
			gpla.Alignment = alignment;
			gpla[AttributeLabelFlagType.Alignment] = true;
			gpl.SetAttribute(gpla, 0);
			gpl.Reference = reference;
			return gpl;
		}

		/// <summary>
		/// Moves elevation from Z into Y and builds a point object with the layer flag true. The
		/// object is not returned, so any effect comes from its constructor.
		/// </summary>
		private void CreatePoint(CPLayer layer, CPStylePoint style, CPPoint3D point, string name, bool isSelectable)
		{
			var point2D = new CPPoint3D (point.X, point.Z, 0);
			CPGraphPoint gp = new CPGraphPoint (layer, style, point2D, name, null, true);
			gp.IsSelectable = isSelectable;
		}

		/// <summary>
		/// Unlike CreateProfileGraphPolyline, this rewrites the caller's point objects themselves:
		/// Z moves into Y, and with distortion both axes are scaled about graduationOrigin. The
		/// collection is emptied at the end.
		/// </summary>
		private CPGraphPolyline CreateGraphPolyline (CPLayer layer, CPStyleLine style, CPPoint3DCollection points,
			bool distort, double scaleX, double scaleZ, bool addToLayer = true)
		{
			var gp = new CPGraphPolyline (layer, style, null, PolylineType.Multiline, addToLayer);
			foreach (var p in points) {
				double z = p.Z;
				p.Y = z;
				p.Z = 0;
				if (distort) {
					// For example, origin X 0, scaleX 2 and X 5 give 10. Offsets, not absolute
					// values, are scaled.
					p.X = (p.X - graduationOrigin.X) * (scaleX) + graduationOrigin.X;
					p.Y = (p.Y - graduationOrigin.Z) * (scaleZ) + graduationOrigin.Z;
				}
				gp.Add3DPoint (p);
			}
			points.Clear ();
			return gp;
		}

		/// <summary>
		/// Builds a two-point polyline. The start and end objects passed in are changed by
		/// CreateGraphPolyline, so callers pass fresh points.
		/// </summary>
		private CPGraphPolyline CreateGraphLine (CPLayer layer, CPStyleLine style, CPPoint3D start, CPPoint3D end, bool distort,
			double scaleX, double scaleZ, bool addToLayer = true)
		{
			var points = new CPPoint3DCollection ();
			points.Add (start);
			points.Add (end);
			return CreateGraphPolyline (layer, style, points, distort, scaleX, scaleZ, addToLayer);
		}

		/// <summary>
		/// Like CreateProfileGraphLabel, but it scales both axes with scaleX and scaleZ, while the
		/// angle uses distortFactor. It mutates position and may return null.
		/// </summary>
		private CPGraphLabel CreateGraphLabel (CPLayer layer, CPStyle style, CPPoint3D position, string text, double angle,
			CPObject reference, bool addLayer, double scaleX, double scaleZ, double distortFactor,
			TextAlignment alignment = TextAlignment.BottomCenter, bool distort = false)
		{
			position.Y = position.Z;
			position.Z = 0;

			if (distort) {
				position.X = (position.X - graduationOrigin.X) * (scaleX) + graduationOrigin.X;
				position.Y = (position.Y - graduationOrigin.Z) * (scaleZ) + graduationOrigin.Z;
				if (angle != 0) {
					var tanRot = Math.Tan (angle);
					var newAngle = tanRot * distortFactor;
					angle = Math.Atan (newAngle);
				}
			}

			var gpl = CreateLabel (layer, style, position, text, angle, reference, addLayer, alignment);
			return gpl;
		}

		#endregion

		#region TEMP FIX

		/// <summary>
		/// Reads the base document, then the horizontal alignment, but only when Version is 1 or
		/// higher.
		/// </summary>
		public override void SerializeIn (BinaryReader binStream)
		{
			base.SerializeIn (binStream);
			if (Version >= 1) {
				HAlignment.SerializeIn (binStream);
			}
		}
		/// <summary>
		/// Always writes the horizontal alignment after the base data, in the same order that
		/// SerializeIn reads it.
		/// </summary>
		public override void SerializeOut (BinaryWriter binStream)
		{
			base.SerializeOut (binStream);
			HAlignment.SerializeOut (binStream);
		}

		#endregion
	}
}

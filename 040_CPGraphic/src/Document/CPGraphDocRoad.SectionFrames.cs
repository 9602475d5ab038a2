/*
 * Builds the drawing objects for one road cross-section: the vertical axis with its stacked
 * elevation and stake labels, the project template polylines together with their extents, and the
 * band of data frames (terrain elevation, grade elevation, area) drawn beside the section. The
 * methods share the fields graduationOrigin, frameTopPosition and stakeElevationHeight, so frame
 * code reads frameTopPosition as the top of the frame being drawn, and the elevation frame code
 * lowers it once a frame is done. DrawSectionFrames walks the configured frame order and hands
 * each frame to DrawSectionFrame, which draws border, title and contents in that order. Sizes from
 * settings are divided by the section scale factors to get drawing coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SysaNix;
using TortaTix;
using TortaTix.Point;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using CPGraphic.Document.Settings;
using CPGraphic.Font;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.Sections;
using CPGraphic.Layer;
using CPGraphic.Style;

namespace CPGraphic.Document
{
    public partial class CPGraphDocRoad : CPGraphDoc
    {
        #region Private Methods

		/// <summary>
		/// Draws the axis at X = 0 from the graduation origin up to maxZ, then stacks labels upward
		/// from just above maxZ: project elevation (only with a vertical alignment, a grade value
		/// and DrawProjectElevation on), terrain elevation (only when the stake has one), and
		/// always the stake label last, on top.
		/// </summary>
		private void DrawSectionAxis(CPGraphBlock sectionBlock, CPLayer layer, CPStake stake, Guid vAlignmentGuid, double maxZ, CPSections sections)
		{
			CPStyleLine lineStyle = GetLineStyle(GraphDocStrings.Section_axis_line_style, this.Settings.RoadSettings.SectionSettings.AxisLine);
			CPStyleLabel textStyle = GetLabelStyle(GraphDocStrings.Section_axis_label_style, this.Settings.RoadSettings.SectionSettings.AxisText);

			sectionBlock.AddGraphObj(CreateGraphLine(layer, lineStyle, 
				new CPPoint3D(0, 0, graduationOrigin.Z), new CPPoint3D(0, 0, maxZ), true, sections.ScaleFactorX, sections.ScaleFactorZ, false));
			
			// The label stack starts a small gap above the axis top that grows with the vertical
			// scale; with VerticalScale 100 the first label sits 0.5 above maxZ.
			double zPosition = maxZ + 0.005 * this.Settings.RoadSettings.SectionSettings.VerticalScale;
            
            // Stays 0 when no vertical alignment is given; it is only used to build the project
            // label.
            double? profileElevation = 0;
            if (vAlignmentGuid != Guid.Empty)
            {
                profileElevation = stake.GetGrade(vAlignmentGuid, CarriagewaySide.None);
                if (profileElevation.HasValue && this.Settings.RoadSettings.SectionSettings.DrawProjectElevation)
                {
                    string text = string.Format("{0}: {1}", GraphDocStrings.ProjectElevation, CPFormatter.FormatValue(profileElevation.Value, this.Settings.ElevationPrecision));
                    CPGraphLabel projectLabel = CreateGraphLabel(layer, textStyle, new CPPoint3D(0, 0, zPosition), text, 0, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor, TextAlignment.BottomCenter, true);
                    if (projectLabel != null)
                        sectionBlock.AddGraphObj(projectLabel);

                    // Each label placed moves the next one up by one text line, taken as the axis
                    // text height plus one, divided by 1000 and scaled by VerticalScale.
                    zPosition += ((this.Settings.RoadSettings.SectionSettings.AxisText.Height + 1) / 1000) * this.Settings.RoadSettings.SectionSettings.VerticalScale;
                }
            }

            double? terrainElevation = stake.GetTerrainZ(CarriagewaySide.None);
            if (terrainElevation.HasValue)
            {
                string text = string.Format("{0}: {1}", GraphDocStrings.TerrainElevation, CPFormatter.FormatValue(terrainElevation.Value, this.Settings.ElevationPrecision));
                CPGraphLabel terrainLabel = CreateGraphLabel(layer, textStyle, new CPPoint3D(0, 0, zPosition), text, 0, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor, TextAlignment.BottomCenter, true);
                if (terrainLabel != null)
                    sectionBlock.AddGraphObj(terrainLabel);

                zPosition += ((this.Settings.RoadSettings.SectionSettings.AxisText.Height + 1) / 1000) * this.Settings.RoadSettings.SectionSettings.VerticalScale;
            }


			string stakeText = "";
			if (this.Settings.RoadSettings.StakingNotation == StakingNotation.Stake)
				stakeText = GraphDocStrings.Stake + ": ";
			else
				stakeText = GraphDocStrings.Km + ": ";

            // A missing or infinite progressive cannot be formatted as a chainage, so the stake's
            // name is shown instead.
            if (stake.Progressive == null || stake.Progressive == double.PositiveInfinity)
                stakeText += stake.Name;
            else
                stakeText += CPStakeFormatter.ToString((double)stake.Progressive, this.Settings.RoadSettings.StakingNotation, stake.Stakeout.StakeoutInterval);

            CPGraphLabel stakeLabel = CreateGraphLabel(layer, textStyle, new CPPoint3D(0, 0, zPosition), stakeText, 0, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor, TextAlignment.BottomCenter, true);
            if (stakeLabel != null)
				sectionBlock.AddGraphObj(stakeLabel);

			// Computed once and cached in the field while it is still 0: room for two label lines
			// (terrain and stake) plus a third when project elevations are drawn. It counts the
			// terrain line even for stakes that have no terrain elevation.
			if (this.stakeElevationHeight == 0)
			{
				this.stakeElevationHeight = 2 * ((this.Settings.RoadSettings.SectionSettings.AxisText.Height + 1) / 1000) * this.Settings.RoadSettings.SectionSettings.VerticalScale;
                if (this.Settings.RoadSettings.SectionSettings.DrawProjectElevation)
                    this.stakeElevationHeight += ((this.Settings.RoadSettings.SectionSettings.AxisText.Height + 1) / 1000) * this.Settings.RoadSettings.SectionSettings.VerticalScale;
			}
		}

        /// <summary>
        /// Converts each connected template object into polylines through the graphic wrapper that
        /// matches its type, widens the ref extents to cover every polyline vertex, and, when
        /// points is not null, appends every profile point of every object to it. The extents are
        /// only ever widened, so callers seed them beforehand; an empty connectedObjects list
        /// returns an empty list and leaves the extents and points unchanged.
        /// </summary>
        public List<CPGraphPolyline> CreateProjectProfile(CPLayer layer, List<CPTemplateObject> connectedObjects, 
			ref double minX, ref double minZ, ref double maxX, ref double maxZ, List<CPSectionProfilePoint> points)
        {
			List<CPGraphPolyline> graphPolylines = new List<CPGraphPolyline>();

			foreach (CPTemplateObject plObject in connectedObjects)
			{
				switch (plObject.TemplateObjectType)
				{
					case TemplateObject.Platform:

						CPPlatform platform = plObject as CPPlatform;
						// A platform with a pavement is drawn as the pavement, with the project
						// profile line depending on DrawProjectProfile; without a pavement, the
						// platform's own lines and its shoulder lines are both added.
						if (platform.Pavement != null)
						{
							CPGraphPavement graphPavement = new CPGraphPavement(platform.Pavement);
							graphPolylines.AddRange(graphPavement.GetGraphObjects(layer, this.Settings.RoadSettings.SectionSettings, this.Settings.RoadSettings.SectionSettings.DrawProjectProfile));
                        }
						else
						{
							CPGraphPlatform graphPlatform = new CPGraphPlatform(platform);
							graphPolylines.AddRange(graphPlatform.GetGraphObjects(layer, this.Settings.RoadSettings.SectionSettings));
							graphPolylines.AddRange(graphPlatform.GetGraphShoulderObjects(layer, this.Settings.RoadSettings.SectionSettings));
						}
                        break;
					case TemplateObject.Embankment:
						CPEmbankment embankment = plObject as CPEmbankment;
						CPGraphEmbankment graphEmbankment = new CPGraphEmbankment(embankment);
						graphPolylines.AddRange(graphEmbankment.GetGraphObjects(layer, this.Settings.RoadSettings.SectionSettings));
                        break;
					case TemplateObject.Element:
						CPTemplateElement templateElememnt = plObject as CPTemplateElement;
						CPGraphTemplateElement graphTemplateElement = new CPGraphTemplateElement(templateElememnt);
						graphPolylines.AddRange(graphTemplateElement.GetGraphObjects(layer, this.Settings.RoadSettings.SectionSettings));
                        break;
					case TemplateObject.Point:
						CPTemplatePoint templatePoint = plObject as CPTemplatePoint;
						CPGraphTemplatePoint graphTemplatePoint = new CPGraphTemplatePoint(templatePoint);
						graphPolylines.AddRange(graphTemplatePoint.GetGraphObjects(layer, this.Settings.RoadSettings.SectionSettings));
                        break;
					case TemplateObject.Median:
						CPMedian median = plObject as CPMedian;
						CPGraphMedian graphMedian = new CPGraphMedian(median);
						graphPolylines.AddRange(graphMedian.GetGraphObjects(layer, this.Settings.RoadSettings.SectionSettings));
                        break;
					// Any other template type falls back to the generic template-object wrapper,
					// so a new type still draws, just without type-specific handling.
					default:
						CPTemplateObject templateObject = plObject;
						CPGraphTemplateObject graphTemplateObject = new CPGraphTemplateObject(templateObject);
						graphPolylines.AddRange(graphTemplateObject.GetGraphObjects(layer, this.Settings.RoadSettings.SectionSettings));
						break;
				}
			}

			// Polyline vertices hold elevation in Y, so Y feeds the Z extents and X feeds the X
			// extents.
			foreach (CPGraphPolyline gPolyline in graphPolylines)
			{
				foreach (CPPoint3D pt in gPolyline.Polyline.Points)
				{
					maxZ = Math.Max(maxZ, pt.Y);
					minZ = Math.Min(minZ, pt.Y);
					maxX = Math.Max(maxX, pt.X);
					minX = Math.Min(minX, pt.X);
				}
			}
			
			if (points != null)
			{
				foreach (CPTemplateObject plObject in connectedObjects)
				{
					foreach (CPSectionProfilePoint point in plObject.Points)
					{
						points.Add(point);
					}
				}
			}

			return graphPolylines;
        }

		/// <summary>
		/// Builds a style name such as the prefix plus " " plus the localized terrain, grade or
		/// area word, so border, title and value styles are stored separately for each frame type.
		/// Any other frame type throws, which also stops the frame-drawing methods that call it.
		/// </summary>
		private string GetSectionFrameStyleName(string prefix, CrossSectionFrameType frameType)
		{
			switch (frameType)
			{
				case CrossSectionFrameType.TerrainElevation:
					return prefix + " " + GraphDocStrings.Terrain;
				case CrossSectionFrameType.GradeElevation:
					return prefix + " " + GraphDocStrings.Grade;
				case CrossSectionFrameType.Area:
					return prefix + " " + GraphDocStrings.Area;
				default:
					throw new Exception("GetSectionFrameStyleName: FrameType " + frameType.ToString() + " not implemented");
			}
		}

		/// <summary>
		/// Draws the frames in the user-defined order. A frame whose data is absent is skipped
		/// entirely, and firstFrame becomes false only after a frame has actually been drawn, so
		/// the top border line is drawn once, above whichever frame ends up first.
		/// </summary>
		private void DrawSectionFrames(CPGraphBlock sectionBlock, CPStake stake, ref double minX, ref double maxX, CPSections sections)
		{
			bool firstFrame = true;
			List<int> defineOrder = this.Settings.RoadSettings.SectionSettings.FramesSettings.FrameOrder;

            bool drawProject = sections.CheckIfExists(ProfileType.Project);
            
			foreach (int type in defineOrder)
			{
				// Without a project profile in the sections there are no grade values to show.
				if (type == (int)CrossSectionFrameType.GradeElevation && !drawProject) continue;
                // The area frame needs at least one volume and a volume selection; the same test
                // is repeated in DrawSectionFrame before drawing its contents.
                if (type == (int)CrossSectionFrameType.Area && 
                    (sections.Volumes.Count == 0 || sections.SelectedVolumes == null)) continue;

                DrawSectionFrame(sectionBlock, type, stake, ref minX, ref maxX, firstFrame, sections);
				firstFrame = false;
			}
		}

		/// <summary>
		/// Border and title are drawn only when a block is given; the elevation frames are then
		/// drawn even with a null block, while the area frame requires a block.
		/// </summary>
		private void DrawSectionFrame(CPGraphBlock sectionBlock, int frameType, CPStake stake, 
			ref double minX, ref double maxX, bool firstFrame, CPSections sections)
		{
			CrossSectionFrameType frameTypeValue = (CrossSectionFrameType)frameType;

			if (sectionBlock != null)
			{
				DrawSectionFrameBorder(frameTypeValue, sectionBlock, maxX, firstFrame, sections);
				DrawSectionFrameTitle(frameTypeValue, sectionBlock, maxX, sections);
			}

			if (frameTypeValue == CrossSectionFrameType.TerrainElevation)
			{
				DrawSectionFrameTerrainElevation(sectionBlock, stake, sections, ref minX, ref maxX);
				return;
			}

			if (frameTypeValue == CrossSectionFrameType.GradeElevation)
			{
				DrawSectionFrameGradeElevation(sectionBlock, stake, sections, ref minX, ref maxX);
				return;
			}

			if (frameTypeValue == CrossSectionFrameType.Area && sectionBlock != null && 
                sections.Volumes.Count > 0 && sections.SelectedVolumes != null)
			{
				DrawSectionFrameArea(sectionBlock, stake, maxX, sections, frameTypeValue);
				return;
			}
		}

		/// <summary>
		/// Draws the frame as horizontal lines from the left edge of the title column to maxX, plus
		/// vertical lines at both edges of the title column. No closing line is drawn at maxX.
		/// </summary>
		private void DrawSectionFrameBorder(CrossSectionFrameType frameType, CPGraphBlock sectionBlock, 
			double maxX, bool firstFrame, CPSections sections)
		{
			string styleName = GetSectionFrameStyleName(GraphDocStrings.Frame_border_style_prefix, frameType);
			CPFrameProperties properties = this.Settings.RoadSettings.SectionSettings.FramesSettings[frameType];
			CPStyleLine frameStyle = GetLineStyle(styleName, properties.Border);

			// The title column lies left of the graduation origin: TitleDistance leaves a gap and
			// TitleWidth is the column width. With origin X 0, TitleWidth 30, TitleDistance 5 and
			// ScaleFactorX 10, the column runs from -3.5 to -0.5.
			double titleLeftPosition = graduationOrigin.X - this.Settings.RoadSettings.SectionSettings.FramesSettings.TitleWidth / sections.ScaleFactorX
				- this.Settings.RoadSettings.SectionSettings.FramesSettings.TitleDistance / sections.ScaleFactorX;
			double frameRightPosition = maxX;
			// Frame height comes from settings and is divided by the vertical scale factor, the
			// same way the top position is lowered after each elevation frame.
			double frameBottomPosition = frameTopPosition - properties.Height / sections.ScaleFactorZ;

			// Only the first frame draws its top line; every later frame reuses the bottom line of
			// the frame above as its top.
			if (firstFrame == true)
				sectionBlock.AddGraphObj(CreateGraphLine(sectionBlock.Layer, frameStyle,
					new CPPoint3D(titleLeftPosition, 0, frameTopPosition), new CPPoint3D(frameRightPosition, 0, frameTopPosition), true, sections.ScaleFactorX, sections.ScaleFactorZ, false));

			sectionBlock.AddGraphObj(CreateGraphLine(sectionBlock.Layer, frameStyle,
				new CPPoint3D(titleLeftPosition, 0, frameBottomPosition), new CPPoint3D(frameRightPosition, 0, frameBottomPosition), true, sections.ScaleFactorX, sections.ScaleFactorZ, false));

			sectionBlock.AddGraphObj(CreateGraphLine(sectionBlock.Layer, frameStyle,
				new CPPoint3D(titleLeftPosition, 0, frameTopPosition), new CPPoint3D(titleLeftPosition, 0, frameBottomPosition), true, sections.ScaleFactorX, sections.ScaleFactorZ, false));

			double titleRightPosition = graduationOrigin.X - this.Settings.RoadSettings.SectionSettings.FramesSettings.TitleDistance / sections.ScaleFactorX;

			sectionBlock.AddGraphObj(CreateGraphLine(sectionBlock.Layer, frameStyle,
				new CPPoint3D(titleRightPosition, 0, frameTopPosition), new CPPoint3D(titleRightPosition, 0, frameBottomPosition), true, sections.ScaleFactorX, sections.ScaleFactorZ, false));

			// Elevation frames get a middle divider in the title column because their title is
			// split into two halves; in the example above it lies at -2.0.
			if (frameType != CrossSectionFrameType.Area)
			{
				sectionBlock.AddGraphObj(CreateGraphLine(sectionBlock.Layer, frameStyle,
					new CPPoint3D((titleLeftPosition + titleRightPosition) / 2, 0, frameTopPosition), new CPPoint3D((titleLeftPosition + titleRightPosition) / 2, 0, frameBottomPosition), true, sections.ScaleFactorX, sections.ScaleFactorZ, false));
			}
		}

		/// <summary>
		/// In this method titleLeftPosition is the column edge nearest the origin and
		/// titleRightPosition the far one, the reverse of the border method. They are passed
		/// swapped into DrawSectionTitle's left and right parameters, so inside it left is the
		/// smaller X.
		/// </summary>
		private void DrawSectionFrameTitle(CrossSectionFrameType frameType, CPGraphBlock sectionBlock, double maxX, CPSections sections)
		{
			CPFrameProperties properties = this.Settings.RoadSettings.SectionSettings.FramesSettings[frameType];
			CPStyleLabel textStyle = GetLabelStyle(GetSectionFrameStyleName(GraphDocStrings.Frame_title_style_prefix, frameType), properties.TitleFont);

            List<string> titleTexts = new List<string>();
            titleTexts.Add(properties.Title);

			double titleTopPosition = frameTopPosition;
			double titleBottomPosition = frameTopPosition - properties.Height / sections.ScaleFactorZ;
			double titleLeftPosition = graduationOrigin.X - this.Settings.RoadSettings.SectionSettings.FramesSettings.TitleDistance / sections.ScaleFactorX;
			double titleRightPosition = titleLeftPosition - this.Settings.RoadSettings.SectionSettings.FramesSettings.TitleWidth / sections.ScaleFactorX;

			if (frameType == CrossSectionFrameType.TerrainElevation || frameType == CrossSectionFrameType.GradeElevation)
			{
                // Splitting on both '\r' and '\n' leaves an empty entry between them for a CRLF
                // break, so empty entries are removed. The first remaining line goes in half -1
                // and the second in half 1, matching the divider drawn by the border; lines after
                // the second are not drawn.
                string[] titles1 = properties.Title.Split(new char[] { '\r', '\n' });
                titles1 = titles1.Where(x => !string.IsNullOrEmpty(x)).ToArray();
                if (titles1.Length > 1)
				    DrawSectionTitle(titleTopPosition, titleRightPosition, titleBottomPosition, titleLeftPosition, titles1[1], 1, sectionBlock, textStyle, sections);
                
                if (titles1.Length > 0)
                    DrawSectionTitle(titleTopPosition, titleRightPosition, titleBottomPosition, titleLeftPosition, titles1[0], -1, sectionBlock, textStyle, sections);

            }
            else
            {
                // The area frame has no divider, so its whole title, with all its lines, is laid
                // out across the full column with position 0.
                DrawSectionTitle(titleTopPosition, titleRightPosition, titleBottomPosition, titleLeftPosition, properties.Title, 0, sectionBlock, textStyle, sections);
            }
		}

		/// <summary>
		/// Position -1 keeps the left half (vertical text) or top half (horizontal text) of the
		/// box, 1 keeps the right or bottom half, and 0 keeps the whole box.
		/// </summary>
		private void DrawSectionTitle(double top, double left, double bottom, double right, string title, int position, 
			CPGraphBlock sectionBlock, CPStyleLabel labelStyle, CPSections sections)
		{
            string[] titles1 = title.Split(new char[] { '\r', '\n' });
            titles1 = titles1.Where(x => !string.IsNullOrEmpty(x)).ToArray();

            if (position == -1)
			{
				if (this.Settings.RoadSettings.SectionSettings.FramesSettings.TitleOrientation == FrameTextOrientation.Vertical)
					right = (left + right) / 2;
				else
					bottom = (top + bottom) / 2;
			}
			else if (position == 1)
			{
				if (this.Settings.RoadSettings.SectionSettings.FramesSettings.TitleOrientation == FrameTextOrientation.Vertical)
					left = (left + right) / 2;
				else
					top = (top + bottom) / 2;
			}
            
            // The usable span is split into one more gap than there are lines, so the lines sit at
            // equal spacing with a gap at each end. With a span of 3 and two lines, the gap is 1
            // and the lines fall at 1 and 2 from the start; a single line is centred.
            double difference = (this.Settings.RoadSettings.SectionSettings.FramesSettings.TitleOrientation == FrameTextOrientation.Vertical) ? (right - left) : (top - bottom);
            difference = difference / (titles1.Length + 1);
            

			for (int i = 0; i < titles1.Length; i++)
			{
				if (this.Settings.RoadSettings.SectionSettings.FramesSettings.TitleOrientation == FrameTextOrientation.Vertical)
				{
					// Vertical titles are rotated a quarter turn and laid out left to right, each
					// centred on the box's vertical midpoint.
					var position1 = new CPPoint3D(left + ((i + 1) * difference), 0, (top + bottom) / 2);
					CPGraphLabel gl = CreateGraphLabel(sectionBlock.Layer, labelStyle, position1, titles1[i], Math.PI / 2, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor, TextAlignment.MiddleCenter, true);
					if (gl != null)
						sectionBlock.AddGraphObj(gl);
				}
				else
				{
					// Horizontal titles are laid out from the top down, each centred horizontally
					// in the box.
					var position1 = new CPPoint3D((left + right) / 2, 0, top - ((i + 1) * difference));
					CPGraphLabel gl = CreateGraphLabel(sectionBlock.Layer, labelStyle, position1, titles1[i], 0, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor, TextAlignment.MiddleCenter, true);
					if (gl != null)
						sectionBlock.AddGraphObj(gl);
				}
			}
		}

		/// <summary>
		/// Draws nothing when the stake has no natural-terrain profile or the profile has no
		/// points. The points are sorted before drawing.
		/// </summary>
		private void DrawSectionFrameTerrainElevation(CPGraphBlock sectionBlock, CPStake stake, CPSections sections, ref double minX, ref double maxX)
		{
			CPSectionProfile profile = stake.ProfileCollection.GetProfile(ProfileType.NaturalTerrain);
			if (profile == null || profile.Points.Count == 0) return;

			profile.SortPoints();
			DrawSectionFrameElevation(sectionBlock, CrossSectionFrameType.TerrainElevation, profile, sections, ref minX, ref maxX);
		}

		/// <summary>
		/// Unlike the terrain frame, only a missing profile is skipped here; a profile with no
		/// points is still passed on.
		/// </summary>
		private void DrawSectionFrameGradeElevation(CPGraphBlock sectionBlock, CPStake stake, CPSections sections, ref double minX, ref double maxX)
		{
			CPSectionProfile profile = stake.ProfileCollection.GetProfile(ProfileType.Project);
			if (profile == null) return;

			profile.SortPoints();
			DrawSectionFrameElevation(sectionBlock, CrossSectionFrameType.GradeElevation, profile, sections, ref minX, ref maxX);
		}

		/// <summary>
		/// For each profile point this draws a tick across the frame at the point's distance, with
		/// two labels rotated a quarter turn at mid-height: the elevation just to the right of the
		/// tick and the distance just to the left. Each point needs both Distance and Elevation,
		/// because reading Value of an empty nullable throws.
		/// </summary>
		private void _DrawSectionFrameElevation(CPGraphBlock sectionBlock, CrossSectionFrameType frameType, CPSectionProfile profile, CPSections sections)
		{
			CPFrameProperties properties = this.Settings.RoadSettings.SectionSettings.FramesSettings[frameType];

			double topPosition = frameTopPosition;
			double bottomPosition = frameTopPosition - properties.Height / sections.ScaleFactorZ;
			double textPosition = (topPosition + bottomPosition) / 2;

			CPStyleLabel textStyle = GetLabelStyle(GetSectionFrameStyleName(GraphDocStrings.Frame_value_style_prefix, frameType), properties.Font);
			CPStyleLine lineStyle = GetLineStyle(GetSectionFrameStyleName(GraphDocStrings.Frame_border_style_prefix, frameType), properties.Border);
			// Half a unit scaled into drawing coordinates, so the two labels sit on either side of
			// the tick; with ScaleFactorX 100 each label is moved 0.005 from the tick.
			double offset = 0.5 / sections.ScaleFactorX;

			foreach (CPSectionProfilePoint point in profile.Points)
			{
				sectionBlock.AddGraphObj(CreateGraphLine(sectionBlock.Layer, lineStyle, new CPPoint3D(point.Distance.Value, 0, topPosition), new CPPoint3D(point.Distance.Value, 0, bottomPosition), true, sections.ScaleFactorX, sections.ScaleFactorZ, false));
				string text = CPFormatter.FormatValue(point.Elevation.Value, properties.Precision);
				CPGraphLabel gl = CreateGraphLabel(sectionBlock.Layer, textStyle, new CPPoint3D(point.Distance.Value + offset, 0, textPosition), text, Math.PI / 2, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor, TextAlignment.TopCenter, true);
				if (gl != null)
					sectionBlock.AddGraphObj(gl);

				// The distance is formatted with the frame's elevation precision, so both labels
				// show the same number of decimals.
				text = CPFormatter.FormatValue(point.Distance.Value, properties.Precision);
				gl = CreateGraphLabel(sectionBlock.Layer, textStyle, new CPPoint3D(point.Distance.Value - offset, 0, textPosition), text, Math.PI / 2, null, false, sections.ScaleFactorX, sections.ScaleFactorZ, sections.DistortionFactor, TextAlignment.BottomCenter, true);
				if (gl != null)
					sectionBlock.AddGraphObj(gl);
			}

			// Moves the shared top position down by this frame's height, so the next frame in the
			// order is drawn directly below.
			this.frameTopPosition -= properties.Height / sections.ScaleFactorZ;
        }
			
        #endregion
    }
}

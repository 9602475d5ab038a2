/*
 * Lays out a road's vertical profile on paper sheets. Each sheet gets an elevation graduation axis
 * with ticks and labels, a background grid, and a stack of data rows (frames) below it;
 * separately, a circle plus station and elevation labels marks a vertical intersection point.
 * DrawProfileLines drives the per-sheet loop: it sets the shared frameTopPosition field from the
 * sheet's frame origin before drawing, then derives the sheet's BottomZ from that field
 * afterwards. Graduation and grid share GetFirstGridLine and the gridTopZ and graduationOrigin
 * fields, and convert paper-unit settings to world units through the alignment's PaperToWorld
 * factors. One frame-order entry can pack two frame types into one int, which splits that row's
 * border, title and stake markers into halves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using CPGraphic.Style;
using CPGraphic.Attribute;
using CPGraphic.Font;
using TortaTix.Roads.VerticalAlignment;
using SysaNix;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.CurveV;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads;
using TortaTix;
using TortaTix.Point;
using CPGraphic.Document.Settings;
using CPGraphic.Document;
using CPGraphic.Layer;

namespace CPGraphic.Document
{
    public partial class CPGraphDocRoad : CPGraphDoc
    {
        /// <summary>
        /// Marks one vertical intersection point with a white circle and two labels, the station
        /// and the elevation. The labels sit above the point when the grade rises into it and below
        /// when it falls.
        /// </summary>
        private void DrawPivInfo(CPObjectFilter filter, CPPiv pivPrev, CPGraphPiv piv, CPLayer pivLayer, CPStyleLine lineStyle, CPStyleLabel labelStyle, CPVAlignment vAlignment)
        {
            #region - Draws piv info -
            CPPoint3D centerPiv = new CPPoint3D(piv.Piv.Station, 0, piv.Piv.Elevation);
            CPPoint3D label1Center = new CPPoint3D(centerPiv);
            CPPoint3D label2Pos = null;
            CPPoint3D label3Pos = null;
            CPPoint3D label2Center = null;
            CPAttributeLabel mainLabelAttr = labelStyle.GetLabelAttribute(0);
            double textHeight = mainLabelAttr.Height;

            // A first point with no predecessor is treated as rising. Example with PaperToWorldZ
            // 0.5, text height 2.5 and elevation E: label3Pos = E+2, label2Pos = E+2.5,
            // label2Center = E+2.5+3.5*0.5 = E+4.25.
            if (pivPrev == null || piv.Piv.Elevation-pivPrev.Elevation > 0)
            {
                label3Pos = new CPPoint3D(piv.Piv.Station, 0, piv.Piv.Elevation + 4 * vAlignment.PaperToWorldZ);
                label2Pos = new CPPoint3D(piv.Piv.Station, 0, label3Pos.Z + 1 * vAlignment.PaperToWorldZ);
                label2Center = new CPPoint3D(piv.Piv.Station, 0, label2Pos.Z + (textHeight + 1) * vAlignment.PaperToWorldZ);
            }
            else
            {
                // Going downward, label2Pos is set back by the text height as well. The labels are
                // anchored at their bottom centre, so without this the text would grow up into the
                // point. Same numbers: E-2, E-3.75, E-5.5.
                label3Pos = new CPPoint3D(piv.Piv.Station, 0, piv.Piv.Elevation - 4 * vAlignment.PaperToWorldZ);
                label2Pos = new CPPoint3D(piv.Piv.Station, 0, label3Pos.Z - (1 + textHeight) * vAlignment.PaperToWorldZ);
                label2Center = new CPPoint3D(piv.Piv.Station, 0, label2Pos.Z - (1 + textHeight) * vAlignment.PaperToWorldZ);
            }
            // Offsets are applied in profile coordinates first; only then are all points mapped
            // onto the sheet layout.
            CalcPositionInSheetSet(ref label1Center);
            CalcPositionInSheetSet(ref centerPiv);
            CalcPositionInSheetSet(ref label3Pos);
            CalcPositionInSheetSet(ref label2Pos);
            CalcPositionInSheetSet(ref label2Center);
            CPPoint3DCollection verticalLine = new CPPoint3DCollection();
            verticalLine.Add(centerPiv); verticalLine.Add(label3Pos);
            // Circle size comes from settings divided by 1000 and scaled by CurrentScale, so it
            // keeps a fixed paper size at any drawing scale.
            double circleRadius = (this.Settings.RoadSettings.PihCircleSize / 1000) * CurrentScale;
            double z = label1Center.Z;
            // Y receives the distorted height measured from the graduation origin. Example: origin
            // Z 100, z 103, DistortFactor 10 gives Y = 130.
            label1Center.Y = ((z - this.graduationOrigin.Z) * vAlignment.DistortFactor) + this.graduationOrigin.Z;
            CPPoint3D arcStart = new CPPoint3D(label1Center, 0.0, circleRadius);
            CPPoint3D arcEnd = new CPPoint3D(arcStart);
            CPGraphArc pihCircle = new CPGraphArc(pivLayer, lineStyle, label1Center, arcStart, arcEnd, circleRadius, ArcSense.Clockwise, true, false);
            CPAttributeLine lineAttr = pihCircle.GetLineAttribute(0);
            // Overrides the line style's colour with white for this circle only: the colour flag
            // is raised and the attribute is stored back at index 0.
            lineAttr.Color = Color.White;
            lineAttr[AttributeLineFlagType.Color] = true;
            pihCircle.SetAttribute(lineAttr, 0);
            // The circle carries the PIV's reference and is added to the PIV graphic object, so
            // the two stay linked.
            pihCircle.Reference = piv.Reference;
            piv.AddGraphObj(pihCircle);
            // Elevation is printed with three decimals, e.g. 123.4567 becomes "123.457". Station
            // text follows the configured staking notation and the stakeout interval.
            string mainLabelInfo = String.Format("{0:0.000}", piv.Piv.Elevation);
            string label1Info = CPStakeFormatter.ToString(piv.Piv.Station, Settings.RoadSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
            // The station text goes at the outer position and the elevation text at the inner one,
            // nearer the point.
            CreateProfileGraphLabel(pivLayer, labelStyle, label2Center, label1Info, 0, piv, vAlignment.DistortFactor, true, false, TextAlignment.BottomCenter);
            CreateProfileGraphLabel(pivLayer, labelStyle, label2Pos, mainLabelInfo, 0, piv, vAlignment.DistortFactor, true, false, TextAlignment.BottomCenter);
            #endregion - draws piv info -
        }

        private void DrawProfileLines(CPObjectFilter filter, CPLayer profileLayer, CarriagewaySide side, double startProgressive, double endProgressive)
        {
            // The filter's main object must be a vertical alignment; any other type makes this
            // cast throw.
            CPVAlignment vertAlignment = (CPVAlignment)filter.MainObject;
            CPVerticalFramesSettings framesSettings = VerticalSettings.FramesSettings;
            List<int> frameOrder = framesSettings.FrameOrder;
            foreach (CPSheetInfo sheetInfo in listSheetInfo)
            {
                // frameTopPosition is document-wide state that the frame drawing methods read as
                // the top of the current row. It is reset for every sheet.
                frameTopPosition = sheetInfo.FrameOrigin.Z;
                // The grid is drawn only when graduation is enabled, because DrawGrid needs the
                // same origin and gridTopZ setup.
                if (VerticalSettings.DrawGraduation)
                {
                    DrawGraduation(profileLayer, sheetInfo, false, null, side, vertAlignment.DistortFactor, vertAlignment.PaperToWorldX, vertAlignment.PaperToWorldZ);
                    if (VerticalSettings.DrawGrid)
                    {
                        DrawGrid(profileLayer, sheetInfo, vertAlignment.DistortFactor, vertAlignment.PaperToWorldX, vertAlignment.PaperToWorldZ);
                    }
                }
                if (VerticalSettings.DrawFrames)
                {
                    DrawFrames(vertAlignment, profileLayer, sheetInfo, side, startProgressive, endProgressive);
                }
                if (VerticalSettings.DrawSheet)
                {
                    // BottomZ is computed from frameTopPosition as it stands after the frame
                    // calls, minus the configured sheet displacement converted to world height.
                    sheetInfo.BottomZ = frameTopPosition - VerticalSettings.SheetVDisplacement * vertAlignment.PaperToWorldZ;
                }
            }
        }

        /// <summary>
        /// Draws the elevation axis for one sheet: an L-shaped base line, plus ticks at regular
        /// heights. Longer ticks with labels appear at text intervals and shorter ticks at mark
        /// intervals. The drawHorizontalMarks, stakes and side parameters are not read.
        /// </summary>
        private void DrawGraduation(CPLayer profileLayer, CPSheetInfo sheetInfo, bool drawHorizontalMarks, CPStakeCollection stakes, CarriagewaySide side,
            double distortFactor, double mmToDistFactor, double mmToHeightFactor)
        {
            CPStyleLine graduationPrimaryLine = GetLineStyle(GraphDocStrings.Graduation_line_style, VerticalSettings.GraduationLine);

            // Three points: from the grid top down to the graduation origin, then right across the
            // sheet's progressive length.
            CPPoint3DCollection origin = new CPPoint3DCollection();
            origin.Add(new CPPoint3D(sheetInfo.GraduationOrigin.X, 0, gridTopZ));
            origin.Add(new CPPoint3D(sheetInfo.GraduationOrigin.X, 0, sheetInfo.GraduationOrigin.Z));
            origin.Add(new CPPoint3D(sheetInfo.GraduationOrigin.X + sheetInfo.FinalProgressive - sheetInfo.InitialProgressive, 0, sheetInfo.GraduationOrigin.Z));

            CreateProfileGraphPolyline(profileLayer, graduationPrimaryLine, origin, true, distortFactor, null, true);

            // Settings are in paper units and are scaled to world distance and height by the
            // alignment factors.
            double xInterval = VerticalSettings.GridInterval * mmToDistFactor;
            double zInterval = VerticalSettings.GridInterval * mmToHeightFactor;
            double initalX, initalZ;
            GetFirstGridLine(sheetInfo, out initalX, out initalZ, xInterval, zInterval);

            // Example: GridInterval 10, texts interval 5, mark interval 1 and height factor 0.1
            // give zInterval 1, text ticks every 5 and mark ticks every 1.
            double zLongIntervalForTxts = VerticalSettings.GridInterval * VerticalSettings.GraduationTextsInterval * mmToHeightFactor;
            double zLongIntervalForMarks = VerticalSettings.GridInterval * VerticalSettings.GraduationMarkInterval * mmToHeightFactor;
            double labelOffset = 5;
            CPStyleLabel graduationTextsStyle = GetLabelStyle(GraphDocStrings.Graduation_label_style, VerticalSettings.GraduationFont);
           
            // Pre-scan of the grid heights. If a height that is a multiple of the text interval
            // exists, firstLine becomes false and labels follow the normal rule. Otherwise
            // firstLine stays true and the last whole-number height seen becomes the fallback
            // label, so a short axis still gets one value.
            bool firstLine = true;
            double firstntvIntervalTxtPos = double.PositiveInfinity;

            for (double z = initalZ; z <= gridTopZ; z += zInterval)
            {
                // z accumulates by repeated addition, so the remainder is reduced to three
                // decimals by CPMath.Fix before comparing with zero.
                if (CPMath.Fix(z % zLongIntervalForTxts, 3) == 0)
                {
                    firstLine = false;
                    break;
                }
                var n = CPMath.Fix(z, 0);
                if (Math.Abs(n - z) < 0.0001)
                {
                    firstntvIntervalTxtPos = z;
                }
            }

            for (double z = initalZ; z <= gridTopZ; z += zInterval)
            {
                // Heights at or below the document's graduationOrigin are skipped, so nothing is
                // drawn on or under the base line. Continuing the example with origin 102.3: 102
                // is skipped, 103 and 104 get marks, 105 gets a label.
                if (z <= graduationOrigin.Z) continue;
                
                // A labelled tick is twice as long as a plain mark, reaching 2*labelOffset left of
                // the axis.
                if ((VerticalSettings.DrawGraduationTexts && CPMath.Fix(z % zLongIntervalForTxts, 3) == 0) || (firstLine && z == firstntvIntervalTxtPos))
                {
                    CreateProfileGraphLine(profileLayer, graduationPrimaryLine, new CPPoint3D(sheetInfo.GraduationOrigin.X, 0, z),
                        new CPPoint3D(sheetInfo.GraduationOrigin.X - 2 * labelOffset, 0, z), true, distortFactor, false);
                    string txt;
                    // Whole heights print without decimals ("105"); others print with two
                    // ("102.50").
                    if (CPMath.Fix(z, 3) == CPMath.Fix(z, 0))
                        txt = CPFormatter.FormatValue(z, 0);
                    else
                        txt = CPFormatter.FormatValue(z, 2);
                    // The label sits just above its tick, starting at the tick's left end and
                    // anchored bottom-left.
                    CPPoint3D labelPos = new CPPoint3D(sheetInfo.GraduationOrigin.X - 2 * labelOffset, 0, z + 0.1);
                    CreateProfileGraphLabel(profileLayer, graduationTextsStyle, labelPos, txt, 0, null, distortFactor, true, false, TextAlignment.BottomLeft);
                    firstLine = false;
                }
                else if (VerticalSettings.DrawGraduationMarks && CPMath.Fix(z % zLongIntervalForMarks, 3) == 0)
                {
                    // Mark-only tick, half the length of a labelled one.
                    CreateProfileGraphLine(profileLayer, graduationPrimaryLine, new CPPoint3D(sheetInfo.GraduationOrigin.X, 0, z),
                        new CPPoint3D(sheetInfo.GraduationOrigin.X - labelOffset, 0, z), true, distortFactor, false);
                }
            }
        }

        /// <summary>
        /// Fills the sheet's graph area with vertical lines at progressive steps and horizontal
        /// lines at height steps. Every master-interval line uses the master style when master
        /// lines are enabled.
        /// </summary>
        private void DrawGrid(CPLayer profileLayer, CPSheetInfo sheetInfo, double distortFactor, double mmToDistFactor, double mmToHeightFactor)
        {
            double xInterval = VerticalSettings.GridInterval * mmToDistFactor;
            double zInterval = VerticalSettings.GridInterval * mmToHeightFactor;
            double initalX, initalZ;
            GetFirstGridLine(sheetInfo, out initalX, out initalZ, xInterval, zInterval);

            CPStyleLine gridLine = GetLineStyle(GraphDocStrings.Grid_line_style, VerticalSettings.GridLine);
            CPStyleLine gridMasterLine = GetLineStyle(GraphDocStrings.Grid_master_line_style, VerticalSettings.GridMasterLine);
            double gridMasterInterval = VerticalSettings.GridMasterLineInterval * xInterval;
            CPStyleLine currentGridStyle;
            // Right edge of the graph. Example: origin X 1000 and progressives 0 to 230 give 1230.
            double maxGridX = sheetInfo.FinalProgressive - sheetInfo.InitialProgressive + sheetInfo.GraduationOrigin.X;

            for (double x = initalX; x <= maxGridX; x += xInterval)
            {
                // Lines left of the origin are skipped, and so is the origin itself, where the
                // graduation axis is already drawn.
                if (x >= sheetInfo.GraduationOrigin.X && x <= maxGridX && x != sheetInfo.GraduationOrigin.X)
                {
                    currentGridStyle = null;
                    // The master test uses absolute x, not x relative to the origin. Example:
                    // xInterval 10 and master interval 5 give master lines at 1050, 1100 and so
                    // on.
                    if (VerticalSettings.DrawGridMasterLines && CPMath.Fix((x % gridMasterInterval), 3) == 0)
                    {
                        currentGridStyle = gridMasterLine;
                    }
                    else
                    {
                        currentGridStyle = gridLine;
                    }
                    CreateProfileGraphLine(profileLayer, currentGridStyle, new CPPoint3D(x, 0, sheetInfo.GraduationOrigin.Z),
                        new CPPoint3D(x, 0, gridTopZ), true, distortFactor, false);
                }
            }
            // The master interval is recomputed for heights, since zInterval can differ from
            // xInterval.
            gridMasterInterval = VerticalSettings.GridMasterLineInterval * zInterval;

            for (double z = initalZ; z <= gridTopZ; z += zInterval)
            {
                // As on the axis, heights at or below the document's graduationOrigin are not
                // drawn.
                if (z <= graduationOrigin.Z) continue;
                
                {
                    currentGridStyle = null;
                    if (VerticalSettings.DrawGridMasterLines && CPMath.Fix((z % gridMasterInterval), 3) == 0)
                    {
                        currentGridStyle = gridMasterLine;
                    }
                    else
                    {
                        currentGridStyle = gridLine;
                    }
                    // Each horizontal line spans from the axis to the right edge of the sheet.
                    CreateProfileGraphLine(profileLayer, currentGridStyle, new CPPoint3D(sheetInfo.GraduationOrigin.X, 0, z),
                        new CPPoint3D(sheetInfo.GraduationOrigin.X + sheetInfo.FinalProgressive - sheetInfo.InitialProgressive, 0, z), true, distortFactor, false);
                }
            }
        }

        /// <summary>
        /// Rounds the origin down to the nearest interval multiple, so grid lines fall on whole
        /// multiples of the interval. Examples: 102.3 with interval 1 gives 102; -2.5 gives -3. The
        /// drawing loops step by these intervals, so the intervals must be positive.
        /// </summary>
        private void GetFirstGridLine(CPSheetInfo sheetInfo, out double firstGridX, out double firstGridZ, double xInterval, double zInterval)
        {
            firstGridX = Math.Floor(sheetInfo.GraduationOrigin.X / xInterval) * xInterval;
            firstGridZ = Math.Floor(sheetInfo.GraduationOrigin.Z / zInterval) * zInterval;
        }

        /// <summary>
        /// Builds a per-frame-type style name: the prefix, a space, and the frame's localised name.
        /// Border and title styles are then looked up or created per frame type.
        /// </summary>
        private string GetFrameStyleName(string prefix, VerticalFrameType frameType)
        {
            switch (frameType)
            {
                case VerticalFrameType.Name:
                    return prefix + " " + GraphDocStrings.Name;
                case VerticalFrameType.Progressive:
                    return prefix + " " + GraphDocStrings.Progressive;
                case VerticalFrameType.TerrainElevation:
                    return prefix + " " + GraphDocStrings.Terrain;
                case VerticalFrameType.GradeElevation:
                    return prefix + " " + GraphDocStrings.Grade;
                case VerticalFrameType.Alignment:
                    return prefix + " " + GraphDocStrings.Alignment;
                case VerticalFrameType.Horizontal:
                    return prefix + " " + GraphDocStrings.Horizontal;
                case VerticalFrameType.Vertical:
                    return prefix + " " + GraphDocStrings.Vertical;
                case VerticalFrameType.SuperElevation:
                    return prefix + " " + GraphDocStrings.Super_Elevation;
                case VerticalFrameType.Kilometers:
                    return prefix + " " + GraphDocStrings.Kilometers;
                case VerticalFrameType.DeltaH:
                    return prefix + " " + GraphDocStrings.Delta;
                default:
                    // A frame type that has no name mapping throws rather than produce an unnamed
                    // style.
                    throw new Exception("GetFrameStyleName: FrameType " + frameType.ToString() + " not implemented");
            }
        }

        /// <summary>
        /// Draws the data rows in the configured order. Only the first row draws its own top line;
        /// later rows take theirs from the bottom line of the row above.
        /// </summary>
        private void DrawFrames(CPVAlignment vAlignment, CPLayer profileLayer, CPSheetInfo sheetInfo, CarriagewaySide side,
            double startProgressive, double endProgressive)
        {
            bool firstFrame = true;
            List<int> frameOrder = VerticalSettings.FramesSettings.FrameOrder;
            foreach (int frameType in frameOrder)
            {
                DrawFrame(vAlignment, frameType, profileLayer, sheetInfo, firstFrame, side, startProgressive, endProgressive);
                firstFrame = false;
            }
        }

        /// <summary>
        /// Draws one data row: its border, its title, then its content as chosen by frame type.
        /// </summary>
        private void DrawFrame(CPVAlignment vAlignment, int frameType, CPLayer profileLayer, CPSheetInfo sheetInfo, bool firstFrame, 
            CarriagewaySide side, double startProgressive, double endProgressive)
        {
            // The low 16 bits hold the right (or only) type and the high 16 bits hold the left
            // type. Example: (3 << 16) | 2 gives right 2 and left 3. A zero high half means an
            // unsplit row, so a left type with value 0 cannot be encoded.
            VerticalFrameType rightFrameType = (VerticalFrameType)(frameType & 0xffff);
            VerticalFrameType leftFrameType = ((frameType & 0xffff0000) != 0) ? (VerticalFrameType)((frameType & 0xffff0000) >> 16) : rightFrameType;
            
            DrawFrameBorder(leftFrameType, rightFrameType, profileLayer, sheetInfo, firstFrame, vAlignment.DistortFactor);
            DrawFrameTitle(leftFrameType, rightFrameType, profileLayer, sheetInfo, vAlignment.DistortFactor);
            // These types draw values at stake positions. An unsplit row draws across full width
            // (position 0); a split row draws two halves (-1 left, 1 right).
            if (rightFrameType == VerticalFrameType.Name || rightFrameType == VerticalFrameType.Progressive || rightFrameType == VerticalFrameType.TerrainElevation
                || rightFrameType == VerticalFrameType.GradeElevation || rightFrameType == VerticalFrameType.DeltaH)
            {
                if (leftFrameType == rightFrameType)
                {
                    DrawFrameStakeMarker(vAlignment, rightFrameType, profileLayer, sheetInfo, side, VerticalSettings.FramesSettings[rightFrameType].Height, 0);
                }
                else
                {
                    // Both halves use the taller of the two heights, so they line up within one
                    // row.
                    double height = Math.Max(VerticalSettings.FramesSettings[leftFrameType].Height, VerticalSettings.FramesSettings[rightFrameType].Height);
                    DrawFrameStakeMarker(vAlignment, leftFrameType, profileLayer, sheetInfo, side, height, -1);
                    DrawFrameStakeMarker(vAlignment, rightFrameType, profileLayer, sheetInfo, side, height, 1);
                }
            }
            else if (rightFrameType == VerticalFrameType.Alignment)
            {
                // The remaining types are dispatched on the right type alone; for these, a
                // differing left type changes only the border and title.
                DrawFrameAlignment(vAlignment, profileLayer, sheetInfo);
            }
            else if (rightFrameType == VerticalFrameType.Horizontal)
            {
                DrawFrameHorizontal(vAlignment, profileLayer, sheetInfo);
            }
            else if (rightFrameType == VerticalFrameType.Vertical)
            {
                DrawFrameVertical(vAlignment, profileLayer, sheetInfo, side);
            }
            else if (rightFrameType == VerticalFrameType.SuperElevation)
            {
                DrawFrameSuperelevation(vAlignment, profileLayer, sheetInfo, side);
            }
            else if (rightFrameType == VerticalFrameType.Kilometers)
            {
                DrawFrameKilometer(vAlignment, profileLayer, sheetInfo, side, startProgressive, endProgressive);
            }
        }
        
        /// <summary>
        /// Draws one row's outline. The width runs from the left edge of the title column to the
        /// right end of the graph area; the height is the taller of the two frame heights below
        /// frameTopPosition.
        /// </summary>
        private void DrawFrameBorder(VerticalFrameType leftFrame, VerticalFrameType rightFrame, CPLayer layer, CPSheetInfo sheetInfo,
            bool firstFrame, double distortFactor)
        {
            // The border style always comes from the right frame's settings, even for a split row.
            string rowLineStyleName = GetFrameStyleName(GraphDocStrings.Frame_border_style_prefix, rightFrame);
            CPFrameProperties frameProperties = Settings.RoadSettings.VerticalSettings.FramesSettings[rightFrame];
            CPFrameProperties leftFrameProperties = frameProperties;
            if (leftFrame != rightFrame)
            {
                leftFrameProperties = Settings.RoadSettings.VerticalSettings.FramesSettings[leftFrame];
            }
            CPStyleLine rowLineStyle = GetLineStyle(rowLineStyleName, frameProperties.Border);
            // The title column extends TitleWidth to the left of the frame origin.
            double left = sheetInfo.FrameOrigin.X - VerticalSettings.FramesSettings.TitleWidth;
            double right = sheetInfo.GraduationOrigin.X + sheetInfo.FinalProgressive - sheetInfo.InitialProgressive;
            // Despite its name, topY is the row's bottom edge, since heights are subtracted from
            // the top position.
            double topY = frameTopPosition - Math.Max(leftFrameProperties.Height, frameProperties.Height);
            CPPoint3D startLine, endLine;
            // Top line only for the first row, so shared edges between rows are not drawn twice.
            if (firstFrame)
            {
                startLine = new CPPoint3D(left, 0, frameTopPosition);
                endLine = new CPPoint3D(right, 0, frameTopPosition);
                CreateProfileGraphLine(layer, rowLineStyle, startLine, endLine, false, distortFactor, false);
            }
            startLine = new CPPoint3D(left, 0, topY);
            endLine = new CPPoint3D(right, 0, topY);
            CreateProfileGraphLine(layer, rowLineStyle, startLine, endLine, false, distortFactor, false);

            startLine = new CPPoint3D(left, 0, frameTopPosition);
            endLine = new CPPoint3D(left, 0, topY);
            CreateProfileGraphLine(layer, rowLineStyle, startLine, endLine, false, distortFactor, false);

            // Separator between the title column and the data area.
            startLine = new CPPoint3D(sheetInfo.FrameOrigin.X, 0, frameTopPosition);
            endLine = new CPPoint3D(sheetInfo.FrameOrigin.X, 0, topY);
            CreateProfileGraphLine(layer, rowLineStyle, startLine, endLine, false, distortFactor, false);

            // A split row divides its title column: down the middle for vertical titles, across
            // the middle for horizontal ones. This matches the halves used by DrawTitle.
            if (leftFrame != rightFrame)
            {
                double middle;
                if (VerticalSettings.FramesSettings.TitleOrientation == FrameTextOrientation.Vertical)
                {
                    middle = sheetInfo.FrameOrigin.X - (VerticalSettings.FramesSettings.TitleWidth / 2);
                    startLine = new CPPoint3D(middle, 0, frameTopPosition);
                    endLine = new CPPoint3D(middle, 0, topY);
                }
                else
                {
                    middle = (frameTopPosition + topY) / 2;
                    startLine = new CPPoint3D(left, 0, middle);
                    endLine = new CPPoint3D(sheetInfo.FrameOrigin.X, 0, middle);
                }
                CreateProfileGraphLine(layer, rowLineStyle, startLine, endLine, false, distortFactor, false);
            }
        }

        /// <summary>
        /// Writes the row title inside the title column, using each frame's own title font. For a
        /// split row, each half uses its own frame's title and style.
        /// </summary>
        private void DrawFrameTitle(VerticalFrameType leftFrame, VerticalFrameType rightFrame, CPLayer profileLayer, CPSheetInfo sheetInfo, double distortfactor)
        {
            CPFrameProperties frameProperties = Settings.RoadSettings.VerticalSettings.FramesSettings[rightFrame];
            CPStyleLabel labelStyle = GetLabelStyle(GetFrameStyleName(GraphDocStrings.Frame_title_style_prefix, rightFrame), frameProperties.TitleFont);
            CPFrameProperties leftFrameProperties = frameProperties;
            CPStyleLabel leftLabelStyle = null;
            if (leftFrame != rightFrame)
            {
                leftFrameProperties = Settings.RoadSettings.VerticalSettings.FramesSettings[leftFrame];
                leftLabelStyle = GetLabelStyle(GetFrameStyleName(GraphDocStrings.Frame_title_style_prefix, leftFrame), leftFrameProperties.TitleFont);
            }

            List<string> title = new List<string>();
            title.Add(frameProperties.Title);

            double top = frameTopPosition;
            // Uses the same bounds as DrawFrameBorder, so the text centres inside the drawn cell.
            double bottom = frameTopPosition - Math.Max(leftFrameProperties.Height, frameProperties.Height);
            double left = sheetInfo.FrameOrigin.X - VerticalSettings.FramesSettings.TitleWidth;
            double right = sheetInfo.FrameOrigin.X;

            if (leftFrame == rightFrame)
            {
                DrawTitle(top, left, bottom, right, frameProperties.Title, 0, profileLayer, labelStyle, distortfactor);
            }
            else
            {
                DrawTitle(top, left, bottom, right, leftFrameProperties.Title, -1, profileLayer, leftLabelStyle, distortfactor);
                DrawTitle(top, left, bottom, right, frameProperties.Title, 1, profileLayer, labelStyle, distortfactor);
            }
            
            return;
        }
        /// <summary>
        /// Spreads the title's lines evenly across the cell. Position -1 or 1 first narrows the
        /// cell to one half; any other value keeps the whole cell.
        /// </summary>
        private void DrawTitle(double top, double left, double bottom, double right, string title, int position, CPLayer profileLayer, CPStyleLabel labelStyle, double distortFactor)
        {
            // Splitting on CR and LF separately leaves an empty entry for each CRLF, so empty
            // entries are dropped. An empty title draws nothing, and a null title throws.
            string[] lines = title.Split('\r', '\n');
            lines = lines.Where(x => !string.IsNullOrEmpty(x)).ToArray();

            // Position -1 takes the left half for vertical titles or the top half for horizontal
            // ones; position 1 takes the other half.
            if (position == -1)
            {
                if (VerticalSettings.FramesSettings.TitleOrientation == FrameTextOrientation.Vertical)
                {
                    right = (left + right) / 2;
                }
                else
                {
                    bottom = (top + bottom) / 2;
                }
            }
            else if (position == 1)
            {
                if (VerticalSettings.FramesSettings.TitleOrientation == FrameTextOrientation.Vertical)
                {
                    left = (left + right) / 2;
                }
                else
                {
                    top = (top + bottom) / 2;
                }
            }

            // The spacing divides the cell into lines+1 gaps. Example: horizontal cell from 100 to
            // 88 with two lines gives a guide of 4, placing lines at 96 and 92.
            double guide = ((VerticalSettings.FramesSettings.TitleOrientation == FrameTextOrientation.Vertical) ? 
                (right - left) : (top - bottom)) / (lines.Length + 1);
            for (int addition = 0; addition < lines.Length; addition++)
            {
                if (VerticalSettings.FramesSettings.TitleOrientation == FrameTextOrientation.Vertical)
                {
                    // Vertical titles are rotated a quarter turn and stacked left to right, each
                    // centred in height.
                    CPPoint3D pos = new CPPoint3D(left + ((addition + 1) * guide), 0, (top + bottom) / 2);
                    CreateProfileGraphLabel(profileLayer, labelStyle, pos, lines[addition],
                        (Math.PI / 2), null, distortFactor, false, false, TextAlignment.MiddleCenter);
                }
                else
                {
                    // Horizontal titles are centred in width and stacked from the top down.
                    CPPoint3D pos = new CPPoint3D((left + right) / 2, 0, top - ((addition + 1) * guide));
                    CreateProfileGraphLabel(profileLayer, labelStyle, pos, lines[addition], 0, null, distortFactor, false, false, TextAlignment.MiddleCenter);
                }
            }

        }
    }
}

/*
 * Draws the labelled bands (frames) that sit under a road longitudinal profile sheet: stake
 * markers and values, a schematic of the horizontal alignment, horizontal notable points and
 * vertical curves. Every band method reads the shared field frameTopPosition as the top of its
 * band and, when it consumes the band, moves it down by the band height, so the call order sets
 * the top-to-bottom stacking. Horizontal positions are mapped from road progressive to sheet X by
 * subtracting the sheet's initial progressive and adding the graduation origin X. Only items whose
 * progressive falls inside the sheet's initial to final range are drawn. Styles are looked up by a
 * per-frame-type name built from a shared style prefix.
 */
using System;
using System.Collections.Generic;
using TortaTix;
using TortaTix.Point;
using TortaTix.Roads;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.VerticalAlignment;
using CPGraphic.Document.Settings;
using CPGraphic.Font;
using CPGraphic.GraphObject;
using CPGraphic.Layer;
using CPGraphic.Style;
using CPGraphic.Symbol;
using SysaNix;

namespace CPGraphic.Document
{
    public partial class CPGraphDocRoad : CPGraphDoc
    {
        /// <summary>
        /// Draws one stake-based band: for each stake on the sheet, an optional vertical marker and
        /// a label whose text depends on frameType. position 0 and 1 draw markers and consume the
        /// band; any other value (such as -1) only places labels and leaves frameTopPosition
        /// unchanged. The height parameter, not the frame's own Height setting, sets the band size.
        /// </summary>
        private void DrawFrameStakeMarker(CPVAlignment vAlignment, VerticalFrameType frameType, CPLayer profileLayer, CPSheetInfo sheetInfo, CarriagewaySide side, double height, int position)
        {
            double paperHeight = height;

            CPFrameProperties frame = VerticalSettings.FramesSettings[frameType];

            CPStyleLine markerLineStyle = null;

            // Only positions 0 and 1 get a marker style; for other positions markerLineStyle stays
            // null, so the loop below skips all marker lines.
            if (position == 0 || position == 1)
            {
                string markerStyleName = GetFrameStyleName(GraphDocStrings.Frame_marker_style, frameType);
                markerLineStyle= GetLineStyle(markerStyleName, frame.Marker);

            }
            string labelStyleName = GetFrameStyleName(GraphDocStrings.Frame_label_style, frameType);
            CPStyleLabel styleLabel = GetLabelStyle(labelStyleName, frame.Font);

            // The band spans from frameTopPosition down to bottom; labels are anchored relative to
            // bottom, and horizontal Name labels use the midpoint of the two.
            double bottom = (frameTopPosition - paperHeight);
            // Defaults apply to text rotated a quarter turn (angle PI/2) and anchored bottom-left.
            // Horizontal Name text instead uses angle 0 with centre, right or left alignment
            // depending on position.
            TextAlignment textAlignWorld = TextAlignment.BottomLeft;
            double angle = Math.PI / 2;
           
            if (position == 0)
            {
                if (frameType == VerticalFrameType.Progressive)
                {
                    textAlignWorld = TextAlignment.TopLeft;
                }
                else if (frameType == VerticalFrameType.Name && frame.TextOrientation == FrameTextOrientation.Horizontal)
                {
                    textAlignWorld = TextAlignment.MiddleCenter;
                    angle = 0;
                }
            }
            else if (position == -1)
            {
                if (frameType == VerticalFrameType.Name && frame.TextOrientation == FrameTextOrientation.Horizontal)
                {
                    textAlignWorld = TextAlignment.MiddleRight;
                    angle = 0;
                }
            }
            else
            {
                if (frameType == VerticalFrameType.Name && frame.TextOrientation == FrameTextOrientation.Horizontal)
                {
                    textAlignWorld = TextAlignment.MiddleLeft;
                    angle = 0;
                }
                else
                    textAlignWorld = TextAlignment.TopLeft;
            }
            // Stakes are checked one by one with no early exit, so their order does not matter
            // here.
            CPStakeCollection stakes = vAlignment.Stakeout.GetStakes();
            for (int j = 0; j < stakes.Count; j++)
            {
                CPStake stake = stakes[j];
                // Both ends of the range are inclusive, so a stake exactly on the initial or final
                // progressive is drawn.
                if (stake.Progressive >= sheetInfo.InitialProgressive && stake.Progressive <= sheetInfo.FinalProgressive)
                {
                    // Example: initial progressive 1000, graduation origin X 50 and stake
                    // progressive 1020 give pos = 1020 - 1000 + 50 = 70.
                    double pos = stake.Progressive.Value - sheetInfo.InitialProgressive + sheetInfo.GraduationOrigin.X;
                    if (markerLineStyle != null)
                    {
                        
                        // Horizontal Name text at position 0 sits centred in the band, so only
                        // 1-unit ticks are drawn down from the top and up from the bottom; this
                        // keeps the full-height line from crossing the text.
                        if (frameType == VerticalFrameType.Name && frame.TextOrientation == FrameTextOrientation.Horizontal  && position == 0)
                        {
                            CreateProfileGraphLine(profileLayer, markerLineStyle, new CPPoint3D(pos, 0, frameTopPosition), new CPPoint3D(pos, 0, frameTopPosition - 1), false, vAlignment.DistortFactor, false,null, true);
                            CreateProfileGraphLine(profileLayer, markerLineStyle, new CPPoint3D(pos, 0, bottom), new CPPoint3D(pos, 0, bottom + 1), false, vAlignment.DistortFactor, false, null, true);
                        }
                        else
                        {
                            CreateProfileGraphLine(profileLayer, markerLineStyle, new CPPoint3D(pos, 0, frameTopPosition), new CPPoint3D(pos, 0, bottom), false, vAlignment.DistortFactor, false,null, true);
                        }
                    }

                    // Frame types not handled below leave val empty, and an empty label is still
                    // created.
                    string val = "";

                    if (frameType == VerticalFrameType.Name)
                    {
                        val = CPStakeFormatter.ToString(stake.Progressive.Value, Settings.RoadSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
                    }
                    else if (frameType == VerticalFrameType.Progressive)
                    {
                        val = CPFormatter.FormatValue( stake.Progressive.Value, frame.Precision);
                    }
                    else if (frameType == VerticalFrameType.TerrainElevation)
                    {
                        val = CPFormatter.FormatValue(stake.Position.Z, frame.Precision);
                    }
                    else if (frameType == VerticalFrameType.GradeElevation)
                    {
                        // Grade elevation is taken on the given carriageway side. When it returns
                        // null, the label text stays empty.
                        double? d = vAlignment.GetGradeElevationAt( stake.Progressive.Value,side);
                        if (d != null)
                        {
                            val = CPFormatter.FormatValue(d.Value, frame.Precision);
                        }
                    }
                    else if (frameType == VerticalFrameType.DeltaH)
                    {
                        // The value is grade elevation minus the stake's terrain Z. Example: grade
                        // 102.40 and terrain 101.90 give 0.5, formatted to frame.Precision.
                        double? d = vAlignment.GetGradeElevationAt( stake.Progressive.Value,side);
                        if (d != null)
                        {
                            val = CPFormatter.FormatValue(d.Value - stake.Position.Z, frame.Precision);
                        }
                    }
                    // Starts half a unit above the band bottom. Rotated text is then shifted half
                    // a unit in X, so bottom-anchored text ends left of the marker and
                    // top-anchored text ends right of it. Horizontal Name text is moved to
                    // mid-band instead.
                    CPPoint3D textPoint = new CPPoint3D(pos, 0, bottom + 0.5);
                    if (frameType == VerticalFrameType.Name && frame.TextOrientation == FrameTextOrientation.Horizontal) 
                        textPoint.Z = (frameTopPosition + bottom) / 2;
                    else if ((textAlignWorld & TextAlignment.Bottom) != 0)
                        textPoint.X -= 0.5;
                    else if ((textAlignWorld & TextAlignment.Top) != 0)
                        textPoint.X += 0.5;

                    CreateProfileGraphLabel(profileLayer, styleLabel, textPoint, val, angle, null, vAlignment.DistortFactor,false,false,textAlignWorld);
                }
            }
            // Must match the condition that created the marker style, so that only marker-drawing
            // positions advance the band top.
            if (position == 0 || position == 1)
            {
                frameTopPosition -= height;
            }
        }
        /// <summary>
        /// Draws the horizontal-alignment band as a schematic polyline around the band's
        /// mid-height. Tangents lie on the mid line, circular arcs are offset up or down, and
        /// spirals ramp between them. Curve parameters and transition marks are placed according to
        /// frame.DrawHorizontalNotables. The band is always consumed.
        /// </summary>
        private void DrawFrameAlignment(CPVAlignment vAlignment, CPLayer profileLayer, CPSheetInfo sheetInfo)
        {
            CPFrameProperties frame = VerticalSettings.FramesSettings[VerticalFrameType.Alignment];

            double paperHeight = frame.Height;
            double bottom = (frameTopPosition - paperHeight);
       
            string labelStyleName = GetFrameStyleName(GraphDocStrings.Frame_label_style, VerticalFrameType.Alignment);
            CPStyleLabel styleLabel = GetLabelStyle(labelStyleName, frame.Font);

            // halfHeight is the band's mid line. The schematic heights from GetHAlignmentInfo (0
            // or ±3) are added to it below.
            double halfHeight = (frameTopPosition + bottom) / 2;
            List<CPAlignmentInfo> list = GetHAlignmentInfo();

            // Collects every polyline vertex across all segments so the whole schematic is drawn
            // as one polyline after the loop.
            CPPoint3DCollection col = new CPPoint3DCollection();
            for (int i = 0; i < list.Count; i++)
            {
                CPAlignmentInfo info = list[i];

                // chequeamos si esta dentro de las progresivas que me interesan
                if (info.PtEnd.X < sheetInfo.InitialProgressive || info.PtStart.X > sheetInfo.FinalProgressive)
                    continue;


                double startProg = info.PtStart.X;
                double startHeight = info.PtStart.Z;
                double endProg = info.PtEnd.X;
                double endHeight = info.PtEnd.Z;
                double L = info.L;

                // si esta comenzando la flecha en una progresiva menor que la inicial hay que acortarla para empezar en la inicial
                if (sheetInfo.InitialProgressive > info.PtStart.X && sheetInfo.InitialProgressive < info.PtEnd.X)
                {
                    startProg = sheetInfo.InitialProgressive;
                    // Linear interpolation of the schematic height at the initial progressive.
                    // Example: start X 100 Z 0, end X 160 Z 3 and initial 130 give 0 + 3/60*30 =
                    // 1.5, and L becomes 160 - 130 = 30.
                    startHeight = startHeight + (info.PtEnd.Z - info.PtStart.Z) / (info.PtEnd.X - info.PtStart.X) * (sheetInfo.InitialProgressive - info.PtStart.X);
                    L = info.PtEnd.X - sheetInfo.InitialProgressive;
                }
                // si esta acabando la flecha en una progresiva mayor a la final hay que acortarla para acabar en la final
                if (info.PtEnd.X > sheetInfo.FinalProgressive)
                {
                    endProg = sheetInfo.FinalProgressive;
                    // Interpolation starts from the possibly clipped startHeight and startProg.
                    // Continuing the example with final 150 gives 1.5 + 3/60*(150 - 130) = 2.5 and
                    // L = 20. It must run after the start clip so both ends stay on the same line.
                    endHeight = startHeight + (info.PtEnd.Z - info.PtStart.Z) / (info.PtEnd.X - info.PtStart.X) * (sheetInfo.FinalProgressive - startProg);
                    L = sheetInfo.FinalProgressive - startProg;
                }

                // From here on, startHeight and endHeight are absolute sheet heights, so the
                // comparisons with halfHeight below test which side of the mid line a point is on.
                startHeight += halfHeight;
                endHeight += halfHeight;
                CPPoint3D ptStart = new CPPoint3D(startProg - sheetInfo.InitialProgressive + sheetInfo.GraduationOrigin.X, 0, startHeight);
                CPPoint3D ptEnd = new CPPoint3D(endProg - sheetInfo.InitialProgressive + sheetInfo.GraduationOrigin.X, 0, endHeight);

                // The start vertex is skipped when it lies within 0.001 of the collection's first
                // point.
                if (col.Count == 0 || col[0].GetDistance(ptStart) > 0.001) 
                    col.Add(ptStart);

                col.Add(ptEnd);

                // Labels are centred horizontally on the clipped segment drawn on the sheet.
                double textPos = (ptStart.X + ptEnd.X) /2;

                // Without notables, the curve parameter (R for arcs, A for spirals) goes 1 unit
                // under the band top, and the length L (clipped to the sheet) goes 1 unit above
                // the band bottom.
                if (!frame.DrawHorizontalNotables)
                {
                    if (info.CurveHType == CurveHType.Circular)
                    {
                        string txtR = GraphDocStrings.R+CPFormatter.FormatValue(info.R,3);
                        CreateProfileGraphLabel(profileLayer, styleLabel, new CPPoint3D(textPos,0,frameTopPosition-1), txtR, 0, null, vAlignment.DistortFactor, false, false, TextAlignment.TopCenter);
                    }
                    if (info.CurveHType == CurveHType.IncomingSpiral || info.CurveHType == CurveHType.OutgoingSpiral || info.CurveHType == CurveHType.MiddleSpiral)
                    {
                        string txtA = GraphDocStrings.A+CPFormatter.FormatValue(info.A, 3);
                        CreateProfileGraphLabel(profileLayer, styleLabel, new CPPoint3D(textPos, 0, frameTopPosition - 1), txtA, 0, null, vAlignment.DistortFactor, false, false, TextAlignment.TopCenter);
                    }
                    string txtL = GraphDocStrings.L+CPFormatter.FormatValue(L, 3);
                    CreateProfileGraphLabel(profileLayer, styleLabel, new CPPoint3D(textPos, 0, bottom + 1), txtL, 0, null, vAlignment.DistortFactor, false, false, TextAlignment.BottomCenter);
                }
                else
                {
                    // With notables, labels follow the schematic. Tangent text goes under the mid
                    // line, R goes on the side of the arc away from the mid line, and spiral
                    // lengths run along the sloped segment.
                    if (info.CurveHType == CurveHType.Tangent)
                    {
                        CreateProfileGraphLabel(profileLayer, styleLabel, new CPPoint3D(textPos, 0, halfHeight - 1), GraphDocStrings.Tangent, 0, null, vAlignment.DistortFactor, false, false, TextAlignment.TopCenter);
                    }
                    else if (info.CurveHType == CurveHType.Circular)
                    {
                        string txtR = GraphDocStrings.R + CPFormatter.FormatValue(info.R, 3);
                        // A right-hand arc sits below the mid line, so its radius is placed above
                        // it with bottom alignment; otherwise it is placed below with top
                        // alignment.
                        if (startHeight < halfHeight)
                            CreateProfileGraphLabel(profileLayer, styleLabel, new CPPoint3D(textPos, 0, startHeight+1), txtR, 0, null, vAlignment.DistortFactor, false, false, TextAlignment.BottomCenter);
                        else
                            CreateProfileGraphLabel(profileLayer, styleLabel, new CPPoint3D(textPos, 0, startHeight-1), txtR, 0, null, vAlignment.DistortFactor, false, false, TextAlignment.TopCenter);
                    }
                    else if (info.CurveHType != CurveHType.EndPoint)
                    {
                        string txtL = GraphDocStrings.L+CPFormatter.FormatValue(info.L, 3);
                        // Estimated text width is the style's per-character width times the
                        // character count. It uses info.L, the full segment length, not the
                        // clipped one.
                        double txtLength = styleLabel.LabelWidth*txtL.Length;
                        // txtPos is half the horizontal space left after the text, and txtHeight
                        // is the schematic rise at that distance. Example: span 60, text width 20
                        // and rise 3 give txtPos 20 and txtHeight 20*3/60 = 1, before the ±1
                        // offset.
                        double txtPos = (endProg - startProg - txtLength)/2;
                        double txtHeight = (txtPos*(endHeight-startHeight))/(endProg-startProg);
                        // A segment starting on the mid line climbs or drops away from it, so the
                        // label is anchored from the start point. Otherwise it is anchored back
                        // from the end point, which lies on the mid line for spirals returning to
                        // it.
                        if (startHeight == halfHeight)
                        {
                            if (endHeight > halfHeight)
                                txtHeight = txtHeight - 1;
                            else
                                txtHeight = txtHeight + 1;
                            CreateProfileGraphLabel(profileLayer, styleLabel, new CPPoint3D(ptStart.X+txtPos, 0, ptStart.Z+txtHeight), txtL, 0, null, vAlignment.DistortFactor, false, false, (endHeight > halfHeight ? TextAlignment.BottomLeft : TextAlignment.BottomRight));
                        }
                        else
                        {
                            if (startHeight > halfHeight)
                                txtHeight = txtHeight + 1;
                            else
                                txtHeight = txtHeight - 1;
                            CreateProfileGraphLabel(profileLayer, styleLabel, new CPPoint3D(ptEnd.X-txtPos, 0, ptEnd.Z-txtHeight), txtL, 0, null, vAlignment.DistortFactor, false, false, (startHeight > halfHeight ? TextAlignment.TopLeft : TextAlignment.TopRight));
                        }
                    }
                    // Transition marks are drawn only where the segment really starts on this
                    // sheet (not clipped) and a previous segment exists to name the transition.
                    if (startProg == info.PtStart.X && i > 0)
                    {
                        CPPoint3D ptMarker = new CPPoint3D(ptStart);
                        CurveHType actualCurveType = info.CurveHType;
                        CurveHType prevCurveType = list[i-1].CurveHType;
                        // A circular arc starts offset from the mid line, but a tangent-to-arc
                        // mark is placed on the mid line where the tangent ends.
                        if (actualCurveType == CurveHType.Circular && prevCurveType == CurveHType.Tangent)
                            ptMarker.Z = halfHeight;
                        DrawAlignmentFrameMarks(ptMarker, profileLayer, prevCurveType, actualCurveType);
                    }
                }
            }
            string markerStyleName = GetFrameStyleName(GraphDocStrings.Frame_marker_style, VerticalFrameType.Alignment);
            CPStyleLine line = GetLineStyle(markerStyleName, frame.Marker);
            
            // The schematic line uses the band's marker style and is made non-selectable.
            CPGraphPolyline polyline = CreateProfileGraphPolyline(profileLayer, line, col, false, vAlignment.DistortFactor, null, true);
            polyline.IsSelectable = false;

            frameTopPosition = bottom;
        }


        /// <summary>
        /// Builds one schematic entry per horizontal curve except the last one in
        /// HAlignment.Curves. PtStart.X and PtEnd.X are progressives, and Z is a schematic offset:
        /// 0 on the mid line, -h for right-hand curves and +h for left-hand curves. An entry is
        /// added before the switch, so a curve type not handled there keeps the default field
        /// values.
        /// </summary>
        private List<CPAlignmentInfo> GetHAlignmentInfo()
        {
            // h is the schematic offset in sheet units, shared by arcs and the curved ends of
            // spirals.
            double h = 3;
            List<CPAlignmentInfo> infos = new List<CPAlignmentInfo>();
            for (int i = 0; i < HAlignment.Curves.Count - 1; i++)
            {
                CPAlignmentInfo info = new CPAlignmentInfo();
                infos.Add(info);

                CPCurveH curve = HAlignment.Curves[i];
                switch (curve.CurveType)
                {
                    case CurveHType.Tangent:
                        CPCurveHTangent tangent = curve as CPCurveHTangent;
                        info.CurveHType = CurveHType.Tangent;
                        info.L = tangent.Length;
                        info.PtStart = new CPPoint3D(tangent.StartProgressive, 0, 0);
                        info.PtEnd = new CPPoint3D(tangent.StartProgressive+tangent.Length,0,0);
                        break;
                    case CurveHType.Circular:
                        CPCurveHCircular circ = curve as CPCurveHCircular;
                        info.CurveHType = CurveHType.Circular;
                        info.L = circ.Length;
                        info.R = circ.Radius;
                        double pos = circ.CurveSense == CurveHSense.Right ? -h : h;
                        info.PtStart = new CPPoint3D(circ.StartProgressive, 0, pos);
                        info.PtEnd = new CPPoint3D(circ.StartProgressive + circ.Length, 0, pos);
                        break;
                    case CurveHType.IncomingSpiral:
                    case CurveHType.OutgoingSpiral:
                        CPCurveHSpiral clot = curve as CPCurveHSpiral;
                        // Both incoming and outgoing spirals are stored with type IncomingSpiral;
                        // the branch below uses the original curve.CurveType to decide which end
                        // is offset.
                        info.CurveHType = CurveHType.IncomingSpiral;
                        info.L = clot.Length;
                        info.A = clot.A;
                        // An incoming spiral ramps from the mid line to the arc side; an outgoing
                        // spiral ramps from the arc side back to the mid line.
                        if (curve.CurveType == CurveHType.IncomingSpiral)
                        {
                            info.PtStart = new CPPoint3D(clot.StartProgressive, 0, 0);
                            pos = clot.CurveSense == CurveHSense.Right ? -h : h;
                            info.PtEnd = new CPPoint3D(clot.StartProgressive + clot.Length, 0, pos);
                        }
                        else
                        {
                            if (clot.CurveSense == CurveHSense.Right)
                                info.PtStart = new CPPoint3D(clot.StartProgressive, 0, -h);
                            else
                                info.PtStart = new CPPoint3D(clot.StartProgressive, 0, h);
                            info.PtEnd = new CPPoint3D(clot.StartProgressive + clot.Length, 0, 0);
                        }
                        break;
                    case CurveHType.MiddleSpiral:
                        // A middle spiral is laid out like an outgoing one: offset at its start
                        // and back on the mid line at its end.
                        CPCurveHSpiral clot2 = curve as CPCurveHSpiral;
                        info.CurveHType = CurveHType.MiddleSpiral;
                        info.L = clot2.Length;
                        info.A = clot2.A;
                        if (clot2.CurveSense == CurveHSense.Right)
                            info.PtStart = new CPPoint3D(clot2.StartProgressive, 0, -h);
                        else
                            info.PtStart = new CPPoint3D(clot2.StartProgressive, 0, h);
                        info.PtEnd = new CPPoint3D(clot2.StartProgressive + clot2.Length, 0, 0);
                        break;
                }
            }
            return infos;
        }

        /// <summary>
        /// Places a symbol point at a curve transition, named with two letters taken from the
        /// previous and current curve types. Spirals of all three kinds map to the same letter, and
        /// a type not listed adds nothing, so the name can be one letter or empty.
        /// </summary>
        private void DrawAlignmentFrameMarks(CPPoint3D point, CPLayer layer, CurveHType previousCurveType, CurveHType curveType)
        {
            CPFrameProperties frame = VerticalSettings.FramesSettings[VerticalFrameType.Alignment];
            // The symbol is looked up by a fixed identifier in the drawing's symbol collection.
            CPSymbol symbol = Settings.DrawingSettings.SymbolCollection.Get(new Guid("9005d5f2-d227-41ec-a81a-0204dcef9888"));

            CPPointProperties pointProperty = new CPPointProperties(symbol,frame.HorizontaNotablesColor,1,true,false,false);
            pointProperty.NameAttributeFont.Face = frame.Font.Face;
            pointProperty.NameAttributeFont.Color = frame.Font.Color;
            pointProperty.NameAttributeFont.XDisplacement = 0;
            // The name text is drawn 1 unit above the symbol and centred on it.
            pointProperty.NameAttributeFont.YDisplacement = 1;
            pointProperty.NameAttributeFont.Alignment = TextAlignment.BottomCenter;

            string markerStyleName = GetFrameStyleName(GraphDocStrings.Frame_marker_style, VerticalFrameType.Alignment);
            CPStylePoint stylePoint = GetPointStyle(markerStyleName, pointProperty);

            string str = "";
            switch (previousCurveType)
            {
                case CurveHType.Tangent:
                    str += GraphDocStrings.T;
                    break;
                case CurveHType.Circular:
                    str += GraphDocStrings.C;
                    break;
                case CurveHType.MiddleSpiral:
                case CurveHType.IncomingSpiral:
                case CurveHType.OutgoingSpiral:
                    str += GraphDocStrings.S;
                    break;
            }
            switch (curveType)
            {
                case CurveHType.Tangent:
                    str += GraphDocStrings.T;
                    break;
                case CurveHType.Circular:
                    str += GraphDocStrings.C;
                    break;
                case CurveHType.MiddleSpiral:
                case CurveHType.IncomingSpiral:
                case CurveHType.OutgoingSpiral:
                    str += GraphDocStrings.S;
                    break;
            }
            CreatePoint(layer, stylePoint, point, str,false);
        }


        /// <summary>
        /// Draws the horizontal-notables band: a full-height separator at each notable horizontal
        /// stake on the sheet, with two rotated labels on either side of it. The band is always
        /// consumed.
        /// </summary>
        private void DrawFrameHorizontal(CPVAlignment vAlignment, CPLayer profileLayer, CPSheetInfo sheetInfo)
        {
            CPFrameProperties frame = VerticalSettings.FramesSettings[VerticalFrameType.Horizontal];

            double paperHeight = frame.Height;
            double bottom = (frameTopPosition - paperHeight);

            // estilo para las lineas que separan los diferentes textos
            string markerStyleName = GetFrameStyleName(GraphDocStrings.Frame_marker_style, VerticalFrameType.Horizontal);
            CPStyleLine lineStyle = GetLineStyle(markerStyleName, frame.Marker);

            string labelStyleName = GetFrameStyleName(GraphDocStrings.Frame_label_style, VerticalFrameType.Horizontal);
            CPStyleLabel styleSmall = GetLabelStyle(labelStyleName, frame.Font);

            CPStakeCollection stakes = vAlignment.Stakeout.GetStakes();
            foreach (CPStake stake in stakes)
            {
                // Only stakes marked as horizontal notables are drawn, whatever type filter the
                // Guid.Empty argument applies.
                if (stake.HasStakeType(StakeType.NotableHorizontal, Guid.Empty))
                {
                    // comprobamos que la progresiva este dentro de las que me interesan
                    if (stake.Progressive.Value < sheetInfo.InitialProgressive)
                        continue;
                    // The loop stops at the first notable stake beyond the final progressive, so
                    // it relies on stakes coming in ascending progressive order.
                    if (stake.Progressive.Value > sheetInfo.FinalProgressive)
                        break;

                    double pos = stake.Progressive.Value - sheetInfo.InitialProgressive + sheetInfo.GraduationOrigin.X;

                    CreateProfileGraphLine(profileLayer, lineStyle, new CPPoint3D(pos, 0, frameTopPosition), new CPPoint3D(pos, 0, bottom), false, vAlignment.DistortFactor, false,null, true);

                    string value = CPStakeFormatter.ToString(stake.Progressive.Value, Settings.RoadSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
                    // In stake notation, only the part from the '+' onward is shown, for example
                    // "+250.00".
                    if (Settings.RoadSettings.StakingNotation == StakingNotation.Stake)
                    {
                        value =  GetStakeNameFinalPart(value, frame.Precision);
                    }

                    // The stake text sits left of the separator, bottom-anchored; the raw
                    // progressive sits right of it, top-anchored, always with 3 decimals.
                    CreateProfileGraphLabel(profileLayer, styleSmall, new CPPoint3D(pos - 0.5, 0, bottom + 0.5), value, Math.PI / 2, null, vAlignment.DistortFactor,false,false,TextAlignment.BottomLeft);

                    value = CPFormatter.FormatValue(stake.Progressive.Value, 3);
                    CreateProfileGraphLabel(profileLayer, styleSmall, new CPPoint3D(pos + 0.5, 0, bottom + 0.5), value, Math.PI / 2, null, vAlignment.DistortFactor,false,false,TextAlignment.TopLeft);
                }
            }
            frameTopPosition = bottom;
        }

        /// <summary>
        /// Returns the text from the first '+' to the end, for example "1+250.00" gives "+250.00".
        /// Without a '+', it returns "+0." followed by precision zeros, for example "+0.00" for
        /// precision 2, or "+0." for precision 0.
        /// </summary>
        private string GetStakeNameFinalPart(string stake, int precision)
        {
            int index = stake.IndexOf('+');
            string finalPart = "+0.";
            if (index == -1)
            {
                string zero = new string('0', precision);
                finalPart += zero;
            }
            else
            {
                finalPart = stake.Substring(index, stake.Length - index);
            }
            return finalPart;
        }

        /// <summary>
        /// Draws the vertical-curves band for the chosen carriageway side: a separator and two
        /// stake labels at each curve start on the sheet, plus a centred curve description when the
        /// curve has horizontal length. The band is always consumed.
        /// </summary>
        private void DrawFrameVertical(CPVAlignment vAlignment, CPLayer profileLayer, CPSheetInfo sheetInfo, CarriagewaySide side)
        {
            CPFrameProperties frame = VerticalSettings.FramesSettings[VerticalFrameType.Vertical];

            double paperHeight = frame.Height;
            double bottom = (frameTopPosition - paperHeight);

            string markerStyleName = GetFrameStyleName(GraphDocStrings.Frame_marker_style, VerticalFrameType.Vertical);
            CPStyleLine lineStyle = GetLineStyle(markerStyleName, frame.Marker);

            string labelStyleName = GetFrameStyleName(GraphDocStrings.Frame_label_style, VerticalFrameType.Vertical);
            CPStyleLabel styleSmall = GetLabelStyle(labelStyleName, frame.Font);

            // The right side uses its own curve list; any other side uses the left or single curve
            // list.
            CPCurveVCollection curves = side == CarriagewaySide.Right ? vAlignment.RightCurves : vAlignment.LeftOrSingleCurves;
            for (int i = 0; i < curves.Count; i++)
            {
                CPCurveV curve = curves[i];

                // Curves are filtered by start station only, so a curve that starts before the
                // sheet but extends into it is not labelled. The break below relies on ascending
                // start stations.
                if (curve.StartStation < sheetInfo.InitialProgressive)
                    continue;

                if (curve.StartStation > sheetInfo.FinalProgressive)
                    break;

                double pos = curve.StartStation - sheetInfo.InitialProgressive + sheetInfo.GraduationOrigin.X;
                CreateProfileGraphLine(profileLayer, lineStyle, new CPPoint3D(pos, 0, frameTopPosition), new CPPoint3D(pos, 0, bottom), false, vAlignment.DistortFactor, false,null,true);

                string value =CPStakeFormatter.ToString(curve.StartStation, Settings.RoadSettings.StakingNotation, vAlignment.Stakeout.StakeoutInterval);
                if (Settings.RoadSettings.StakingNotation == StakingNotation.Stake)
                {
                    value = GetStakeNameFinalPart(value, frame.Precision);
                }

                CreateProfileGraphLabel(profileLayer, styleSmall, new CPPoint3D(pos - 0.5, 0, bottom + 0.5), value, Math.PI / 2, null, vAlignment.DistortFactor, false, false, TextAlignment.BottomLeft);

                // Unlike the horizontal band, the raw station here is formatted with the frame's
                // precision.
                value = CPFormatter.FormatValue(curve.StartStation, frame.Precision);
                CreateProfileGraphLabel(profileLayer, styleSmall, new CPPoint3D(pos + 0.5, 0, bottom + 0.5), value, Math.PI / 2, null, vAlignment.DistortFactor, false, false, TextAlignment.TopLeft);

                if (curve.HorizontalLength > 0)
                {
                    if (curve.CurveType == CurveVType.Parabola)
                    {
                        // For a parabola, the label is the incoming gradient as a percentage with
                        // 2 decimals, then the GraphDocStrings.In text, then the length. Example:
                        // gradient 0.025 gives "2.50%" before the rest.
                        value = string.Format("{0}%{1}{2}", CPFormatter.FormatValue(curve.IncomingGradient * 100, 2), GraphDocStrings.In, CPFormatter.FormatValue(curve.HorizontalLength,3));
                    }
                    else
                    {
                        value = string.Format("{0}{1}", GraphDocStrings.VCLength, CPFormatter.FormatValue(curve.HorizontalLength,3));
                    }

                    // Moves the label to the middle of the curve's horizontal extent and the
                    // band's mid-height. Example: pos 70 and length 40 give 90.
                    pos += curve.HorizontalLength / 2;
                    double h = (bottom + frameTopPosition)/2;

                    CreateProfileGraphLabel(profileLayer, styleSmall, new CPPoint3D(pos, 0, h), value, 0, null, vAlignment.DistortFactor, false, false, TextAlignment.MiddleCenter);
                }

            }
            frameTopPosition = bottom;
        }
    }
}

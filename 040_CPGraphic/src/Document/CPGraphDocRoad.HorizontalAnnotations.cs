/*
 * Builds the plan-view annotations of a road's horizontal alignment: tick marks and names at
 * notable stakes, stacked text giving the parameters of each circular, spiral and tangent element,
 * and construction graphics around each PI. Each builder walks this.HAlignment.Curves or
 * this.HAlignment.Phis in list order. It skips elements that end before an optional start
 * progressive and stops at the first element that starts after an optional end progressive. Layers
 * and styles are obtained through GetLayer, CreateStyle and GetLabelStyle before any object is
 * placed on them. Sizes from settings are divided by 1000 and multiplied by CurrentScale, so
 * annotations keep the same printed size at any drawing scale.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

using SysaNix;
using TortaTix;


using TortaTix.Point;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Roads.HorizontalAlignment;

using CPGraphic.Attribute;
using CPGraphic.Font;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.CurveH;
using CPGraphic.Layer;
using CPGraphic.Style;

namespace CPGraphic.Document
{
    public partial class CPGraphDocRoad : CPGraphDoc
    {
        //HorizontalAlignment functions
        private void AddHorizontalNotableStakes(CPObjectFilter filter, double? startProgressive, double? endProgressive)
        {
            // The layer and both styles are fetched once and shared by every stake this call
            // draws, all coloured with NotableColor.
            CPLayer HAlignStakesLayer = this.GetLayer(filter, GraphDocStrings.Notable_Stakes_Layer, this.Settings.RoadSettings.NotableColor);

            CPStyleLine stakeLineStyle = (CPStyleLine)this.CreateStyle(StyleType.Line, GraphDocStrings.Notable_Stakes_Line_Style, this.Settings.RoadSettings.NotableColor);
            CPStyleLabel stakeLabelStyle = this.GetLabelStyle(GraphDocStrings.Notable_Stakes_Text_Style, this.Settings.RoadSettings.LabelFont);

            // Elements are walked in list order, so the range tests rely on StartProgressive
            // increasing along the list: continue skips elements wholly before the range, and
            // break ends the walk at the first element past it.
            for (int i = 0; i < this.HAlignment.Curves.Count; i++)
            {
                CPCurveH curve = this.HAlignment.Curves[i];

                //NotableStaked before range
                if (startProgressive != null)
                {
                    // An element is skipped only when its end (start plus length) lies before
                    // startProgressive, so an element straddling the bound is kept. Example: with
                    // a bound of 100, an element starting at 90 with length 15 ends at 105 and is
                    // processed.
                    if (curve.StartProgressive + curve.Length < startProgressive.Value) continue;
                }

                //NotableStaked after range
                if (endProgressive != null)
                {
                    if (curve.StartProgressive > endProgressive.Value) break;
                }

                // angle is the quarter turn added to the incoming azimuth to get the stake
                // direction, and sense is what AddHorizontalNotableStake uses to pick the label
                // offset.
                double angle = 0;
                CurveHSense sense = CurveHSense.Aligned;
                // A non-tangent element uses its own sense: π/2 for Left and 3π/2 for any other
                // sense.
                if (curve.CurveType != CurveHType.Tangent)
                {
                    if (curve.CurveSense == CurveHSense.Left)
                        angle = Math.PI / 2;
                    else
                        angle = (3 * Math.PI) / 2;
                    sense = curve.CurveSense;
                }
                else
                {
                    if (curve.CurveType == CurveHType.Tangent)
                    {
                        CPCurveH lastCurve = null;
                        // The first tangent takes the sense of the element after it, or its own
                        // sense when it is the only element.
                        if (i == 0)//first line
                        {
                            if (i < this.HAlignment.Curves.Count - 1)
                                lastCurve = this.HAlignment.Curves[i + 1];
                            else lastCurve = curve;
                        }
                        else
                        {
                            angle = Math.PI / 2;
                            // A later tangent searches backwards for the nearest non-tangent
                            // element. If every earlier element is a tangent, the search ends on
                            // index 0 and that tangent's sense is used.
                            for (int j = i - 1; j >= 0; j--)
                            {
                                lastCurve = this.HAlignment.Curves[j];
                                if (lastCurve.CurveType != CurveHType.Tangent) break;
                            }
                        }

                        // The borrowed element's sense picks the quarter turn by the same π/2 /
                        // 3π/2 rule used for curves.
                        if (lastCurve.CurveSense == CurveHSense.Left)
                            angle = Math.PI / 2;
                        else
                            angle = (3 * Math.PI) / 2;
                        sense = lastCurve != null ? lastCurve.CurveSense : CurveHSense.Aligned;
                    }
                }

                // The stake direction is the incoming azimuth rotated by angle. Example: an
                // incoming azimuth of 0.5 rad next to a left curve gives 0.5 + π/2 ≈ 2.07 rad.
                CPAzimuth az = new CPAzimuth(curve.IncomingAzimuth.Radian + angle);
                //caso sea una línea entre 2 enlaces circulares?¿?
                if (az.Radian == Double.PositiveInfinity && curve.CurveType == CurveHType.Tangent)
                {
                    if(i > 0)
                    {
                        CPCurveH auxCurve = this.HAlignment.Curves[i - 1];
                        az = new CPAzimuth( auxCurve.OutgoingAzimuth);
                    }
                }
                double incomingAzimuthAngle = 0;
                if (az.Radian > Math.PI)
                {
                    incomingAzimuthAngle = az.ToAngle().Radian + Math.PI;
                }
                else
                {
                    incomingAzimuthAngle = az.ToAngle().Radian;
                }
                CPPoint3D stakeLabelPoint = null;
                if (incomingAzimuthAngle >= 0 && incomingAzimuthAngle < Math.PI / 2 ||
                    incomingAzimuthAngle > (3 * Math.PI) / 2 && incomingAzimuthAngle <= 2 * Math.PI)
                {
                    CPPoint3D tmpLabelPoint = new CPPoint3D(curve.StartPoint, az.Radian, 2);
                    stakeLabelPoint = new CPPoint3D(tmpLabelPoint, az.Radian - Math.PI / 2, 2);
                }
                else
                {
                    CPPoint3D tmpLabelPoint = new CPPoint3D(curve.StartPoint, az.Radian, 2);
                    stakeLabelPoint = new CPPoint3D(tmpLabelPoint, az.Radian + Math.PI / 2, 2);
                }
                stakeLabelPoint.Z = 0;

                // The start stake is drawn when there is no start bound, or when the element's
                // start is not before the bound after both values pass through CPMath.Fix to three
                // decimals. Comparing fixed values keeps tiny floating-point differences from
                // dropping a stake that sits exactly on the bound.
                if (startProgressive == null || CPMath.Fix(curve.StartProgressive, 3) >= CPMath.Fix(startProgressive.Value, 3))
                    this.AddHorizontalNotableStake(curve, az, curve.StartPointName, curve.StartPoint, sense, HAlignStakesLayer, stakeLabelStyle, stakeLineStyle, true);

                // The stake named End is added only while processing index Count - 2, at that
                // element's EndPoint. With five elements this happens at i = 3. With a single
                // element Count - 2 is -1, which never matches, so no End stake is drawn.
                if (i == this.HAlignment.Curves.Count - 2)
                {
                    // Here the direction is the outgoing azimuth plus π/2 for Left sense and minus
                    // π/2 otherwise, rather than the incoming-azimuth rule used for the start
                    // stake.
                    if (sense == CurveHSense.Left)
                        az = new CPAzimuth(curve.OutgoingAzimuth.Radian + (Math.PI / 2));
                    else
                        az = new CPAzimuth(curve.OutgoingAzimuth.Radian - (Math.PI / 2));

                    // The end stake is limited by endProgressive, using the same three-decimal
                    // comparison on the element's end progressive.
                    if(endProgressive == null || CPMath.Fix(curve.StartProgressive + curve.Length, 3) <= CPMath.Fix(endProgressive.Value, 3))
                        this.AddHorizontalNotableStake(curve, az, GraphDocStrings.End, curve.EndPoint, sense, HAlignStakesLayer, stakeLabelStyle, stakeLineStyle, true);
                }
            }
        }
        /// <summary>
        /// Draws one stake on HAlignStakesLayer: an optional name label near pt1 and a tick
        /// polyline from pt1 along azimuth. Both reference curve and are not selectable.
        /// </summary>
        private void AddHorizontalNotableStake(CPCurveH curve, CPAzimuth azimuth, string name, CPPoint3D pt1, CurveHSense sense, CPLayer HAlignStakesLayer, CPStyleLabel stakeLabelStyle, CPStyleLine stakeLineStyle, Boolean addLine)
        {
            // Only the label depends on ShowLabel; the tick below is drawn either way.
            if (this.Settings.RoadSettings.ShowLabel)
            {
                CPAttributeLabel stakeLabelAttribute = stakeLabelStyle.GetLabelAttribute(0);

                // Example: a label height of 2.5 at CurrentScale 500 gives a textHeight of 1.25
                // and an offset of 0.25 drawing units.
                double textHeight = stakeLabelAttribute.Height / 1000 * CurrentScale;
                double offset = 0.5 / 1000 * CurrentScale;
                //Add notable Stake Label
                CPPoint3D stakeLabelPoint = new CPPoint3D(pt1, (double)azimuth, 2 * offset);
                if (sense == CurveHSense.Left)
                    stakeLabelPoint = new CPPoint3D(stakeLabelPoint, (double)(azimuth - Math.PI / 2), offset);
                else
                    stakeLabelPoint = new CPPoint3D(stakeLabelPoint, (double)(azimuth - Math.PI / 2), offset + textHeight);
                stakeLabelPoint.Z = 0;
                // The label is rotated to the azimuth's angle and keeps the style's own alignment.
                // A null result from CreateLabel is tolerated.
                CPGraphLabel newStakeLabel1 = this.CreateLabel(
                    HAlignStakesLayer, stakeLabelStyle,
                    stakeLabelPoint, name,
                    azimuth.ToAngle().Radian,
                    curve, true, stakeLabelStyle.LabelAlignment);
                if (newStakeLabel1 != null)
                    newStakeLabel1.IsSelectable = false;
            }
            // The tick length is NotableLineSize scaled. With addLine false it shrinks to 0.01
            // scaled units; every call in this file passes true.
            double size = this.Settings.RoadSettings.NotableLineSize / 1000 * CurrentScale;
            if (!addLine)
                size = 0.01 / 1000 * CurrentScale;

            CPPoint3D pt2 = new CPPoint3D(pt1, azimuth.Radian, size);
            // pt1 is the caller's point object (a reference type), so setting its Z to zero also
            // changes the point the caller passed in.
            pt1.Z = 0;
            pt2.Z = 0;
            CPGraphPolyline stakeMark = new CPGraphPolyline(HAlignStakesLayer, stakeLineStyle, pt1, pt2, true);
            stakeMark.Reference = curve;
            stakeMark.IsSelectable = false;
        }
        /// <summary>
        /// Writes the parameter text of each in-range element onto the given layer. Labels are
        /// stacked along a direction pointing toward the curve's centre, or across the line for
        /// tangents.
        /// </summary>
        private void CreateHorizontalCurvesText(CPObjectFilter filter, CPLayer layer, double? startProgressive, double? endProgressive)
        {
            CPStyleLabel labelStyle = this.GetLabelStyle(GraphDocStrings.Horizontal_Curves_Text_Style, this.Settings.RoadSettings.LabelFont);
            CPAttributeLabel labelAttribute = labelStyle.GetLabelAttribute(0);

            // size is the scaled text height. The first text line sits distOffSet + size (three
            // gaps plus one height) from the anchor point, and each following line moves another
            // offset + size.
            double size = labelAttribute.Height / 1000 * CurrentScale;
            double offset = 0.5 / 1000 * CurrentScale;
            double distOffSet = 3 * offset;
            for (int i = 0; i < this.HAlignment.Curves.Count; i++)
            {
                CPCurveH curve = this.HAlignment.Curves[i];

                //NotableStaked before range
                if (startProgressive != null)
                {
                    if (curve.StartProgressive + curve.Length < startProgressive.Value) continue;
                }

                //NotableStaked after range
                if (endProgressive != null)
                {
                    if (curve.StartProgressive > endProgressive.Value) break;
                }
                // Only circular, spiral and tangent elements get text; elements of any other type
                // are passed over.
                if (curve.CurveType == CurveHType.Circular)
                {
                    CPCurveHCircular circularCurve = (CPCurveHCircular)curve;
                    CPLine line = new CPLine(circularCurve.StartPoint, circularCurve.EndPoint);
                    CPAngle lineAngle = new CPAngle(circularCurve.StartPoint, circularCurve.EndPoint);

                    //Circular Text Label
                    CPPoint3D linePoint = new CPPoint3D(circularCurve.StartPoint, (double)line.Azimuth, line.Length2D / 2);
                    linePoint.Z = 0;
                    // Rotating the chord by a quarter of the central angle and moving 2R·sin(Δ/4)
                    // from the start point lands on the arc midpoint, because the chord to mid-arc
                    // subtends half the central angle. Example: R = 100 and Δ = π/2 give α = π/8
                    // and a distance of about 76.54. Left-turning curves rotate the other way.
                    double alpha = circularCurve.CentralAngle.Radian / 4;
                    double alphaDist = 2 * circularCurve.Radius * Math.Sin(alpha);
                    if(curve.CurveSense == CurveHSense.Left)  alpha = -alpha;
                    linePoint = new CPPoint3D(circularCurve.StartPoint, line.Azimuth.Radian + alpha, alphaDist);
                    // This is the direction from the arc midpoint to the arc centre. Every text
                    // line below steps along it, so the stack grows toward the centre.
                    double pointToCenterAzimuth = (double)new CPAzimuth(linePoint, circularCurve.Arc.Center);
                    
                    linePoint = new CPPoint3D(linePoint, pointToCenterAzimuth, distOffSet + size);
                    double newDistOffset = offset + size;
                    // Five lines follow, moving away from the arc: the type name, CA, Tg, Radius
                    // and D. All are rotated to the chord angle and bottom-centred.
                    CPGraphLabel label = this.CreateLabel(layer, labelStyle, linePoint, GraphDocStrings.Circular, lineAngle.Radian, curve, true, TextAlignment.BottomCenter);
                    label.IsSelectable = false;
                    linePoint = new CPPoint3D(linePoint, pointToCenterAzimuth, newDistOffset);
                    // The central angle uses the angular precision and units settings, while Tg,
                    // Radius and D use linear precision.
                    string caText = GraphDocStrings.CA + new CPAngle(circularCurve.CentralAngle).ToString(this.Settings.AngularPrecision , this.Settings.AngularUnits);
                    label = this.CreateLabel(layer, labelStyle, linePoint, caText, lineAngle.Radian, curve, true, TextAlignment.BottomCenter);
                    label.IsSelectable = false;
                    linePoint = new CPPoint3D(linePoint, pointToCenterAzimuth, newDistOffset);
                    string tgText = GraphDocStrings.Tg + CPFormatter.FormatValue(circularCurve.Arc.Tangent, this.Settings.LinearPrecision);
                    label = this.CreateLabel(layer, labelStyle, linePoint, tgText, lineAngle.Radian, curve, true, TextAlignment.BottomCenter);
                    label.IsSelectable = false;
                    linePoint = new CPPoint3D(linePoint, pointToCenterAzimuth, newDistOffset);
                    string rText = GraphDocStrings.Radius  + CPFormatter.FormatValue(circularCurve.Radius, this.Settings.LinearPrecision);
                    label = this.CreateLabel(layer, labelStyle, linePoint, rText, lineAngle.Radian, curve, true, TextAlignment.BottomCenter);
                    label.IsSelectable = false;
                    linePoint = new CPPoint3D(linePoint, pointToCenterAzimuth, newDistOffset);
                    string lText = GraphDocStrings.D+ CPFormatter.FormatValue(circularCurve.Length, this.Settings.LinearPrecision);
                    label = this.CreateLabel(layer, labelStyle, linePoint, lText, lineAngle.Radian, curve, true, TextAlignment.BottomCenter);
                    label.IsSelectable = false;
                }
                else if (curve.CurveType == CurveHType.IncomingSpiral || curve.CurveType == CurveHType.OutgoingSpiral || curve.CurveType == CurveHType.MiddleSpiral)
                {
                    CPCurveHSpiral spiralCurve = (CPCurveHSpiral)curve;
                    CPLine line = new CPLine(spiralCurve.StartPoint, spiralCurve.EndPoint);
                    CPAngle lineAngle = new CPAngle(spiralCurve.StartPoint, spiralCurve.EndPoint);

                    //Spiral Text Label
                    CPPoint3D linePoint = spiralCurve.Clothoid.GetPointAt((spiralCurve.Clothoid.L + spiralCurve.Clothoid.L1) / 2);
                    linePoint.Z = 0;

                    CPPoint3D curveCenter = spiralCurve.Clothoid.GetCenterAt((spiralCurve.Clothoid.L + spiralCurve.Clothoid.L1) / 2);
                    curveCenter.Z = 0;

                    // Spiral text is stacked toward this centre, in the same way as for circular
                    // curves.
                    double pointToCenterAzimuth = (double)new CPAzimuth(linePoint, curveCenter);

                    double newDistOffset = offset + size;
                    linePoint = new CPPoint3D(linePoint, pointToCenterAzimuth, distOffSet + size);
                    linePoint.Z = 0;
                    CPGraphLabel label = this.CreateLabel(layer, labelStyle, linePoint, GraphDocStrings.Spiral, lineAngle.Radian, curve, true, TextAlignment.BottomCenter);
                    label.IsSelectable = false;
                    linePoint = new CPPoint3D(linePoint, pointToCenterAzimuth, newDistOffset);
                    linePoint.Z = 0;
                    string aText = GraphDocStrings.A + CPFormatter.FormatValue(spiralCurve.A, this.Settings.LinearPrecision);
                    label = this.CreateLabel(layer, labelStyle, linePoint, aText, lineAngle.Radian, curve, true, TextAlignment.BottomCenter);
                    label.IsSelectable = false;
                    linePoint = new CPPoint3D(linePoint, pointToCenterAzimuth, newDistOffset);
                    linePoint.Z = 0;
                    // The radius line appears only for incoming and outgoing spirals: an incoming
                    // spiral shows StartRadius and an outgoing one shows EndRadius. For a middle
                    // spiral linePoint is not advanced, so the length line takes the radius line's
                    // slot.
                    if (curve.CurveType != CurveHType.MiddleSpiral)
                    {
                        string rText = "";
                        if (curve.CurveType == CurveHType.OutgoingSpiral)
                        {
                            rText = GraphDocStrings.Radius + CPFormatter.FormatValue(spiralCurve.EndRadius, this.Settings.LinearPrecision);
                        }
                        else if (curve.CurveType == CurveHType.IncomingSpiral)
                        {
                            rText = GraphDocStrings.Radius + CPFormatter.FormatValue(spiralCurve.StartRadius, this.Settings.LinearPrecision);
                        }

                        label = this.CreateLabel(layer, labelStyle, linePoint, rText, lineAngle.Radian, curve, true, TextAlignment.BottomCenter);
                        label.IsSelectable = false;
                        linePoint = new CPPoint3D(linePoint, pointToCenterAzimuth, newDistOffset);
                    }

                    string lText = GraphDocStrings.L + CPFormatter.FormatValue(spiralCurve.Length, this.Settings.LinearPrecision);
                    label = this.CreateLabel(layer, labelStyle, linePoint, lText, lineAngle.Radian, curve, true, TextAlignment.BottomCenter);
                    label.IsSelectable = false;
                }
                else if (curve.CurveType == CurveHType.Tangent)
                {
                    // Zero-length tangents get no text, which avoids placing a label pair at a
                    // single point.
                    if (curve.Length == 0) continue;
                    CPPoint3D linePoint;

                    double length = curve.Length;
                    double azimuth = (double)curve.IncomingAzimuth;

                    //azimuth
                    linePoint = new CPPoint3D(curve.StartPoint, azimuth, length / 2);
                    linePoint.Z = 0;
                    // Both tangent labels are rotated by π/2 minus the azimuth. Example: an
                    // azimuth of π/2 gives a rotation of 0.
                    CPAngle horizontalAngle = new CPAngle(Math.PI / 2 - azimuth);
                    // The azimuth text sits offset from the midpoint toward azimuth − π/2. The
                    // distance text sits on the opposite side, toward azimuth + π/2, at offset +
                    // size, so the two labels flank the line.
                    linePoint = new CPPoint3D(linePoint, azimuth - Math.PI / 2, offset);
                    linePoint.Z = 0;
                    string azimuthText = GraphDocStrings.Azimuth + curve.IncomingAzimuth.ToString(this.Settings.AngularPrecision, this.Settings.AngularUnits);
                    CPGraphLabel label = this.CreateLabel(layer, labelStyle, linePoint, azimuthText, horizontalAngle.Radian, curve, true, TextAlignment.BottomCenter);
                    label.IsSelectable = false;

                    //Distancia
                    linePoint = new CPPoint3D(curve.StartPoint, azimuth, length / 2);
                    linePoint = new CPPoint3D(linePoint, azimuth + Math.PI / 2, offset + size);
                    linePoint.Z = 0;
                    string distanceText = GraphDocStrings.Distance + CPFormatter.FormatValue(length, this.Settings.LinearPrecision);

                    label = this.CreateLabel(layer, labelStyle, linePoint, distanceText, horizontalAngle.Radian, curve, true, TextAlignment.BottomCenter);
                    label.IsSelectable = false;
                }
            }
        }

        //Hzt Pi functions
        private void CreateGraphPihObjects(CPObjectFilter filter, double? startProgressive, double? endProgressive)
        {
            // Creates a CPGraphPhi with helper graphics for each in-range PI. When the alignment
            // has no curves, it also draws a polyline joining the kept PIs.
            CPLayer HAlignPihLayer = this.GetLayer(filter, GraphDocStrings.PHI_Layer, this.Settings.RoadSettings.PihColor);

            CPStyleLine lineStyle = (CPStyleLine)this.CreateStyle(StyleType.Line, GraphDocStrings.PHI_Line_Style, this.Settings.RoadSettings.PihColor);
            List<CPPoint3D> allPismPoints = new List<CPPoint3D>();

            for (int i = 0; i < this.HAlignment.Phis.Count; i++)
            {
                CPPhi phi = this.HAlignment.Phis[i];

                //Pih before range
                if (startProgressive != null && phi.EndProgressive != Double.PositiveInfinity)
                {
                    if (phi.EndProgressive < startProgressive.Value) continue;
                }

                //Pih after range
                if (endProgressive != null)
                {
                    if (phi .StartProgressive != Double.PositiveInfinity && phi.StartProgressive > endProgressive.Value) break;
                }
                // The PI's own position is flattened in place before a copy is kept for the final
                // polyline.
                phi.Position.Z = 0;
                allPismPoints.Add(new CPPoint3D(phi.Position));
                CPGraphPhi graphPhi = new CPGraphPhi(HAlignPihLayer, lineStyle, phi,0,1, true);
                graphPhi.Reference = phi;
                // Unlike every other object this file creates, the PI graphic stays selectable.
                graphPhi.IsSelectable = true;
                
                // Azimuths default to 0 and midpoints to null. They are declared inside the loop,
                // so nothing carries over from the previous PI.
                CPAzimuth azimuth1 = new CPAzimuth(0.0);
                CPPoint3D previousMidPoint = null;
                CPPhi previousPhi = null;

                CPAzimuth azimuth2 = new CPAzimuth(0.0);
                CPPoint3D nextMidPoint = null;
                CPPhi nextPhi = null;

                // The first PI gets no previous link and the last PI gets no next link. The
                // azimuths run from this PI toward each neighbour.
                if (i > 0)
                {
                    previousPhi = this.HAlignment.Phis[i - 1];
                    azimuth1 = new CPAzimuth(phi.Position, previousPhi.Position);
                    graphPhi.PreviousPih = previousPhi ;
                }
                if (i < this.HAlignment.Phis.Count - 1)
                {
                    nextPhi = this.HAlignment.Phis[i + 1];
                    azimuth2 = new CPAzimuth(phi.Position, nextPhi.Position);
                    graphPhi.NextPih = nextPhi;
                }

                // The midpoints are passed by ref so AddGraphPhi can use the ones it computes for
                // the label. They are discarded when the iteration ends.
                this.AddGraphPhi(graphPhi, previousPhi, nextPhi, azimuth1, azimuth2, ref previousMidPoint, ref nextMidPoint, HAlignPihLayer, lineStyle, i);
            }
            // The joining polyline needs zero curves and at least two kept PIs. It runs through
            // the stored copies in list order.
            if (this.HAlignment.Curves.Count == 0  && allPismPoints.Count > 1)
            {
                CPPolyline line = new CPPolyline(PolylineType.Polyline);
                foreach (CPPoint3D point in allPismPoints)
                {
                    point.Z = 0;
                    line.Points.Add(point);
                }

                CPGraphPolyline pismTramo = new CPGraphPolyline(HAlignPihLayer, lineStyle, line, PolylineType.Polyline, true);
                pismTramo.IsSelectable = false;
            }
        }
        /// <summary>
        /// Draws the helper line through the PI, reaching halfway toward each valid neighbour, plus
        /// a circle and a name label. previousMidPoint and nextMidPoint are set only when the matching
        /// neighbour is usable.
        /// </summary>
        private void AddGraphPhi(CPGraphPhi graphPhi, 
                                 CPPhi previousPhi, CPPhi nextPhi,
                                 CPAzimuth azimuth1, CPAzimuth azimuth2,
                                 ref CPPoint3D previousMidPoint, ref CPPoint3D nextMidPoint,
                                 CPLayer HAlignPihLayer, 
                                 CPStyleLine lineStyle, int index)
        {
            // Works on a copy of the position, so later changes to phiPoint leave the PI
            // untouched.
            CPPoint3D phiPoint = new CPPoint3D(graphPhi.Pih.Position);
            
            // A PI with an invalid position gets no mirror line, no circle and no label.
            if (!phiPoint.IsValid()) return;
            // The mirror line holds up to three points: the midpoint toward the previous PI, the
            // PI itself, and the midpoint toward the next PI. Each midpoint needs its neighbour, a
            // valid azimuth and valid positions. Example: a PI at (0,0) with the next PI at (10,0)
            // gives a next midpoint of (5,0).
            CPGraphPolyline mirrorLine = new CPGraphPolyline(HAlignPihLayer, lineStyle, null, PolylineType.Polyline, false);
            if (previousPhi != null && azimuth1.IsValid() && graphPhi.Pih.Position.IsValid() && previousPhi.Position.IsValid())
            {
                previousMidPoint = new CPPoint3D(graphPhi.Pih.Position, (double)azimuth1, graphPhi.Pih.Position.GetDistance(previousPhi.Position) / 2);
                previousMidPoint.Z = 0;
                mirrorLine.Add3DPoint(previousMidPoint);
            }
            mirrorLine.Add3DPoint(phiPoint);
            if (nextPhi != null && azimuth2.IsValid() && graphPhi.Pih.Position.IsValid() && nextPhi.Position.IsValid())
            {
                nextMidPoint = new CPPoint3D(graphPhi.Pih.Position, (double)azimuth2, graphPhi.Pih.Position.GetDistance(nextPhi.Position) / 2);
                nextMidPoint.Z = 0;
                mirrorLine.Add3DPoint(nextMidPoint);
            }
            // A line holding only the PI point is dropped. A longer line is attached to graphPhi
            // as construction geometry that references the PI.
            if (mirrorLine.GetPoints().Count > 1)
            {
                mirrorLine.Reference = graphPhi.Pih;
                mirrorLine.Construction = true;
                graphPhi.AddGraphObj(mirrorLine);
            }
            // The circle radius is PihCircleSize scaled. pointAux lies one radius from the PI at
            // azimuth 0, and a copy of it serves as the arc's end, so the arc starts and ends at
            // the same point.
            double size = this.Settings.RoadSettings.PihCircleSize / 1000 * CurrentScale;
            CPPoint3D pointAux = new CPPoint3D(phiPoint, 0, size);
            pointAux.Z = 0;
            CPPoint3D point1Aux = new CPPoint3D(pointAux);
            point1Aux.Z = 0;

            CPGraphArc shapeArc = new CPGraphArc(HAlignPihLayer, lineStyle, phiPoint, pointAux, point1Aux, size,
                                         ArcSense.Clockwise, true, false);
            // Segment 0's line attribute gets the colour White with its Color flag set, and is
            // written back to the arc.
            CPAttributeLine atrPoly = shapeArc.GetLineAttribute(0); // Linear del primer tramo
            atrPoly.Color = Color.White;
            atrPoly[AttributeLineFlagType.Color] = true;
            shapeArc.SetAttribute(atrPoly, 0);

            shapeArc.Construction = true;

            graphPhi.AddGraphObj(shapeArc);

            if (this.Settings.RoadSettings.ShowLabel)
            {
                CPStyleLabel labelStyle = this.GetLabelStyle(GraphDocStrings.PHI_Text_Style, this.Settings.RoadSettings.LabelFont);
                CPAttributeLabel labelAttribute = labelStyle.GetLabelAttribute(0);

                double textHeight = labelAttribute.Height / 1000 * CurrentScale;
                double offset = 0.5 / 1000 * CurrentScale;
                // The label rotation is azimuth2 when there is no previous midpoint, the reversed
                // azimuth1 when there is no next midpoint, and otherwise the angle of the line
                // joining the two midpoints. A PI with no neighbours falls into the first case
                // with azimuth2 still at 0.
                CPAngle auxAngle = null;
                if(previousMidPoint == null)
                {
                    auxAngle = azimuth2.ToAngle();
                }
                else if(nextMidPoint == null)
                {
                    auxAngle = azimuth1.CounterAzimuth().ToAngle();
                }
                else
                {
                    auxAngle = new CPAngle(previousMidPoint, nextMidPoint);
                }

                string namePihString = graphPhi.Pih.Name;
                CPPoint3D labelPoint = null;
                // With both neighbours present, the label moves offset perpendicular to the
                // midpoint chord, and CPMath.Side of the PI against that chord picks the
                // direction. If either midpoint is missing here, no label is made.
                if (previousPhi != null && nextPhi != null)
                {
                    if(previousMidPoint != null && previousMidPoint.IsValid() && nextMidPoint != null &&  nextMidPoint.IsValid())
                    {
                        PointPosition position = CPMath.Side(previousMidPoint.X, previousMidPoint.Y, nextMidPoint.X, nextMidPoint.Y, phiPoint.X, phiPoint.Y);
                        CPAzimuth az = new CPAzimuth(previousMidPoint, nextMidPoint);
                        if (position == PointPosition.Left)
                        {
                            labelPoint = new CPPoint3D(phiPoint, (double)(az  - Math.PI / 2), offset);
                        }
                        else
                        {
                            labelPoint = new CPPoint3D(phiPoint, (double)(az  + Math.PI / 2), offset);
                        }
                    }
                }
                else if (previousPhi == null)
                {
                    // The first PI offsets toward azimuth2 − π/2. A lone PI also takes this
                    // branch, with azimuth2 at 0.
                    labelPoint = new CPPoint3D(phiPoint, (double)(azimuth2 - Math.PI / 2), offset);
                }
                else if (nextPhi == null)
                {
                    // The last PI offsets toward the reversed azimuth1 − π/2, the direction along
                    // which the alignment arrives.
                    labelPoint = new CPPoint3D(phiPoint, (double)(azimuth1.CounterAzimuth() - Math.PI / 2), offset);
                }
                // labelPoint stays null only in the both-neighbours case where a midpoint is
                // missing, and then no name label is created.
                if (labelPoint != null)
                {
                    labelPoint.Z = 0;
                    CPGraphLabel nameLabel = this.CreateLabel(
                                HAlignPihLayer, labelStyle,
                                labelPoint, namePihString,
                                auxAngle.Radian,
                                graphPhi.Pih, true, TextAlignment.BottomCenter);
                    if (nameLabel != null)
                    {
                        nameLabel.Construction = true;
                        nameLabel.IsSelectable = false;
                    }
                }
            }
        }
        public void GenerateStakoutObjects(CPObjectFilter filter)
        {
            // Every layer owned by filter.OwnerGuid is hidden first, and then
            // CreateStakeoutObjects runs with the same filter.
            this.LayerCollection.HideAllLayers(filter.OwnerGuid);
            this.CreateStakeoutObjects(filter);
        }
    }
}

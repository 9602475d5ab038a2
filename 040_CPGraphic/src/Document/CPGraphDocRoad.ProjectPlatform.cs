/*
 * Builds the plan-view drawing of a road's project platform: border, shoulder, side, offset and
 * embankment lines, each on a layer and style chosen from the section settings. When a line keeps
 * one constant distance from the axis, each horizontal alignment piece (tangent, circular arc or
 * spiral) is offset sideways into a true parallel. Otherwise, points are taken from each
 * cross-section profile whose stake falls inside the piece and joined into polylines, with a break
 * wherever a profile lacks the point. Offset points are gathered per stake for the left and right
 * sides. When the settings ask for it and every stake has a usable offset, they are drawn as cut
 * and fill runs in two styles that meet at midpoints.
 */
using SysaNix;
using TortaTix;
using TortaTix.Roads;
using TortaTix.Roads.HorizontalAlignment;
using TortaTix.Roads.Sections;
using TortaTix.Roads.Sections.Template;
using TortaTix.Roads.Super;
using CPGraphic.GraphObject;
using CPGraphic.GraphObject.CurveH;
using CPGraphic.Layer;
using CPGraphic.Style;
using TortaTix.BasicObjects;
using TortaTix.Point;
using System;
using System.Collections.Generic;
using System.IO;


namespace CPGraphic.Document
{
    public partial class CPGraphDocRoad : CPGraphDoc
    {
        /// <summary>
        /// Draws two border lines around each carriageway axis, at the axis displacement plus and
        /// minus BasicBorderWidth. For a single carriageway with displacement 0 and width 3.5, the
        /// lines fall at -3.5 and +3.5. With dual carriageways, the left axis is taken on the
        /// negative side, so left displacement 5 and width 3.5 give -8.5 and -1.5, plus the two
        /// lines around the right axis.
        /// </summary>
        private void CreateBasicPlatformBorders(CPObjectFilter filter, List<CPGraphCurveH> graphObjects)
        {
            var layer = GetLayer(filter, GraphDocStrings.Border, Settings.RoadSettings.SectionSettings.BorderColor);
            var style = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Border, Settings.RoadSettings.SectionSettings.BorderColor);

            if (!HAlignment.DualCarriageway)
            {
                CreateParallelObjects(layer, style, graphObjects, HAlignment.SingleAxisDisplacement - Settings.RoadSettings.SectionSettings.BasicBorderWidth);
                CreateParallelObjects(layer, style, graphObjects, HAlignment.SingleAxisDisplacement + Settings.RoadSettings.SectionSettings.BasicBorderWidth);
            }
            else
            {
                CreateParallelObjects(layer, style, graphObjects, -HAlignment.LeftAxisDisplacement - Settings.RoadSettings.SectionSettings.BasicBorderWidth);
                CreateParallelObjects(layer, style, graphObjects, -HAlignment.LeftAxisDisplacement + Settings.RoadSettings.SectionSettings.BasicBorderWidth);

                CreateParallelObjects(layer, style, graphObjects, HAlignment.RightAxisDisplacement - Settings.RoadSettings.SectionSettings.BasicBorderWidth);
                CreateParallelObjects(layer, style, graphObjects, HAlignment.RightAxisDisplacement + Settings.RoadSettings.SectionSettings.BasicBorderWidth);
            }

        }

        /// <summary>
        /// Maps each baseline curve to its parallel at the same signed distance and keeps the input
        /// order; an empty input gives an empty list. Each item is cast to CPGraphCurveH, and a
        /// curve that is not one of the three horizontal kinds makes ParallelObject throw.
        /// </summary>
        private List<CPGraphObject> CreateParallelObjects(CPLayer layer, CPStyleLine style, List<CPGraphCurveH> graphObjects, double distance)
        {
            var newObjects = new List<CPGraphObject>();

            foreach (CPGraphObject go in graphObjects)
            {
                newObjects.Add(ParallelObject((CPGraphCurveH)go, layer, style, distance));
            }

            return newObjects;
        }

        /// <summary>
        /// Dispatches on GraphType and casts the underlying Curve to the matching horizontal-curve
        /// class. Any other type throws InvalidDataException with the type in the message.
        /// </summary>
        private CPGraphObject ParallelObject(CPGraphCurveH curve, CPLayer layer, CPStyleLine style, double distance)
        {
            switch (curve.GraphType)
            {
                case GraphType.CurveHTangent:
                    return ParallelTangent(layer, style, (CPCurveHTangent)curve.Curve, distance);

                case GraphType.CurveHCircular:
                    return ParallelCircular(layer, style, (CPCurveHCircular)curve.Curve, distance);

                case GraphType.CurveHSpiral:
                    return ParallelSpiral(layer, style, (CPCurveHSpiral)curve.Curve, distance);

                default:
                    throw new InvalidDataException("CPGraphDoc.ParallelObject: " + curve.GraphType);

            }
        }

        /// <summary>
        /// A tangent is a straight segment, so its parallel is the same segment with both ends
        /// moved the same distance along IncomingAzimuth plus a quarter turn. A distance that
        /// rounds to zero at three decimals, such as 0.0004, copies the end points unshifted.
        /// </summary>
        private CPGraphPolyline ParallelTangent(CPLayer layer, CPStyleLine style, CPCurveHTangent tangent, double distance)
        {
            var polyLine = new CPPolyline();

            if (CPMath.Fix(distance, 3) == 0)
            {
                polyLine.Points.Add(new CPPoint3D(tangent.StartPoint));

                polyLine.Points.Add(new CPPoint3D(tangent.EndPoint));
            }
            else
            {
                // Both ends use the incoming azimuth, which keeps the shifted segment parallel to
                // the original; a negative distance moves it to the opposite side.
                polyLine.Points.Add(new CPPoint3D(tangent.StartPoint, tangent.IncomingAzimuth + Math.PI / 2, distance));

                polyLine.Points.Add(new CPPoint3D(tangent.EndPoint, tangent.IncomingAzimuth + Math.PI / 2, distance));
            }
            var graph = new CPGraphPolyline(layer, style, polyLine, PolylineType.Polyline, true);

            return graph;
        }

        /// <summary>
        /// An offset arc keeps the centre, start and end angles and sense, and changes only the
        /// radius. For a counter-clockwise arc the distance is subtracted, otherwise it is added,
        /// so one signed distance lands on the same side of the axis whichever way the curve turns.
        /// Example: radius 200 and distance 5 give 195 counter-clockwise and 205 clockwise.
        /// </summary>
        private CPGraphArc ParallelCircular(CPLayer layer, CPStyleLine style, CPCurveHCircular circular, double distance)
        {
            CPArc arc = circular.Arc;
            double r = arc.Radius;

            if (CPMath.Fix(distance, 3) != 0)
            {
                if (arc.Sense == ArcSense.CounterClockwise)
                {
                    r -= distance;
                }
                else
                {
                    r += distance;
                }
            }
            var graph = new CPGraphArc(layer, style, arc.Center, r, arc.StartAngle.Radian, arc.EndAngle.Radian, arc.Sense, false, true);

            return graph;
        }

        /// <summary>
        /// Offsets a spiral by copying its clothoid, setting the copy's Delta and sampling points
        /// from the copy. The sign of Delta depends on both the turn sense and whether the spiral
        /// is incoming or outgoing: left incoming and right outgoing take +distance, while the
        /// other two combinations take -distance. A near-zero distance returns the unshifted copy
        /// drawn as a clothoid instead of a sampled polyline.
        /// </summary>
        private CPGraphObject ParallelSpiral(CPLayer layer, CPStyleLine style, CPCurveHSpiral spiral, double distance)
        {
            // Working on a copy means setting Delta below never touches the alignment's own
            // clothoid.
            var clothoid = new CPClothoid(spiral.Clothoid);

            if (CPMath.Fix(distance, 3) == 0)
            {
                return new CPGraphClothoid(layer, style, clothoid, true);
            }

            if (clothoid.ClothoidSense == ClothoidSense.Left)
            {
                if (clothoid.ClothoidType == ClothoidType.Incoming)
                {
                    clothoid.Delta = distance;
                }
                else
                {
                    clothoid.Delta = -distance;
                }
            }
            else
            {
                if (clothoid.ClothoidType == ClothoidType.Incoming)
                {
                    clothoid.Delta = -distance;
                }
                else
                {
                    clothoid.Delta = distance;
                }
            }
            
            var polyLine = new CPPolyline();

            // Samples run from L1 toward L - L2 in steps of 4, or a quarter of the span when the
            // span is shorter than 4. Example: L1 10, L 50 and L2 0 give samples at 10, 14, …, 46,
            // since the loop stops before 49, then a final point at 50. A span of 2 gives a step
            // of 0.5.
            double rest = 4;
            if (clothoid.L - clothoid.L1 - clothoid.L2 < rest)
            {
                rest = (clothoid.L - clothoid.L1 - clothoid.L2) / 4;
            }
            for (double l = clothoid.L1; l < clothoid.L - clothoid.L2 - 1; l += rest)
            {
                polyLine.Points.Add(clothoid.GetPointAt(l));
            }

            // The end point is added on its own, so the line always reaches L - L2 however the
            // step fits the span. The loop's minus 1 keeps the last sample from landing within one
            // unit of that end.
            polyLine.Points.Add(clothoid.GetPointAt(clothoid.L - clothoid.L2));

            // Right-sense spirals get their point order reversed; left-sense ones keep the
            // sampling order from L1 toward L - L2.
            if (clothoid.ClothoidSense == ClothoidSense.Right)
            {
                polyLine.Points.Reverse();
            }

            var graph = new CPGraphPolyline(layer, style, polyLine, PolylineType.Polyline, true);

            return graph;
        }

        /// <summary>
        /// Draws each enabled group in turn: borders, shoulders, then left and right banks, each on
        /// its own layer and style. Offset points are gathered even when offsets are hidden,
        /// because the embankment step also takes them. The returned flag chooses between
        /// cut-and-fill offsets and single-style offsets.
        /// </summary>
        private void CreateProjectPlatform(CPObjectFilter filter, List<CPGraphCurveH> baselineObjects, List<CPSectionProfileProject> profiles)
        {
            if (Settings.RoadSettings.SectionSettings.ShowBorder)
            {
                CPLayer layer = GetLayer(filter, GraphDocStrings.Border, Settings.RoadSettings.SectionSettings.BorderColor);
                CPStyleLine style = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Border, Settings.RoadSettings.SectionSettings.BorderColor);

                CreateProjectLine(TemplateCode.LeftBorderSingleLeftPlatform, layer, style, baselineObjects, profiles);
                CreateProjectLine(TemplateCode.RightBorderRightPlatform, layer, style, baselineObjects, profiles);

                if (HAlignment.DualCarriageway)
                {
                    CreateProjectLine(TemplateCode.LeftBorderSingleLeftPlatform, layer, style, baselineObjects, profiles);
                    CreateProjectLine(TemplateCode.RightBorderRightPlatform, layer, style, baselineObjects, profiles);
                }
            }

            //Draw border shoulder
            if (Settings.RoadSettings.SectionSettings.ShowBorderShoulder)
            {
                CPLayer layer = GetLayer(filter, GraphDocStrings.Shoulder, Settings.RoadSettings.SectionSettings.BorderShoulderColor);
                CPStyleLine style = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Shoulder, Settings.RoadSettings.SectionSettings.BorderShoulderColor);

                CreateProjectLine(TemplateCode.LeftBorderSingleLeftShoulder, layer, style, baselineObjects, profiles);
                CreateProjectLine(TemplateCode.RightBorderRightShoulder, layer, style, baselineObjects, profiles);

                if (HAlignment.DualCarriageway)
                {
                    CreateProjectLine(TemplateCode.RightBorderSingleLeftShoulder, layer, style, baselineObjects, profiles);
                    CreateProjectLine(TemplateCode.LeftBorderRightShoulder, layer, style, baselineObjects, profiles);
                }
            }

            // Draw cut or fill side...
            if (Settings.RoadSettings.SectionSettings.ShowSide)
            {
                var layer = GetLayer(filter, GraphDocStrings.Side, Settings.RoadSettings.SectionSettings.SideColor);
                var style = (CPStyleLine)CreateStyle(StyleType.Line,GraphDocStrings.Side, Settings.RoadSettings.SectionSettings.SideColor);

                // Bank is the only code looked up per side, so it is drawn twice, with Side.Left
                // and Side.Right; the other codes use the default side.
                CreateProjectLine(TemplateCode.Bank, layer, style, baselineObjects, profiles, Side.Left);
                CreateProjectLine(TemplateCode.Bank, layer, style, baselineObjects, profiles, Side.Right);
            }

            var profileLeftOffset = new List<CPSectionProfilePoint>();
            var profileRightOffset = new List<CPSectionProfilePoint>();
            // This must run before both the offset and the embankment steps. It fills the two
            // lists and also sets Position, and for cut/fill Signal, on the profile points it
            // collects.
            bool sameSignal = GetOffsetPoints(profiles, profileLeftOffset, profileRightOffset);

            if (Settings.RoadSettings.SectionSettings.ShowOffset)
            {
                var layer = GetLayer(filter, GraphDocStrings.Offset, Settings.RoadSettings.SectionSettings.OffsetColor);
                
                // Coloured cut and fill offsets need every stake to have had a real
                // EmbankmentOffset point with an elevation on both sides. Otherwise all offsets
                // fall back to one style.
                if (Settings.RoadSettings.SectionSettings.DiferentiateCutAndFill && sameSignal)
                {
                    GenerateCutAndFillOffsets(layer, profileLeftOffset, profileRightOffset);
                }
                else
                {
                    GenerateFullOffset(layer, profileLeftOffset, profileRightOffset);
                }
            }

            if (Settings.RoadSettings.SectionSettings.ShowBank)
            {
                CreateEmbankment(filter, baselineObjects, profiles, profileLeftOffset, profileRightOffset);
            }
        }

        /// <summary>
        /// For each baseline curve, takes the profiles whose stakes fall inside its station range
        /// and asks SameDistance for the point with the given code. If every stake's point sits at
        /// one shared distance, the curve itself is offset by that distance, giving a true parallel
        /// tangent, arc or spiral. Otherwise the per-stake points are joined into polylines. The
        /// side argument matters only for Bank.
        /// </summary>
        private void CreateProjectLine(TemplateCode code, CPLayer layer, CPStyleLine lineStyle, List<CPGraphCurveH> baselineObjects, List<CPSectionProfileProject> profiles, Side embankmentSide = Side.Left)
        {
            double startProgressive;
            double endProgressive;
            double distance;
            List<CPPoint3D> newPoints;
            CPPolyline polyline;

            foreach (CPGraphCurveH graphCurve in baselineObjects)
            {
                startProgressive = graphCurve.Curve.StartProgressive;

                // The end station is start plus length, so a stake exactly on a joint is counted
                // in both adjoining curves.
                endProgressive = startProgressive + graphCurve.Curve.Length;

                newPoints = SameDistance(code, profiles, startProgressive, endProgressive, out distance, embankmentSide);

                // PositiveInfinity means no single distance was found: distances differ, some
                // stake lacks the point, or no stake lies in range.
                if (distance != Double.PositiveInfinity) // If there exists a unique intern or extern ...
                {
                    ParallelObject(graphCurve, layer, lineStyle, distance);
                }
                else
                {
                    polyline = new CPPolyline();

                    // A null entry marks a stake without the point and closes the current run.
                    // Runs of fewer than two points are dropped, so one isolated stake draws
                    // nothing.
                    foreach (CPPoint3D point in newPoints)
                    {
                        if (point == null)
                        {
                            if (polyline.Points.Count >= 2)
                            {
                                var graph = new CPGraphPolyline(layer, lineStyle, polyline, PolylineType.Polyline, true);
                            }

                            polyline = new CPPolyline();

                            continue;
                        }

                        polyline.Points.Add(point);
                    }

                    if (polyline.Points.Count >= 2)
                    {
                        var graph = new CPGraphPolyline(layer, lineStyle, polyline, PolylineType.Polyline, true);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the profiles in list order, skipping those before startProgressive and stopping at
        /// the first one beyond endProgressive, with both comparisons made after rounding to three
        /// decimals; this relies on the profiles being sorted by station. For each stake it returns
        /// the stake position moved by minus the point's Distance along the stake azimuth, or null
        /// where the point or its distance is missing. Example: distances 3.5, 3.5, 3.5 give 3.5,
        /// while 3.5, 3.6 give PositiveInfinity.
        /// </summary>
        private List<CPPoint3D> SameDistance(TemplateCode code, List<CPSectionProfileProject> profiles, double startProgressive, double endProgressive, out double distance, Side embankmentSide)
        {
            bool unique = true;
            CPSectionProfilePoint point;
            CPPoint3D position;

            distance = Double.PositiveInfinity;

            var newPoints = new List<CPPoint3D>();

            foreach (CPSectionProfileProject profile in profiles)
            {
                var stake = (CPStake)profile.Parent;

                if (CPMath.Fix((double)stake.Progressive, 3) < CPMath.Fix(startProgressive, 3))
                    continue;
                if (CPMath.Fix((double)stake.Progressive, 3) > CPMath.Fix(endProgressive, 3))
                    break;

                // The profile is asked for a side only for Bank; other codes are looked up by code
                // alone.
                if(code!=TemplateCode.Bank)
                    point = profile.GetPoint(code);
                else
                    point = profile.GetPoint(code, embankmentSide);

                if (point == null || point.Distance == null )
                {
                    unique = false;
                    newPoints.Add(null);
                    continue;
                }

                // Each distance is compared only with the previous one. That is enough, because
                // any mismatch clears unique for the rest of the walk.
                if (distance != Double.PositiveInfinity)
                {
                    if (CPMath.Fix(distance, 3) != CPMath.Fix((double)point.Distance, 3))
                    {
                        unique = false;
                    }
                }

                distance = (double)point.Distance;

                position = new CPPoint3D(stake.Position, stake.Azimuth, -(double)point.Distance);

                newPoints.Add(position);
            }

            if (!unique)
                distance = Double.PositiveInfinity;

            return newPoints;
        }
       
        /// <summary>
        /// For each non-null profile, adds one point per side: that side's EmbankmentOffset point,
        /// or if there is none, the profile's first point (left) or last point (right). Each added
        /// point gets a Position at the stake moved by minus its Distance, with Z set to its
        /// elevation, or PositiveInfinity when it has none. The result turns false once any side
        /// used a fallback point or had no elevation.
        /// </summary>
        private bool GetOffsetPoints(List<CPSectionProfileProject> profiles, List<CPSectionProfilePoint> leftOffset, List<CPSectionProfilePoint> rightOffset)
        {
            bool sameSignal = true;
            CPStake stake;
            CPSectionProfilePoint point;
            double? z;

            foreach(CPSectionProfileProject profile in profiles)
            {
                if(profile == null)
                {
                    continue;
                }

                stake = (CPStake)profile.Parent;

                point = profile.GetPoint(TemplateCode.EmbankmentOffset, Side.Left);

                if (point == null)
                {
                    if (profile.Points.Count > 0)
                        point = profile.Points[0];

                    sameSignal = false;
                }
                else if (sameSignal && Settings.RoadSettings.SectionSettings.DiferentiateCutAndFill)
                {
                    // Signal compares the offset with the Bank point on the same side: an offset
                    // higher than the bank gives -1, otherwise 1, and equal elevations also give
                    // 1. Example: offset 102 and bank 100 give -1. Signals stop being set once
                    // sameSignal is false, because the colouring will not be used then.
                    CPSectionProfilePoint pointCrown = profile.GetPoint(TemplateCode.Bank, Side.Left);
                    if (pointCrown != null)
                    {
                        point.Signal = ((double)point.Elevation > (double)pointCrown.Elevation) ? -1 : 1;
                    }
                }

                z = point.Elevation;

                point.Position = new CPPoint3D(stake.Position, stake.Azimuth, -(double)point.Distance);

                if (z == null)
                {
                    sameSignal = false;
                }

                //Offset point
                point.Position.Z = z == null ? Double.PositiveInfinity : (double)z;

                leftOffset.Add(point);

                // The right side mirrors the left, with the profile's last point as the fallback.
                point = profile.GetPoint(TemplateCode.EmbankmentOffset, Side.Right);

                if (point == null)
                {
                    if (profile.Points.Count > 0)
                        point = profile.Points[profile.Points.Count - 1];

                    sameSignal = false;
                }
                else if (sameSignal && Settings.RoadSettings.SectionSettings.DiferentiateCutAndFill)
                {
                    CPSectionProfilePoint pointCrown = profile.GetPoint(TemplateCode.Bank, Side.Right);
                    if (pointCrown != null)
                    {
                        point.Signal = ((double)point.Elevation > (double)pointCrown.Elevation) ? -1 : 1;
                    }
                }

                z = point.Elevation;

                point.Position = new CPPoint3D(stake.Position, stake.Azimuth, -(double)point.Distance);

                if(z == null)
                {
                    sameSignal = false;
                }

                //Offset point
                point.Position.Z = z == null ? Double.PositiveInfinity : (double)z;

                rightOffset.Add(point);
            }

            return sameSignal;
        }
       
        /// <summary>
        /// Draws each side's offsets in one style as polylines. A run breaks at any entry that is
        /// null, lacks an elevation, or is a fallback point whose code is not EmbankmentOffset.
        /// Runs shorter than two points are dropped. Each drawn point is a new CPPoint3D built from
        /// the point's Position.
        /// </summary>
        private void GenerateFullOffset(CPLayer layer, List<CPSectionProfilePoint> leftOffset, List<CPSectionProfilePoint> rightOffset)
        {
            var style = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Offset, Settings.RoadSettings.SectionSettings.OffsetColor);
            var polyline = new CPPolyline();

            foreach (CPSectionProfilePoint point in leftOffset)
            {
                if (point == null || point.Elevation == null || point.Code != TemplateCode.EmbankmentOffset)
                {
                    if (polyline.Points.Count >= 2)
                    {
                        var graph = new CPGraphPolyline(layer, style, polyline, PolylineType.Polyline, true);
                    }

                    polyline = new CPPolyline();

                    continue;
                }

                polyline.Points.Add(new CPPoint3D(point.Position));
            }

            if (polyline.Points.Count >= 2)
            {
                var graph = new CPGraphPolyline(layer, style, polyline, PolylineType.Polyline, true);
            }

            // A fresh polyline keeps the right side from continuing the left side's last run.
            polyline = new CPPolyline();

            foreach (CPSectionProfilePoint point in rightOffset)
            {
                if (point == null || point.Elevation == null || point.Code != TemplateCode.EmbankmentOffset)
                {
                    if (polyline.Points.Count >= 2)
                    {
                        var graph = new CPGraphPolyline(layer, style, polyline, PolylineType.Polyline, true);
                    }

                    polyline = new CPPolyline();

                    continue;
                }

                polyline.Points.Add(new CPPoint3D(point.Position));
            }

            if (polyline.Points.Count >= 2)
            {
                var graph = new CPGraphPolyline(layer, style, polyline, PolylineType.Polyline, true);
            }
        }
        
        /// <summary>
        /// Both sides share one cut style and one fill style but are split separately, so a colour
        /// change on one side has no effect on the other.
        /// </summary>
        private void GenerateCutAndFillOffsets(CPLayer layer, List<CPSectionProfilePoint> leftOffset, List<CPSectionProfilePoint> rightOffset)
        {
            var cutStyle = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.CutOffset, Settings.RoadSettings.SectionSettings.CutOffsetColor);

            var fillStyle = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.FillOffset, Settings.RoadSettings.SectionSettings.FillOffsetColor);

            GenerateDifferentiatedOffset(layer, cutStyle, fillStyle, leftOffset);
            
            GenerateDifferentiatedOffset(layer, cutStyle, fillStyle, rightOffset);
        }
       
        /// <summary>
        /// Splits one side's offset points into runs of equal Signal, drawn in the fill style for 1
        /// and the cut style for anything else; lists with fewer than two points draw nothing.
        /// Points are built from X, Y and Elevation rather than from Position. This path relies on
        /// every elevation being present, which the caller's sameSignal check ensures.
        /// </summary>
        private void GenerateDifferentiatedOffset(CPLayer layer, CPStyleLine cutStyle, CPStyleLine fillStyle, List<CPSectionProfilePoint> offset)
        {
            if (offset.Count < 2)
            {
                return;
            }

            CPPolyline polyline = new CPPolyline();
            // The first point's signal starts the first run, so the first point never triggers a
            // split and the polyline is never empty when a split reads its last point.
            double signal = offset[0].Signal;
            CPPoint3D meanPoint, lastPoint;

            foreach (CPSectionProfilePoint point in offset)
            {
                // When the sign flips, the segment is closed at the midpoint between the last
                // point and the new one, and the next segment starts from that same midpoint and
                // goes on to the new point, so the two colours meet. Example: X values 10 and 14
                // give a join at 12.
                if (point.Signal != signal)
                {
                    lastPoint = polyline.Points[polyline.Points.Count - 1];

                    meanPoint = new CPPoint3D();

                    meanPoint.X = lastPoint.X + (point.X - lastPoint.X) / 2;
                    meanPoint.Y = lastPoint.Y + (point.Y - lastPoint.Y) / 2;
                    // Z averages the last drawn Z with the new point's Elevation; for example, 100
                    // and 104 give 102.
                    meanPoint.Z = lastPoint.Z + ((double)point.Elevation - lastPoint.Z) / 2;

                    polyline.Points.Add(new CPPoint3D(meanPoint));

                    // The closed run is drawn in the style of the signal it had before the flip.
                    var graph = new CPGraphPolyline(layer, signal == 1 ? fillStyle : cutStyle, polyline, PolylineType.Polyline, true);

                    polyline = new CPPolyline();

                    polyline.Points.Add(new CPPoint3D(meanPoint));
                    polyline.Points.Add(new CPPoint3D(point.X, point.Y, (double)point.Elevation));

                    signal = point.Signal;
                }
                else
                {
                    polyline.Points.Add(new CPPoint3D(point.X, point.Y, (double)point.Elevation));
                }
            }

            if (polyline.Points.Count >= 2)
            {
                var graph = new CPGraphPolyline(layer, signal == 1 ? fillStyle : cutStyle, polyline, PolylineType.Polyline, true);
            }
        }
        
        /// <summary>
        /// Collects one side's terrain points that have an elevation, walking from the first point
        /// for Left or from the last point for Right, and stopping at the first Bank code.
        /// Right-side points therefore come back in reverse profile order, and if there is no Bank
        /// point the walk covers the whole profile. Each collected point gets a Position at the
        /// stake shifted by minus its Distance along the stake azimuth, with Z set to its terrain
        /// elevation. The elevation filter keeps the later cast to double from failing.
        /// </summary>
        private List<CPSectionProfilePoint> GetBankPoints(CPSectionProfileProject profile, Side side)
        {
            var bankPoints = new List<CPSectionProfilePoint>();

            if (side == Side.Left)
            {
                for (int i = 0; i < profile.Points.Count; i++)
                {
                    if (profile.Points[i].Code == TemplateCode.Bank)
                    {
                        break;
                    }

                    if (profile.Points[i].Code == TemplateCode.TerrainPoint)
                    {
                        if(profile.Points[i].Elevation != null)
                            bankPoints.Add(profile.Points[i]);
                    }
                }
            }
            else
            {
                for (int i = profile.Points.Count - 1; i >= 0; i--)
                {
                    if (profile.Points[i].Code == TemplateCode.Bank)
                    {
                        break;
                    }

                    if (profile.Points[i].Code == TemplateCode.TerrainPoint)
                    {
                        if (profile.Points[i].Elevation != null)
                            bankPoints.Add(profile.Points[i]);
                    }
                }
            }

            var stake = (CPStake)profile.Parent;
            double? z;

            foreach (CPSectionProfilePoint point in bankPoints)
            {
                z = point.Elevation;

                point.Position = new CPPoint3D(stake.Position, stake.Azimuth, -(double)point.Distance);

                //Convert terrain z to offset z
                point.Position.Z = (double)z;
            }

            return bankPoints;
        }
    }
}

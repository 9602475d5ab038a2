/*
 * Builds the plan drawing of a road from its cross-section profiles and stakes: bank lines on each
 * side, domain strip bands, section lines, section points, and stake ticks with labels. For bank
 * lines, the filter-level CreateEmbankment creates one layer and style and runs a pass for each
 * side. Each pass groups bank points by name and profile index (GetBankPoints), maps each baseline
 * curve to a range of profile indexes (GetIndexes), and splits that range into runs of usable
 * points. GenerateBank draws each run. It follows the curve geometry when SameDistance finds a
 * constant offset, and otherwise draws a polyline. The profile list and the offset lists are
 * indexed alike, and every profile's Parent is cast to CPStake.
 */
namespace CPGraphic.Document
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using SysaNix;

    using TortaTix;
    using TortaTix.BasicObjects;
    using TortaTix.General;
    using TortaTix.Point;
    using TortaTix.Roads;
    using TortaTix.Roads.HorizontalAlignment;
    using TortaTix.Roads.Sections;
    using TortaTix.Roads.Super;

    using CPGraphic.Attribute;
    using CPGraphic.Font;
    using CPGraphic.GraphObject;
    using CPGraphic.GraphObject.CurveH;
    using CPGraphic.Layer;
    using CPGraphic.Style;

    public partial class CPGraphDocRoad : CPGraphDoc
    {
        /// <summary>
        /// Returns, for each bank point name, a list with one slot per profile, holding that
        /// profile's point or null. For example, if profile 0 has point A, profile 1 has B and
        /// profile 2 has A, the result is A: [a0, null, a2] and B: [null, b1, null].
        /// </summary>
        private Dictionary<string, List<CPSectionProfilePoint>> GetBankPoints(List<CPSectionProfileProject> profiles, Side side)
        {
            Dictionary<string, List<CPSectionProfilePoint>> points =
                new Dictionary<string, List<CPSectionProfilePoint>>();

            // Invariant: after iteration j, every list in the dictionary has exactly j + 1
            // entries, so in the end each list has profiles.Count entries and can be indexed by
            // profile index.
            for (int j = 0; j < profiles.Count; j++)
            {
                // Open slot j in every name seen so far; it stays null unless this profile has a
                // point with that name.
                foreach (KeyValuePair<string, List<CPSectionProfilePoint>> keyValue in points)
                {
                    keyValue.Value.Add(null);
                }

                CPSectionProfileProject profile = profiles[j];

                // Calls the single-profile overload, which returns that profile's bank points for
                // the given side.
                List<CPSectionProfilePoint> mybankPoints = GetBankPoints(profile, side);
                foreach (CPSectionProfilePoint bankPoint in mybankPoints)
                {
                    if (!points.ContainsKey(bankPoint.Name))
                    {
                        List<CPSectionProfilePoint> pointslist = new List<CPSectionProfilePoint>();
                        // A name seen for the first time is back-filled with j + 1 nulls, so its
                        // list lines up with the lists that already exist.
                        for (int i = 0; i <= j; i++)
                        {
                            pointslist.Add(null);
                        }

                        points.Add(bankPoint.Name, pointslist);
                    }

                    // If one profile yields two points with the same name, the later one
                    // overwrites the earlier.
                    points[bankPoint.Name][j] = bankPoint;
                }
            }

            return points;
        }

        /// <summary>
        /// Finds the profile indexes whose stake progressives match the curve's start and end, both
        /// fixed to three decimals, and returns -1 for a bound that has no exact match. startIndex
        /// takes the last match at the start before the loop stops, and endIndex takes the first
        /// match at the end. For a zero-length curve, both get the same index.
        /// </summary>
        private void GetIndexes(CPGraphCurveH curve, List<CPSectionProfileProject> profiles, out int startIndex, out int endIndex)
        {
            startIndex = endIndex = -1;
            double startProgressive = CPMath.Fix(curve.Curve.StartProgressive, 3);
            double endProgressive = CPMath.Fix(curve.Curve.StartProgressive + curve.Curve.Length, 3);

            for (var k = 0; k < profiles.Count; k++)
            {
                CPStake stake = (CPStake)profiles[k].Parent;
                double progressive = CPMath.Fix((double)stake.Progressive, 3);

                if (progressive == startProgressive)
                {
                    startIndex = k;
                }

                if (progressive == endProgressive)
                {
                    endIndex = k;
                    // Stopping here keeps profiles after the curve end from changing startIndex.
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the stake-to-bank-point distance if it is the same, fixed to three decimals, at
        /// every profile in the range, and null otherwise. The caller only passes ranges where
        /// every bank point is non-null. Because each value is compared with the previous one and
        /// fixed equality is transitive, all values in the range agree. The value returned is the
        /// last raw distance.
        /// </summary>
        private double? SameDistance(List<CPSectionProfileProject> profiles, List<CPSectionProfilePoint> bankPoints, int startIndex, int endIndex)
        {
            // PositiveInfinity marks that no distance has been read yet, so the first profile is
            // never compared.
            double distance = double.PositiveInfinity;

            for (int i = startIndex; i <= endIndex; i++)
            {
                CPStake stake = (CPStake)profiles[i].Parent;
                CPSectionProfilePoint bankPoint = bankPoints[i];
                double mydistance = stake.Position.GetDistance(bankPoint.Position);

                if (distance != double.PositiveInfinity && CPMath.Fix(distance, 3) != CPMath.Fix(mydistance, 3))
                {
                    return null;
                }

                distance = mydistance;
            }

            return distance;
        }

        /// <summary>
        /// Draws one run of bank points, from startIndex to endIndex, for one curve. startLine and
        /// endLine are the offset segments just outside the run. The drawing is clipped to them so
        /// that it meets the offset line between profiles. isFirst and isLast mean the run touches
        /// the curve's own bounds; there, no clipping line is built, and index startIndex - 1 or
        /// endIndex + 1 is never read.
        /// </summary>
        private void GenerateBank(CPLayer layer, CPStyleLine lineStyle, CPGraphCurveH curve, List<CPSectionProfilePoint> bankPoints, List<CPSectionProfileProject> profiles, List<CPSectionProfilePoint> offset, Side side, int startIndex, bool isFirst, int endIndex, bool isLast, double? distance)
        {
            // Punto antes de iniciar la banca
            CPLine startLine = null;
            // isFirst false implies startIndex - 1 is still inside the curve's range, so it is a
            // valid index. Both offset points must exist for the segment to be built.
            if (!isFirst && offset[startIndex - 1] != null && offset[startIndex] != null)
            {
                startLine = new CPLine(offset[startIndex - 1].Position, offset[startIndex].Position);
            }

            // Punto después de finalizar la banca
            CPLine endLine = null;
            if (!isLast && offset[endIndex + 1] != null && offset[endIndex] != null)
            {
                endLine = new CPLine(offset[endIndex].Position, offset[endIndex + 1].Position);
            }

            // A null distance means the bank is not parallel to the axis, so the bank points are
            // joined directly, as straight segments.
            if (distance == null)
            {
                // DIBUJAR BANCA POLIGONAL
                CPPolyline polyline = new CPPolyline();
                
                // Generamos las rectas limites
                
                if (startLine != null)
                {
                    // The bank is extended back from its first point. A point is placed at the
                    // previous stake, at the same perpendicular offset as the first bank point
                    // (positive offset for left, negative for right). The line through it and the
                    // first bank point is then cut with startLine.
                    CPStake bankStake = (CPStake)profiles[startIndex].Parent;
                    double profileStaticDistance = bankStake.Position.GetDistance(bankPoints[startIndex].Position);

                    CPStake prevStake = (CPStake)profiles[startIndex - 1].Parent;
                    CPPoint3D computedStart = new CPPoint3D(prevStake.Position, (double)prevStake.Azimuth, side == Side.Left ? profileStaticDistance : -profileStaticDistance);
                    CPLine endLimit = new CPLine(computedStart, bankPoints[startIndex].Position);

                    // If there is no intersection, the polyline simply starts at the first bank
                    // point.
                    CPPoint3D latInters = startLine.Intersection(endLimit);
                    if (latInters != null)
                    {
                        polyline.Points.Add(latInters);
                    }
                }

                for (int i = startIndex; i <= endIndex; i++)
                {
                    polyline.Points.Add(new CPPoint3D(bankPoints[i].Position));
                }

                if (endLine != null)
                {
                    // This mirrors the start case: the last bank point's offset is projected at
                    // the next stake, and that line is cut with endLine.
                    CPStake bankStake = (CPStake)profiles[endIndex].Parent;
                    double profileStaticDistance = bankStake.Position.GetDistance(bankPoints[endIndex].Position);

                    CPStake nextStake = (CPStake)profiles[endIndex + 1].Parent;
                    CPPoint3D computedEnd = new CPPoint3D(nextStake.Position, (double)nextStake.Azimuth, side == Side.Left ? profileStaticDistance : -profileStaticDistance);
                    CPLine endLimit = new CPLine(computedEnd, bankPoints[endIndex].Position);

                    CPPoint3D latInters = endLine.Intersection(endLimit);
                    if (latInters != null)
                    {
                        polyline.Points.Add(latInters);
                    }
                }

                // A single point cannot form a line, so runs that give only one point draw
                // nothing.
                if (polyline.Points.Count > 1)
                {
                    new CPGraphPolyline(layer, lineStyle, polyline, PolylineType.Line);
                }
            }
            else
            {
                // GENERAR BANDA
                switch (curve.GraphType)
                {
                    case GraphType.CurveHTangent:
                        // On a tangent, the bank is the axis line moved sideways by the constant
                        // distance. The intersections with the clipping segments are taken on that
                        // parallel, and the bank points lie between them.
                        CPLine tangent = ((CPCurveHTangent)curve.Curve).Line;
                        // Parallel takes the opposite sign convention from the point-offset
                        // constructor: negative distance for the left side.
                        CPLine parallelLine = tangent.Parallel(side == Side.Left ? -distance.Value : distance.Value);

                        CPPolyline bankPolyline = new CPPolyline();
                        if (startLine != null)
                        {
                            CPPoint3D latInters = startLine.Intersection(parallelLine);
                            if (latInters != null)
                            {
                                bankPolyline.Points.Add(latInters);
                            }
                        }

                        for (int i = startIndex; i <= endIndex; i++)
                        {
                            bankPolyline.Points.Add(new CPPoint3D(bankPoints[i].Position));
                        }

                        if (endLine != null)
                        {
                            CPPoint3D latInters = endLine.Intersection(parallelLine);
                            if (latInters != null)
                            {
                                bankPolyline.Points.Add(latInters);
                            }
                        }

                        if (bankPolyline.Points.Count > 1)
                        {
                            new CPGraphPolyline(layer, lineStyle, bankPolyline, PolylineType.Line);
                        }

                        break;

                    case GraphType.CurveHCircular:
                        // The arc is a copy, so the curve's own arc is left unchanged when its
                        // radius and angles are edited. The bank's radius grows on the left of a
                        // clockwise arc and shrinks on the left of a counterclockwise one; the
                        // right side does the reverse. For example, a clockwise arc of radius 100
                        // with distance 8 gives 108 on the left and 92 on the right.
                        CPCurveHCircular circular = (CPCurveHCircular)curve.Curve;
                        CPArc arc = new CPArc(circular.Arc);

                        if (arc.Sense == ArcSense.Clockwise)
                        {
                            arc.Radius += side == Side.Left ? distance.Value : -distance.Value;
                        }
                        else
                        {
                            arc.Radius += side == Side.Left ? -distance.Value : distance.Value;
                        }

                        if (startLine != null)
                        {
                            CPPoint3D pt1 = new CPPoint3D();
                            CPPoint3D pt2 = new CPPoint3D();

                            // Of the two intersection points, the first is used to trim the start
                            // angle if it is valid, within the tolerance 15 given to
                            // CheckPointInArcLimit, and on the startLine segment. The second is
                            // tried next.
                            arc.Intersection(startLine, ref pt1, ref pt2);
                            if (pt1.IsValid() && arc.CheckPointInArcLimit(pt1, 15) && startLine.CheckPointIsOverSegment(pt1))
                            {
                                arc.StartAngle = new CPAngle(arc.Center, pt1);
                            }
                            else
                            {
                                if (pt2.IsValid() && arc.CheckPointInArcLimit(pt2, 15) && startLine.CheckPointIsOverSegment(pt2))
                                {
                                    arc.StartAngle = new CPAngle(arc.Center, pt2);
                                }
                                else
                                {
                                    // If neither point qualifies, this break leaves the switch, so
                                    // no arc is drawn for this run.
                                    break;
                                }
                            }
                        }

                        if (endLine != null)
                        {
                            CPPoint3D pt1 = new CPPoint3D();
                            CPPoint3D pt2 = new CPPoint3D();

                            arc.Intersection(endLine, ref pt1, ref pt2);
                            // As at the start end, the point must be near the arc and lie on the
                            // end offset segment.
                            if (pt1.IsValid() && arc.CheckPointInArcLimit(pt1, 15) && endLine.CheckPointIsOverSegment(pt1))
                            {
                                arc.EndAngle = new CPAngle(arc.Center, pt1);
                            }
                            else
                            {
                                if (pt2.IsValid() && arc.CheckPointInArcLimit(pt2, 15) && endLine.CheckPointIsOverSegment(pt2))
                                {
                                    arc.EndAngle = new CPAngle(arc.Center, pt2);
                                }
                                else
                                {
                                    // As at the start, a failed end trim leaves the switch before
                                    // the arc is created.
                                    break;
                                }
                            }
                        }

                        // The true argument is passed unchanged to CPGraphArc.
                        new CPGraphArc(layer, lineStyle, arc, true);

                        break;

                    case GraphType.CurveHSpiral:
                        // For a spiral, ParallelSpiral returns a graphic polyline offset by the
                        // signed distance. That polyline's points are then trimmed in place
                        // against the clipping segments.
                        CPCurveHSpiral spiral = (CPCurveHSpiral)curve.Curve;

                        CPGraphPolyline spiralBank = (CPGraphPolyline)ParallelSpiral(layer, lineStyle, spiral, side == Side.Left ? -distance.Value : distance.Value);

                        // Find the first point under startLine
                        if (startLine != null)
                        {
                            // Points are taken off the front one at a time. The first segment that
                            // meets startLine gets the meeting point put back as its new start. If
                            // no segment meets it, the loop stops with a single point left.
                            while (spiralBank.Polyline.Points.Count > 1)
                            {
                                CPLine spiralLine = new CPLine(new CPPoint3D(spiralBank.Polyline.Points[0]), new CPPoint3D(spiralBank.Polyline.Points[1]));
                                spiralBank.Polyline.Points.RemoveAt(0);
                                CPPoint3D sectionIntersection = startLine.Intersection(spiralLine);
                                if (sectionIntersection != null)
                                {
                                    spiralBank.Polyline.Points.Insert(0, sectionIntersection);
                                    break;
                                }
                            }
                        }

                        if (endLine != null)
                        {
                            // This mirrors the start trim, from the back. Each removed last point
                            // is tested through the segment it forms with the point before it, and
                            // the intersection is appended as the new end.
                            while (spiralBank.Polyline.Points.Count > 1)
                            {
                                int count = spiralBank.Polyline.Points.Count;
                                CPLine spiralLine = new CPLine(new CPPoint3D(spiralBank.Polyline.Points[count - 1]), new CPPoint3D(spiralBank.Polyline.Points[count - 2]));
                                spiralBank.Polyline.Points.RemoveAt(count - 1);
                                CPPoint3D sectionIntersection = endLine.Intersection(spiralLine);
                                if (sectionIntersection != null)
                                {
                                    spiralBank.Polyline.Points.Add(sectionIntersection);
                                    break;
                                }
                            }
                        }

                        break;
                    default:
                        // Only tangent, circular and spiral curves can carry a constant-offset
                        // bank. Any other curve type throws, naming the type.
                        throw new InvalidDataException("CPGraphDoc.GenerateBank: " + curve.GraphType.ToString());
                }
            }
        }

        /// <summary>
        /// Draws all bank lines on one side. For each curve whose start and end both match
        /// profiles, each named bank line is split into runs of consecutive profiles whose point
        /// exists and whose elevation is not positive infinity. For example, with range 3..7 and
        /// usable points at 3, 4, 6 and 7, the runs are 3–4 (isFirst true) and 6–7 (isLast true).
        /// The run 3–4 is then clipped at its end by the offset segment between profiles 4 and 5.
        /// </summary>
        private void CreateEmbankment(CPLayer layer, CPStyleLine lineStyle, List<CPGraphCurveH> baselineObjects, List<CPSectionProfileProject> profiles, List<CPSectionProfilePoint> offset, Side side)
        {
            Dictionary<string, List<CPSectionProfilePoint>> bankPoints = GetBankPoints(profiles, side);

            foreach (CPGraphCurveH curve in baselineObjects)
            {
                int startIndex;
                int endIndex;

                GetIndexes(curve, profiles, out startIndex, out endIndex);
                if (startIndex != -1 && endIndex != -1)
                {
                    foreach (KeyValuePair<string, List<CPSectionProfilePoint>> keyValue in bankPoints)
                    {
                        List<CPSectionProfilePoint> mybankPoints = keyValue.Value;

                        int iniSeg = -1;
                        int finSeg = -1;

                        for (int i = startIndex; i <= endIndex; i++)
                        {
                            // A null slot or an infinite elevation ends the current run.
                            if (mybankPoints[i] != null && mybankPoints[i].Elevation != double.PositiveInfinity)
                            {
                                if (iniSeg == -1)
                                {
                                    iniSeg = i;
                                }

                                finSeg = i;
                            }
                            else
                            {
                                if (iniSeg != -1)
                                {
                                    // The run just closed ended at finSeg, the last usable index
                                    // before this gap.
                                    double? distance = SameDistance(profiles, mybankPoints, iniSeg, finSeg);

                                    GenerateBank(layer, lineStyle, curve, mybankPoints, profiles, offset, side, iniSeg, iniSeg == startIndex, finSeg, finSeg == endIndex, distance);
                                }

                                // The run state is reset so the next usable point starts a new
                                // run.
                                iniSeg = finSeg = -1;
                            }
                        }

                        // Generate Last
                        if (iniSeg != -1)
                        {
                            double? distance = SameDistance(profiles, mybankPoints, iniSeg, finSeg);

                            GenerateBank(layer, lineStyle, curve, mybankPoints, profiles, offset, side, iniSeg, iniSeg == startIndex, finSeg, finSeg == endIndex, distance);
                        }
                    }               
                }
            }
        }

        /// <summary>
        /// Creates the bank layer and line style once, from the bank color in the section settings.
        /// Both sides use them, each with its own offset list.
        /// </summary>
        private void CreateEmbankment(CPObjectFilter filter, List<CPGraphCurveH> baselineObjects, List<CPSectionProfileProject> profiles, List<CPSectionProfilePoint> leftOffset, List<CPSectionProfilePoint> rightOffset)
        {
            CPStyleLine bankStyle = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Bank, Settings.RoadSettings.SectionSettings.BankColor);
            CPLayer layer = GetLayer(filter, GraphDocStrings.Bank, Settings.RoadSettings.SectionSettings.BankColor);

            CreateEmbankment(layer, bankStyle, baselineObjects, profiles, leftOffset, Side.Left);
            CreateEmbankment(layer, bankStyle, baselineObjects, profiles, rightOffset, Side.Right);
        }

        /// <summary>
        /// Draws the two domain strip lines, at plus and minus BandWidth from each stake along its
        /// azimuth. Null bounds leave that end open. The stakes must be in ascending progressive
        /// order, because the first stake past endProgressive ends the loop.
        /// </summary>
        private void CreateDomainStrip(CPObjectFilter filter, CPStakeCollection stakes, double? startProgressive, double? endProgressive)
        {
            CPPolyline leftStrip = new CPPolyline(PolylineType.Line);
            CPPolyline rightStrip = new CPPolyline(PolylineType.Line);

            foreach (CPStake stake in stakes)
            {
                if (startProgressive != null)
                {
                    // Progressives are compared after fixing to three decimals, so tiny
                    // floating-point differences do not drop a stake that lies on a bound.
                    if (CPMath.Fix((double)stake.Progressive, 3) < CPMath.Fix((double)startProgressive, 3))
                    {
                        continue;
                    }
                }

                if (endProgressive != null)
                {
                    if (CPMath.Fix((double)stake.Progressive, 3) > CPMath.Fix((double)endProgressive, 3))
                    {
                        break;
                    }
                }

                CPPoint3D leftPoint = new CPPoint3D(stake.Position, (double)stake.Azimuth, Settings.RoadSettings.SectionSettings.BandWidth);
                CPPoint3D rightPoint = new CPPoint3D(stake.Position, (double)stake.Azimuth, -Settings.RoadSettings.SectionSettings.BandWidth);
                leftStrip.Points.Add(leftPoint);
                rightStrip.Points.Add(rightPoint);
            }

            // Both strips always have the same number of points, so checking one is enough. Fewer
            // than two points draw nothing, and no layer or style is created.
            if (leftStrip.Points.Count > 1)
            {
                CPLayer layer = GetLayer(filter, GraphDocStrings.Band, Settings.RoadSettings.SectionSettings.BandColor);
                CPStyleLine style = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Band, Settings.RoadSettings.SectionSettings.BandColor);
                new CPGraphPolyline(layer, style, leftStrip, PolylineType.Line);
                new CPGraphPolyline(layer, style, rightStrip, PolylineType.Line);
            }
        }

        /// <summary>
        /// Draws one straight line per profile, from its first point to its last after sorting,
        /// placed by offsetting from the stake along its azimuth. Interior points do not affect the
        /// line. Null profiles and profiles with fewer than two points are skipped.
        /// </summary>
        private void CreateSections(CPObjectFilter filter, List<CPSectionProfileProject> profiles)
        {
            CPLayer layer = GetLayer(filter, GraphDocStrings.Sections, Settings.RoadSettings.SectionSettings.CrossSectionsColor);
            CPStyleLine style = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Sections, Settings.RoadSettings.SectionSettings.CrossSectionsColor);

            foreach (CPSectionProfileProject profile in profiles)
            {
                if (profile != null && profile.Points.Count >= 2)
                {
                    CPStake stake = (CPStake)profile.Parent;
                    // SortPoints reorders the profile's own point list, so the profile stays
                    // sorted after this method returns.
                    profile.SortPoints();
                    // Distances are negated, matching the offset sign CreatePoints uses for the
                    // same profile points.
                    CPPoint3D initPoint = new CPPoint3D(stake.Position, stake.Azimuth.Radian, -profile.Points[0].Distance.Value);
                    CPPoint3D endPoint = new CPPoint3D(stake.Position, stake.Azimuth.Radian, -profile.Points[profile.Points.Count - 1].Distance.Value);

                    CPGraphPolyline graphline = new CPGraphPolyline(layer, style);
                    graphline.Add3DPoint(initPoint);
                    graphline.Add3DPoint(endPoint);
                }
            }
        }

        /// <summary>
        /// Places a point symbol for each profile point that has an elevation, labelled with its
        /// name and description, at the plan position given by its offset from the stake.
        /// </summary>
        private void CreatePoints(CPObjectFilter filter, List<CPSectionProfileProject> profiles)
        {
            CPLayer layer = GetLayer(filter, GraphDocStrings.SectionPoints, Settings.RoadSettings.SectionSettings.ProjectPoint.SymbolProperties.Color);
            CPStylePoint style = GetPointStyle(GraphDocStrings.SectionPoints, Settings.RoadSettings.SectionSettings.ProjectPoint);

            CPPoint3D position;
            foreach (CPSectionProfileProject profile in profiles)
            {
                if (profile != null)
                {
                    CPStake stake = (CPStake)profile.Parent;
                    foreach (CPSectionProfilePoint point in profile.Points)
                    {
                        // A distance that fixes to zero takes the stake's coordinates directly
                        // instead of offsetting along the azimuth.
                        if (CPMath.Fix(point.Distance.Value, 3) == 0)
                        {
                            position = new CPPoint3D(stake.X.Value, stake.Y.Value, 0);
                        }
                        else
                        {
                            position = new CPPoint3D(stake.Position, stake.Azimuth.Radian, -point.Distance.Value);
                        }

                        // Points without an elevation are skipped entirely. The Z coordinate is
                        // set from the elevation only for those that are drawn.
                        if (point.Elevation != null)
                        {
                            position.Z = point.Elevation.Value;
                            new CPGraphPoint(layer, style, position, point.Name, point.Description);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws a short construction tick along each stake's azimuth, within the optional
        /// progressive bounds, and labels the stakes that fall on the labelling interval. As in
        /// CreateDomainStrip, stakes must be in ascending progressive order for the end bound to
        /// work.
        /// </summary>
        private void CreateStakes(CPObjectFilter filter, CPStakeCollection stakes, double? startProgressive, double? endProgressive)
        {
            CPLayer layer = GetLayer(filter, GraphDocStrings.Stakes, Settings.RoadSettings.StakeoutSettings.StakesColor);
            CPStyleLine style = (CPStyleLine)CreateStyle(StyleType.Line, GraphDocStrings.Stakes, Settings.RoadSettings.StakeoutSettings.StakesColor);

            CPStyleLabel labelStyle = GetLabelStyle(GraphDocStrings.Stakes, Settings.RoadSettings.StakeoutSettings.LabelFont);
            labelStyle.LabelAlignment = TextAlignment.BottomCenter;

            // The tick length scales with the drawing scale: for example, StakeLineSize 5 at
            // CurrentScale 1000 gives 5 / 1000 * 1000 = 5 drawing units.
            double stakeLineSize = Settings.RoadSettings.StakeoutSettings.StakeLineSize / 1000 * CurrentScale;

            foreach (CPStake stake in stakes)
            {
                if (startProgressive != null)
                {
                    if (CPMath.Fix((double)stake.Progressive, 3) < CPMath.Fix((double)startProgressive, 3))
                    {
                        continue;
                    }
                }

                if (endProgressive != null)
                {
                    if (CPMath.Fix((double)stake.Progressive, 3) > CPMath.Fix((double)endProgressive, 3))
                    {
                        break;
                    }
                }

                // The tick starts at the stake's plan position with Z forced to 0.
                CPPoint3D initial = new CPPoint3D(stake.Position.X, stake.Position.Y, 0);
                CPPoint3D final = new CPPoint3D(initial, (double)stake.Azimuth, stakeLineSize);
                CPGraphPolyline graphStake = new CPGraphPolyline(layer, style, initial, final);
                graphStake.Construction = true;

                // A stake is labelled when its progressive, fixed to three decimals, leaves no
                // remainder by StakeoutInterval times Interval. For example, 2 × 10 = 20 labels
                // progressive 40 (remainder 0) but not 50 (remainder 10).
                double space = stake.Stakeout.StakeoutInterval * Settings.RoadSettings.StakeoutSettings.Interval;
                if (CPMath.Fix(CPMath.Remainder((double)stake.Progressive, space), 3) == 0)
                {
                    // The label sits 1/1000 of the scale past the tick end, and its rotation is
                    // the azimuth angle minus a quarter turn.
                    double labelSize = 1.0 / 1000 * CurrentScale;
                    CPPoint3D labelPoint = new CPPoint3D(final, (double)stake.Azimuth, labelSize);
                    double rotation = stake.Azimuth.ToAngle().Radian - System.Math.PI / 2;

                    CPGraphLabel labelText = new CPGraphLabel(layer, labelStyle, labelPoint, stake.Name);
                    labelText.Construction = true;
                    // The label attribute at index 0 is edited, its rotation flag is turned on so
                    // the rotation is used, and it is then stored back through SetAttribute.
                    CPAttributeLabel labelAttribute = labelText.GetLabelAttribute(0);
                    labelAttribute.Rotation = rotation;
                    labelAttribute[AttributeLabelFlagType.Rotation] = true;
                    labelText.SetAttribute(labelAttribute, 0);
                }
            }
        }
    }
}

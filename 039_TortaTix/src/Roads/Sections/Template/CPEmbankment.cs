/*
 * Builds the side slope of a road cross-section template, from the platform edge out to the
 * terrain, for either cut or fill. CalculatePoints picks the cut or fill settings and first moves
 * the start point onto the pavement line when the last element follows the pavement. It then lays
 * either a single slope or alternating slopes and berms, stopping where a segment crosses the
 * terrain profile or passes the profile's end on that side. Each call rebuilds Points and
 * OffsetPoint, and startPoint is passed by reference and advanced as points are placed.
 */
using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace TortaTix.Roads.Sections.Template
{
    /// <summary>
    /// Cut and Fill each hold a full slope definition; each calculation uses only one of them,
    /// chosen by the use passed in.
    /// </summary>
    public class CPEmbankment : CPTemplateObject
    {
        //===============================================================================================
        //Private Variables
        //===============================================================================================
        IntersectionType intersectionType = IntersectionType.Terrain;
        string geological = "";
        CPEmbankmentData cut = null;
        CPEmbankmentData fill = null;

        //===============================================================================================
        //Properties
        //===============================================================================================
        public IntersectionType IntersectionType
        {
            get { return intersectionType; }
            set { intersectionType = value; }
        }
        public string Geological
        {
            get { return geological; }
            set { geological = value; }
        }
        public CPEmbankmentData Cut
        {
            get { return cut; }
            set { cut = value; }
        }
        public CPEmbankmentData Fill
        {
            get { return fill; }
            set { fill = value; }
        }
        /// <summary>
        /// OffsetPoint is the terrain crossing of the last computed slope. It is null when no
        /// crossing was found or when the slope ran past the profile end. It is reset on each
        /// calculation and is not serialized.
        /// </summary>
        public CPPoint2D OffsetPoint { get; set; }

        public CPEmbankment()
            : base(TemplateObject.Embankment)
        {
            cut = new CPEmbankmentData();
            fill = new CPEmbankmentData();
            intersectionType = IntersectionType.Terrain;
            geological = "";
            // A new embankment starts with no computed offset point.
            OffsetPoint = null;
        }

        public CPEmbankment(CPEmbankment embankment)
            : base(embankment)
        {
            // Cut and Fill are copied into new data objects, so the copy's slope settings can
            // change independently of the source.
            cut = new CPEmbankmentData(embankment.Cut);
            fill = new CPEmbankmentData(embankment.Fill);
            intersectionType = embankment.IntersectionType;
            geological = embankment.Geological;
            // A copy starts without a computed offset, and the base copy constructor likewise
            // leaves Points empty.
            OffsetPoint = null;
        }

        /// <summary>
        /// Calculates the points to be used to draw the embankment.
        /// </summary>
        /// <param name="profile">Terrain profile</param>
        /// <param name="use">Embankment use</param>
        /// <param name="signal">Signal, 1 for RightEdge, -1 for LeftEdge, 0 to draw Top Center</param>
        /// <param name="startPoint">Starting Point</param>
        /// <param name="lastComputedObject">Last computed object.</param>
        /// <param name="platform">Platform information.</param>
        public CodeError CalculatePoints(CPSectionProfile profile, ObjectUse use, double signal, ref CPPoint2D startPoint, 
                                         CPTemplateObject lastComputedObject, CPPlatform platform)
        {
            // Results from an earlier call are discarded before anything is computed, so an early
            // return leaves both empty.
            OffsetPoint = null;
            Points = new BindingList<CPSectionProfilePoint>();

            CPPoint2D terrainEnd = null;
            // The terrain end on the side being built bounds the slope search. A profile with
            // fewer than two points leaves it null, which makes the private overload use fixed
            // lengths with no terrain tests.
            if (profile != null  &&  profile.Points != null  &&  profile.Points.Count > 1)
            {
                // The left side uses the first profile point; any other signal, including 0, uses
                // the last one.
                if (signal == -1)
                    terrainEnd = new CPPoint2D((double)profile.FirstPoint().Distance, (double)profile.FirstPoint().Elevation);
                else
                    terrainEnd = new CPPoint2D((double)profile.LastPoint().Distance, (double)profile.LastPoint().Elevation);
            }

            // Cut passes signalHeight 1 so the slope rises, and fill passes -1 so it falls. When
            // the requested use is disabled, nothing is drawn and Success is returned.
            if (use == ObjectUse.Cut   &&  Cut.UseIt)
                return CalculatePoints(ref startPoint, Cut, profile, signal, 1, terrainEnd, lastComputedObject, platform);
            else if (use == ObjectUse.Fill   &&  Fill.UseIt)
                return CalculatePoints(ref startPoint, Fill, profile, signal, -1, terrainEnd, lastComputedObject, platform);
            return CodeError.Success;
        }

        /// <summary>
        /// Effectively calculates the points to be used to draw the embankment.
        /// </summary>
        /// <param name="startPoint">STarting point.</param>
        /// <param name="data">Embankment data.</param>
        /// <param name="profile">Terrain profile</param>
        /// <param name="signal">Signal, 1 for RightEdge, -1 for LeftEdge, 0 to draw Top Center</param>
        /// <param name="signalHeight">The value 1 represents a Cut or -1 a Fill.</param>
        /// <param name="edgePoint">Terrain edge point on the side being calculated.</param>
        /// <param name="lastComputedObject">Last computed object.</param>
        /// <param name="platform">Platform information.</param>
        private CodeError CalculatePoints(ref CPPoint2D startPoint, CPEmbankmentData data, CPSectionProfile profile, double signal, 
                                          double signalHeight, CPPoint2D edgePoint, CPTemplateObject lastComputedObject, CPPlatform platform)
        {
            // The pavement adjustment may move startPoint and the pavement's end project point
            // before any point is added; on an error, Points stays empty.
            CodeError error = CalculateNewPlatformPoint(lastComputedObject, platform, ref startPoint, signal, signalHeight, data);
            if (error != CodeError.Success)
                return error;

            //========================================================================================
            //Start Point
            //========================================================================================
            Points.Add(new CPSectionProfilePoint(startPoint.X, startPoint.Y, TemplateCode.EmbankmentStart, signal, data.InitialNumber.ToString(),
                                                 TortaTixStringTable.Embankment + Name + TortaTixStringTable._StartPoint));
            // Hfactor is the horizontal run per unit of height: with Dx 3 and Dy 2 it is 1.5, so a
            // bank 4 high moves 6 outward.
            double Hfactor = data.Dx / data.Dy;

            //========================================================================================
            //Create Banks
            //========================================================================================
            if (data.HasBanks)
            {
                // Bank points are numbered consecutively from BankNumber, one number per bank
                // point placed.
                int pointNumber = data.BankNumber;
                if (profile == null  ||  edgePoint == null)
                {
                    // Without terrain, exactly two slope-and-berm tiers are drawn, which gives
                    // four bank points.
                    for (int ix = 0; ix < 2; ix++)
                    {
                        startPoint.X += data.BankHeight * Hfactor * signal;
                        startPoint.Y += data.BankHeight * signalHeight;
                        Points.Add(new CPSectionProfilePoint(startPoint.X, startPoint.Y, TemplateCode.Bank, signal,
                                                             pointNumber.ToString(), TortaTixStringTable.Embankment + Name + TortaTixStringTable._Bank));
                        pointNumber++;

                        startPoint.X += data.BankWidth * signal;
                        // The berm tilts against the slope. In cut (signalHeight 1), a berm 2 wide
                        // with BankSlope 0.05 drops 0.1; in fill it rises by the same amount.
                        startPoint.Y += data.BankWidth * data.BankSlope * signalHeight * -1;
                        Points.Add(new CPSectionProfilePoint(startPoint.X, startPoint.Y, TemplateCode.Bank, signal,
                                                             pointNumber.ToString(), TortaTixStringTable.Embankment + Name + TortaTixStringTable._Bank));
                        pointNumber++;
                    }
                }
                else
                {
                    // Tiers repeat until a segment crosses the terrain, which ends the slope with
                    // an offset point, or until a point passes the terrain end on this side.
                    while (true)
                    {
                        //Terrain intersection test
                        CPPoint2D toCheck = new CPPoint2D();
                        toCheck.X = startPoint.X + data.BankHeight * Hfactor * signal;
                        toCheck.Y = startPoint.Y + data.BankHeight * signalHeight;
                        CPLine line = new CPLine(startPoint.X, startPoint.Y, toCheck.X, toCheck.Y);
                        // Without a start point, CheckIntersection returns the first crossing in
                        // profile order.
                        CPPoint2D intersec = CheckIntersection(profile, line);
                        if (intersec != null)
                        {
                            // The crossing becomes the last point, numbered LastNumber, and is
                            // kept as OffsetPoint.
                            startPoint = new CPPoint2D(intersec, GeometricType.Point2D);
                            Points.Add(new CPSectionProfilePoint(startPoint.X, startPoint.Y, TemplateCode.EmbankmentOffset, signal,
                                                                 data.LastNumber.ToString(), TortaTixStringTable.Embankment + Name + TortaTixStringTable._Offset));
                            OffsetPoint = new CPPoint2D(intersec, GeometricType.Point2D);
                            return CodeError.Success;
                        }

                        // The slope end is added before the edge test, so the last slope point may
                        // lie past the terrain end; the loop then ends without an offset point.
                        Points.Add(new CPSectionProfilePoint(toCheck.X, toCheck.Y, TemplateCode.Bank, signal,
                                                             pointNumber.ToString(), TortaTixStringTable.Embankment + Name + TortaTixStringTable._Bank));
                        if ((signal == -1 && toCheck.X < edgePoint.X) || (signal == 1 && toCheck.X > edgePoint.X))
                            break;

                        startPoint = new CPPoint2D(toCheck, GeometricType.Point2D);
                        pointNumber++;
                        toCheck = new CPPoint2D();
                        toCheck.X = startPoint.X + data.BankWidth * signal;
                        toCheck.Y = startPoint.Y + data.BankWidth * data.BankSlope * signalHeight * -1;
                        line = new CPLine(startPoint.X, startPoint.Y, toCheck.X, toCheck.Y);
                        intersec = CheckIntersection(profile, line);
                        if (intersec != null)
                        {
                            startPoint = new CPPoint2D(intersec, GeometricType.Point2D);
                            Points.Add(new CPSectionProfilePoint(startPoint.X, startPoint.Y, TemplateCode.EmbankmentOffset, signal,
                                                                 data.LastNumber.ToString(), TortaTixStringTable.Embankment + Name + TortaTixStringTable._Offset));
                            OffsetPoint = new CPPoint2D(intersec, GeometricType.Point2D);
                            return CodeError.Success;
                        }

                        // Unlike a slope end, a berm end that lies past the terrain end is not
                        // added.
                        if ((signal == -1 && toCheck.X < edgePoint.X) || (signal == 1 && toCheck.X > edgePoint.X))
                            break;

                        Points.Add(new CPSectionProfilePoint(toCheck.X, toCheck.Y, TemplateCode.Bank, signal,
                                                             pointNumber.ToString(), TortaTixStringTable.Embankment + Name + TortaTixStringTable._Bank));
                        startPoint = new CPPoint2D(toCheck, GeometricType.Point2D);
                        pointNumber++;
                    }
                }
            }
            //========================================================================================
            //Intersection Calculation
            //========================================================================================
            else
            {
                if (profile == null  ||  edgePoint == null)
                {
                    // Without terrain, a slope of fixed height 5 is drawn: with Hfactor 1.5 and
                    // signal -1, the offset lands 7.5 to the left and 5 above (cut) or below
                    // (fill).
                    startPoint.X += 5 * Hfactor * signal;
                    startPoint.Y += 5 * signalHeight;
                    Points.Add(new CPSectionProfilePoint(startPoint.X, startPoint.Y, TemplateCode.EmbankmentOffset, signal,
                                                         data.LastNumber.ToString(), TortaTixStringTable.Embankment + Name + TortaTixStringTable._Offset));
                }
                else
                {
                    // The test line runs from the start to the terrain end's distance at the
                    // slope's gradient: a start X of 10, an edge X of 30 and an Hfactor of 2 give
                    // a rise or drop of 10.
                    double dx = Math.Abs(edgePoint.X - startPoint.X);
                    CPPoint2D toCheck = new CPPoint2D(edgePoint.X, startPoint.Y + dx / Hfactor * signalHeight);
                    CPLine line = new CPLine(startPoint.X, startPoint.Y, toCheck.X, toCheck.Y);
                    // Passing startPoint makes the crossing nearest to the start win, instead of
                    // the first one along the profile.
                    CPPoint2D intersec = CheckIntersection(profile, line, startPoint);
                    if (intersec != null)
                    {
                        startPoint = new CPPoint2D(intersec.X, intersec.Y);
                        OffsetPoint = new CPPoint2D(intersec, GeometricType.Point2D);
                    }
                    else
                        startPoint = new CPPoint2D(toCheck, GeometricType.Point2D);

                    // When the slope misses the terrain, the offset point is placed at the test
                    // line's end and OffsetPoint stays null.
                    Points.Add(new CPSectionProfilePoint(startPoint.X, startPoint.Y, TemplateCode.EmbankmentOffset, signal,
                                                         data.LastNumber.ToString(), TortaTixStringTable.Embankment + Name + TortaTixStringTable._Offset));
                }
            }
            return CodeError.Success;
        }

        /// <summary>
        /// Calculates an intersection between a terrain profile and a line.
        /// </summary>
        /// <param name="profile">Terrain Profile</param>
        /// <param name="line1">Line to intersect</param>
        /// <param name="from">Point whose nearest crossing is wanted; null for the first one</param>
        /// <returns>Intersection point.</returns>
        private CPPoint2D CheckIntersection(CPSectionProfile profile, CPLine line1, CPPoint2D from = null)
        {
            // Segments are tested in profile order, so without a point the crossing with the lowest
            // distance along the profile is returned; with one, the crossing nearest to it.
            CPPoint2D nearest = null;
            // Each consecutive pair of profile points forms one segment, so a profile with fewer
            // than two points yields null.
            for (int ix = 0; ix < profile.Points.Count - 1; ix++)
            {
                CPSectionProfilePoint point1 = profile.Points[ix];
                CPSectionProfilePoint point2 = profile.Points[ix + 1];

                CPLine line = new CPLine((double)point1.Distance, (double)point1.Elevation, (double)point2.Distance, (double)point2.Elevation);
                CPPoint2D intersection = line1.Intersection(line);
                if (intersection != null && from == null)
                    return intersection;
                // Nearness is judged on horizontal distance only.
                if (intersection != null  &&  (nearest == null  ||  Math.Abs(intersection.X - from.X) < Math.Abs(nearest.X - from.X)))
                    nearest = intersection;
            }
            return nearest;
        }

        private CodeError CalculateNewPlatformPoint(CPTemplateObject element, CPPlatform platform, ref CPPoint2D firstOrLastPoint, 
                                                    double signal, double signalHeight, CPEmbankmentData data)
        {
            // Nothing changes unless a pavement with at least two project points exists and the
            // last computed object is a template element set to follow the pavement.
            if (platform.Pavement == null  ||  element == null  ||  platform.Pavement.ProjectPoints.Count < 2 ||
                !(element is CPTemplateElement)  ||  (element as CPTemplateElement).Follow != ElementFollow.Pavement)
                return CodeError.Success;

            // On success, the outer entry of pts (the first on the left, the last on the right) is
            // moved to the intersection, which changes that point object.
            List<CPPoint2D> pts = platform.Pavement.ProjectPoints;
            double Hfactor = data.Dx / data.Dy;
            CPPoint3D intersection = new CPPoint3D();
            CPPoint3D point = new CPPoint3D();
            // The element needs at least one point, because the slope line is cast from its last
            // one.
            point.X = element.Points[element.Points.Count - 1].Distance.Value;
            point.Y = element.Points[element.Points.Count - 1].Elevation.Value;

            if (signal == -1)
            {
                CPPoint2D first = pts[0];
                CPPoint2D second = pts[1];

                // The pavement line runs through its two outermost project points on this side,
                // with its direction taken from the inner point toward the outer one.
                double angle0 = (new CPAzimuth(second, first)).Radian;
                // The slope direction is built from the run and the signed rise, and in cut it is
                // turned by π.
                double angle = (new CPAzimuth(-data.Dx, data.Dy * signalHeight)).Radian;
                if (signalHeight == 1)
                    angle -= Math.PI;
                if (CPGeomUtil.Intersec2D(new CPPoint3D(second), angle0, point, angle, ref intersection, 1e-08, true))
                {
                    // An intersection farther inward than the current start point is rejected with
                    // LeftElementIsTooSmall. Otherwise it becomes both the new start point and the
                    // pavement's first project point.
                    if (intersection.X > firstOrLastPoint.X)
                        return CodeError.LeftElementIsTooSmall;
                    firstOrLastPoint = intersection;
                    pts[0].X = intersection.X;
                    pts[0].Y = intersection.Y;
                }
                else
                    return CodeError.WrongLeftElementIntersection;
            }
            else
            {
                CPPoint2D first = pts[pts.Count - 1];
                CPPoint2D second = pts[pts.Count - 2];

                double angle0 = (new CPAzimuth(second, first)).Radian;
                double angle = (new CPAzimuth(data.Dx, data.Dy * signalHeight)).Radian;
                if (signalHeight == 1)
                    angle += Math.PI;
                if (CPGeomUtil.Intersec2D(new CPPoint3D(second), angle0, point, angle, ref intersection, 1e-08, true))
                {
                    // This mirrors the left case: an intersection left of the start point gives
                    // RightElementIsTooSmall, and on success the pavement's last project point
                    // moves.
                    if (intersection.X < firstOrLastPoint.X)
                        return CodeError.RightElementIsTooSmall;
                    firstOrLastPoint = intersection;
                    pts[pts.Count - 1].X = intersection.X;
                    pts[pts.Count - 1].Y = intersection.Y;
                }
                else
                    return CodeError.WrongRightElementIntersection;
            }
            return CodeError.Success;
        }

        /*===========================================================================================*/
        //Serialization methods
        /*===========================================================================================*/
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Streams written with a Version below 100 carry no object version byte and are read
            // as version 1.
            byte objectVersion = 1;
            if (Version >= 100)
                objectVersion = binStream.ReadByte();
            if (objectVersion >= 1)
            {
                // The order must match SerializeOut: intersection type, cut data, fill data, then
                // the geological text; OffsetPoint is not stored.
                IntersectionType = (IntersectionType)binStream.ReadInt32();
                cut = new CPEmbankmentData();
                cut.SerializeIn(binStream);
                fill = new CPEmbankmentData();
                fill.SerializeIn(binStream);
                Geological = binStream.ReadString();
            }
        }
        //-----------------------------------------------------------------------------------------------
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Version is forced to 100 before the base writes it, so every stream written here
            // carries the version byte that SerializeIn looks for.
            Version = 100;
            base.SerializeOut(binStream);

            // Object version 2 is written, and SerializeIn reads these same fields for any version
            // from 1 up.
            binStream.Write((byte)2);
            binStream.Write((int)IntersectionType);
            Cut.SerializeOut(binStream);
            Fill.SerializeOut(binStream);
            binStream.Write(Geological);
        }
    }
}

/*
 * Serves as the base for the pieces of a cross-section template. It holds the computed profile
 * points with their bounding box, tells whether a point lies in cut or in fill against a terrain
 * profile, and reads and writes the common fields. CodeError lists the results that template
 * calculations return. Subclasses fill Points, after which MaxMin refreshes Max and Min and
 * GetPoints gives plain 2D copies of the points.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SysaNix;
using TortaTix.Point;
using TortaTix.General;
using TortaTix.BasicObjects;

namespace TortaTix.Roads.Sections.Template
{
    public class CPTemplateObject : CPNameable
    {
        //===============================================================================================
        //Enumerators
        //===============================================================================================
        public enum CodeError
        {
            Success,
            ConcordanceLeftSide,
            ConcordanceRightSide,
            NoSurfaceLayer,
            PavementLeftSide,
            PavementRightSide,
            ShoulderLeftSide,
            ShoulderRightSide,
            LibraryNotFound,
            NoInformedTemplate,
            TemplateNotInformed,
            TemplateNotFound,
            NoTerrainProfile,
            NoPlatform,
            MoreThanTwoPlatforms,
            DoublePlatformMismatch,
            NoGradeFound,
            WrongLeftElementIntersection,
            WrongRightElementIntersection,
            LeftElementIsTooSmall,
            RightElementIsTooSmall,
            SectionsAreCrossing,
            OffsetCalculationError,
            PavementCalculationError
        }

        //===============================================================================================
        //Properties
        //===============================================================================================
        public TemplateObject TemplateObjectType { get; set; }
        public ObjectUse Use { get; set; }
        public BindingList<CPSectionProfilePoint> Points { get; set; }
        /// <summary>
        /// Max and Min bound the points in distance (X) and elevation (Y), and are meaningful only
        /// after MaxMin or a version 2 read.
        /// </summary>
        public CPPoint2D Max { get; set; }
        public CPPoint2D Min { get; set; }

        //===============================================================================================
        //Constructors
        //===============================================================================================
        public CPTemplateObject()
            : base(ObjectType.Geometric)
        {
            TemplateObjectType = TemplateObject.Generic;
            Use = ObjectUse.CutAndFill;
            Max = new CPPoint2D(double.NegativeInfinity, double.NegativeInfinity);
            // Min starts at the default point; MaxMin resets it before computing the bounds.
            Min = new CPPoint2D();
            Points = new BindingList<CPSectionProfilePoint>();
        }
        //-----------------------------------------------------------------------------------------------
        public CPTemplateObject(TemplateObject type)
            : base(ObjectType.Geometric)
        {
            TemplateObjectType = type;
            Use = ObjectUse.CutAndFill;
            Max = new CPPoint2D(double.NegativeInfinity, double.NegativeInfinity);
            Min = new CPPoint2D();
            Points = new BindingList<CPSectionProfilePoint>();
        }

        /// <summary>
        /// The copy takes only the type and the use; its points and bounds start empty and must be
        /// recomputed.
        /// </summary>
        public CPTemplateObject(CPTemplateObject obj)
            : base(obj)
        {
            TemplateObjectType = obj.TemplateObjectType;
            Use = obj.Use;
            Max = new CPPoint2D(double.NegativeInfinity, double.NegativeInfinity);
            Min = new CPPoint2D();
            Points = new BindingList<CPSectionProfilePoint>();
        }

        //===============================================================================================
        //Calc Max/Min
        //===============================================================================================
        public void MaxMin()
        {
            // Starting from the infinities lets the first point set every bound; with no points,
            // Max stays at negative infinity and Min at positive infinity.
            Max = new CPPoint2D(double.NegativeInfinity, double.NegativeInfinity);
            Min = new CPPoint2D(double.PositiveInfinity, double.PositiveInfinity);
            foreach (CPSectionProfilePoint pt in Points)
            {
                // Each point needs a Distance and an Elevation, since casting a null nullable
                // double throws InvalidOperationException.
                if ((double)pt.Elevation < Min.Y)
                    Min.Y = (double)pt.Elevation;
                if ((double)pt.Elevation > Max.Y)
                    Max.Y = (double)pt.Elevation;
                if ((double)pt.Distance < Min.X)
                    Min.X = (double)pt.Distance;
                if ((double)pt.Distance > Max.X)
                    Max.X = (double)pt.Distance;
            }
        }

        //===============================================================================================
        //Get Points List
        //===============================================================================================
        public List<CPPoint2D> GetPoints()
        {
            // New points are built, so changing the returned list or its points does not touch
            // Points.
            List<CPPoint2D> points = new List<CPPoint2D>();
            foreach (CPSectionProfilePoint point in Points)
                points.Add(new CPPoint2D((double)point.Distance, (double)point.Elevation, GeometricType.Undefined));
            return points;
        }

        //===============================================================================================
        //Others
        //===============================================================================================
        /// <summary>
        /// Determines if a point is placed on a cut or on a fill.
        /// </summary>
        /// <param name="distance">Cohnsidered Distance</param>
        /// <param name="height">Considered Height</param>
        /// <param name="profile">Terrain Profile</param>
        protected ObjectUse CheckUse(double distance, double height, CPSectionProfile profile)
        {
            // Without at least two terrain points, the side cannot be decided.
            if (profile == null  ||  profile.Points.Count < 2)
                return ObjectUse.Undefined;

            // Beyond either end, the terrain is taken as flat at that end's elevation: terrain at
            // 102 against a height of 100 gives Cut, and equal elevations give Fill.
            if (distance < profile.FirstPoint().Distance)
            {
                if (profile.FirstPoint().Elevation > height)
                    return ObjectUse.Cut;
                return ObjectUse.Fill;
            }
            else if (distance > profile.LastPoint().Distance)
            {
                if (profile.LastPoint().Elevation > height)
                    return ObjectUse.Cut;
                return ObjectUse.Fill;
            }

            // FitPoints gives the two profile points used around the distance; equal distances
            // mean a vertical step in the terrain.
            CPSectionProfilePoint[] points = profile.FitPoints(distance);
            if (points[0].Distance.Value == points[1].Distance.Value)
            {
                // On a step, the point is Fill only if it lies above both elevations; otherwise it
                // is Cut.
                if (height > points[0].Elevation.Value)
                    if (height > points[1].Elevation.Value)
                        return ObjectUse.Fill;
                return ObjectUse.Cut;
            }
            CPLine line = new CPLine((double)points[0].Distance, (double)points[0].Elevation, (double)points[1].Distance, (double)points[1].Elevation);
            // A vertical line from 10000 down to -10000 at the distance finds the terrain
            // elevation there. Terrain outside that band gives no intersection and returns
            // Undefined.
            CPLine toSearch = new CPLine(distance, 10000, distance, -10000);
            CPPoint3D intersection = line.Intersection(toSearch);
            if (intersection != null)
            {
                if (intersection.Y > height)
                    return ObjectUse.Cut;
                return ObjectUse.Fill;
            }
            return ObjectUse.Undefined;
        }

        /*===========================================================================================*/
        //Serialization methods
        /*===========================================================================================*/
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            byte objectVersion = 1;
            // Streams with a Version below 100 have no version byte and are read as version 1,
            // which holds only the type and the use.
            if (Version >= 100)
                objectVersion = binStream.ReadByte();
            if (objectVersion >= 1)
            {
                TemplateObjectType = (TemplateObject)binStream.ReadInt32();
                Use = (ObjectUse)binStream.ReadInt32();
                if (objectVersion >= 2)
                {
                    // Max and Min are read into the existing objects, and Points is cleared so
                    // that the points read replace any already present.
                    Max.SerializeIn(binStream);
                    Min.SerializeIn(binStream);
                    int quant = binStream.ReadInt32();
                    Points.Clear();
                    for (int index = 0; index < quant; index++)
                    {
                        CPSectionProfilePoint point = new CPSectionProfilePoint();
                        point.SerializeIn(binStream);
                        Points.Add(point);
                    }
                }
            }
        }
        //-----------------------------------------------------------------------------------------------
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            // Version is forced to 100 so that SerializeIn expects the version byte written next.
            Version = 100;
            base.SerializeOut(binStream);

            binStream.Write((byte)2);
            binStream.Write((int)TemplateObjectType);
            binStream.Write((int)Use);
            Max.SerializeOut(binStream);
            Min.SerializeOut(binStream);
            // The point count comes first so that SerializeIn knows how many points to read.
            binStream.Write(Points.Count);
            foreach (CPSectionProfilePoint point in Points)
                point.SerializeOut(binStream);
        }
    }
}

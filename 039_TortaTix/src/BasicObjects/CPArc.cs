using System;
using System.IO;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.BasicObjects;
using SysaNix;

namespace TortaTix.BasicObjects
{
    /// <summary>
    /// Circular arc (or full circle) geometric object
    /// </summary>
    public class CPArc : CPGeomObject
    {
        #region --- fields ---
        /// <summary>
        ///  Arc center point
        /// </summary>
        public CPPoint3D Center { get; set; }

        /// <summary>
        ///  Arc radius
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        ///  Arc start angle
        /// </summary>
        public CPAngle StartAngle { get; set; }
        /// <summary>
        ///  Arc end angle
        /// </summary>
        public CPAngle EndAngle { get; set; }
        /// <summary>
        ///  Arc sense (clockwise or counterclockwise)
        /// </summary>
        public ArcSense Sense { get; set; }
        /// <summary>
        /// Central arc angle
        /// </summary>
        public CPAngle CentralAngle
        {
            // The result always lies in [0, 2*pi). A full circle returns exactly 2*pi, and an
            // invalid angle returns a default CPAngle.
            get
            {
                if (IsCircle == true)
                    return new CPAngle(Math.PI * 2);

                if (!StartAngle.IsValid() || !EndAngle.IsValid())
                {
                    return new CPAngle();
                }
                double startAngle = StartAngle.Radian;
                double endAngle = EndAngle.Radian;
                double dRad = 0.0;
                if (Sense == ArcSense.CounterClockwise)
                {
                    dRad = (endAngle - startAngle);
                }
                else
                {
                    dRad = (startAngle - endAngle);
                }

                // When the sweep crosses the zero azimuth, the raw difference is negative and 2*pi
                // is added. Example: a counterclockwise arc from 350 to 10 degrees gives -340 +
                // 360 = 20 degrees.
                if (dRad < 0.0)
                {
                    return new CPAngle(dRad + Math.PI * 2);
                }
                else
                    return new CPAngle(dRad);
            }
        }

        /// <summary>
        /// Arc length
        /// </summary>
        public double Length
        {
            get
            {
                // An undefined radius or angle (PositiveInfinity) makes every derived measure
                // PositiveInfinity rather than raising an error.
                if (Radius == Double.PositiveInfinity || !StartAngle.IsValid() || !EndAngle.IsValid())
                    return Double.PositiveInfinity;

                if (IsCircle == false)
                    return CentralAngle.Radian * Radius;
                else
                    return Math.PI * 2 * Radius;

            }
        }

        /// <summary>
        ///  Tangent length
        /// </summary>
        public double Tangent
        {
            get
            {
                if (Radius == Double.PositiveInfinity || !StartAngle.IsValid() || !EndAngle.IsValid())
                    return Double.PositiveInfinity;

                // Tangent = R * tan(delta/2). It grows without bound as the central angle
                // approaches pi, and it is negative above pi.
                return Radius * Math.Tan(CentralAngle.Radian / 2);

            }
        }

        /// <summary>
        ///  Chord length
        /// </summary>
        public double Chord
        {
            get
            {
                if (Radius == Double.PositiveInfinity || !StartAngle.IsValid() || !EndAngle.IsValid())
                    return Double.PositiveInfinity;

                return 2 * Radius * Math.Sin(CentralAngle.Radian / 2);
            }
        }
        /// <summary>
        ///  Center arc arrow length
        /// </summary>
        public double ArrowLengthSagita
        {
            get
            {
                if (Radius == Double.PositiveInfinity || !StartAngle.IsValid() || !EndAngle.IsValid())
                    return Double.PositiveInfinity;

                // Sagitta = R * (1 - cos(delta/2)). Example: R = 100 and delta = 60 degrees give
                // 100 - 86.60 = 13.40.
                return Radius - (Radius * Math.Cos(CentralAngle.Radian / 2));
            }
        }

        /// <summary>
        /// External distance (External secant)
        /// </summary>
        public double ExternalDistance
        {
            get
            {
                if (Radius == Double.PositiveInfinity || !StartAngle.IsValid() || !EndAngle.IsValid())
                    return Double.PositiveInfinity;

                // External secant = R / cos(delta/2) - R. It diverges at a central angle of pi.
                return (Radius / Math.Cos(CentralAngle.Radian / 2)) - Radius;
            }
        }




        /// <summary>
        /// Half the central angle per unit length, which simplifies to 1 / (2R).
        /// </summary>
        public double DeflectionPerMeterAngleRadian
        {
            get
            {
                if (Radius == Double.PositiveInfinity || !StartAngle.IsValid() || !EndAngle.IsValid())
                    return Double.PositiveInfinity;

                // Divides by zero when Length is zero, for example when the start and end angles
                // are equal.
                return (CentralAngle.Radian / 2) / Length;

            }
        }

        /// <summary>
        /// Central angle per unit length, which simplifies to 1 / R.
        /// </summary>
        public double CurveDegreeRadian
        {
            get
            {
                if (Radius == Double.PositiveInfinity || !StartAngle.IsValid() || !EndAngle.IsValid())
                    return Double.PositiveInfinity;

                return CentralAngle.Radian / Length;
            }
        }

        /// <summary>
        /// Start point
        /// </summary>
        public CPPoint3D StartPoint { get { return GetPoint(this.StartAngle.Radian); } }

        /// <summary>
        /// End point
        /// </summary>
        public CPPoint3D EndPoint { get { return GetPoint(this.EndAngle.Radian); } }

        /// <summary>
        /// Circular arc for all effects flag
        /// </summary>
        public bool IsCircle { get; set; }

        #endregion ---



        #region --- constructor ---
        /// <summary>
        ///  Initiate an empty counterclockwise arc centered at the origin with an undefined radius
        /// </summary>
        public CPArc() : base(GeometricType.Arc, 1)
        {
            this.Center = new CPPoint3D(0, 0, 0);
            this.Radius = double.PositiveInfinity;
            this.StartAngle = new CPAngle();
            this.EndAngle = new CPAngle();
            this.Sense = ArcSense.CounterClockwise;
            this.IsCircle = false;
        }

        /// <summary>
        ///  Initiate an arc from its center, extreme angles, radius and sense of rotation
        /// </summary>
        /// <param name="center">Arc center point</param>
        /// <param name="startAngle">Start of the arc - (in radians)</param>
        /// <param name="endAngle">End of the arc - (in radians)</param>
        /// <param name="radius">Arc radius</param>
        /// <param name="sense">Defines which direction the arc (clockwise or counterclockwise)</param>
        public CPArc(CPPoint3D center, double startAngle, double endAngle, double radius, ArcSense sense = ArcSense.CounterClockwise, bool isCircle = false) : base(GeometricType.Arc, 1)
        {
            this.Center = new CPPoint3D(center);
            this.Radius = radius;
            this.Sense = sense;
            this.IsCircle = isCircle;
            // For a circle the angles are forced to 0 and 2*pi. The local sense assignment after
            // this point does not affect the Sense property, which keeps the value passed in.
            if (isCircle)
            {
                sense = ArcSense.CounterClockwise;
                this.StartAngle = new CPAngle(0.0);
                this.EndAngle = new CPAngle(Math.PI * 2);
            }
            else
            {
                this.StartAngle = new CPAngle(startAngle);
                this.EndAngle = new CPAngle(endAngle);
            }
        }

        /// <summary>
        ///  Initiate an arc with the following parameters
        /// Defines the angles of the extremes of the arc radius, center and sense of rotation
        /// </summary>
        /// <param name="center">Arc center point</param>
        /// <param name="startAngle">Start of the arc</param>
        /// <param name="endAngle">End Arc</param>
        /// <param name="radius">Arc radius</param>
        /// <param name="sense">Defines the direction in which the arc (clockwise or counterclockwise)</param>
        public CPArc(CPPoint3D center, CPAngle startAngle, CPAngle endAngle, double radius, ArcSense sense = ArcSense.CounterClockwise, bool isCircle = false)
            : this(center, startAngle.Radian, endAngle.Radian, radius, sense, isCircle)
        {
        }

        /// <summary>
        ///  Initiate an arc with the following parameters
        /// Defines the angles of the extremes of the arc radius, center and sense of rotation
        /// </summary>
        /// <param name="center">Arc center point</param>
        /// <param name="start">Start point of the arc</param>
        /// <param name="end">End point of the arc</param>
        /// <param name="radius">Arc radius</param>
        /// <param name="sense">Defines the direction in which the arc (clockwise or counterclockwise)</param>
        public CPArc(CPPoint3D center, CPPoint3D start, CPPoint3D end, double radius, ArcSense sense = ArcSense.CounterClockwise, bool isCircle = false)
            : this(center, new CPAngle(center, start), new CPAngle(center, end), radius, sense, isCircle)
        {
        }

        /// <summary>
        ///  Initiate an arc from its center and extreme points; the radius is the distance from the center to the end point
        /// </summary>
        /// <param name="center">Arc center point</param>
        /// <param name="start">Start point of the arc</param>
        /// <param name="end">End point of the arc</param>
        /// <param name="sense">Defines the direction in which the arc (clockwise or counterclockwise)</param>
        public CPArc(CPPoint3D center, CPPoint2D start, CPPoint2D end, ArcSense sense = ArcSense.CounterClockwise, bool isCircle = false)
            : base(GeometricType.Arc, 1)
        {
            this.Center = center;
            this.Radius = center.GetDistance(end);
            this.IsCircle = isCircle;
            this.Sense = sense;
            if (isCircle)
            {
                sense = ArcSense.CounterClockwise;
                this.StartAngle = new CPAngle(0.0);
                this.EndAngle = new CPAngle(Math.PI * 2);
            }
            else
            {
                this.StartAngle = new CPAngle(center, start);
                this.EndAngle = new CPAngle(center, end);
            }


        }
        /// <summary>
        ///  Initiate an arc from its extreme points, sense of rotation and the distance from the chord middle point to the center
        /// </summary>
        /// <param name="start">Start point of the arc</param>
        /// <param name="end">End point of the arc</param>
        /// <param name="sense">Defines the direction in which the arc (clockwise or counterclockwise)</param>
        /// <param name="radiusMinusSagita">Distance from the chord middle point to the center</param>
        public CPArc(CPPoint2D start, CPPoint2D end, ArcSense sense, double radiusMinusSagita, bool isCircle = false)
            : base(GeometricType.Arc, 1)
        {
            this.IsCircle = isCircle;

            this.Sense = sense;

            // trueCenter is the midpoint of the chord, and the real center lies radiusMinusSagita
            // away from it along the chord's perpendicular.
            CPPoint3D trueCenter = new CPPoint3D((start.X + end.X) / 2.0, (start.Y + end.Y) / 2.0, 0.0);
            double trueRadius = radiusMinusSagita;

            if (isCircle)
            {
                this.Center = trueCenter;
                this.Radius = trueRadius;
                this.StartAngle = new CPAngle(0.0);
                this.EndAngle = new CPAngle(Math.PI * 2);
            }
            else
            {
                CPAzimuth distanceTrueCenterToCenter = new CPAzimuth(start.X - end.X, start.Y - end.Y);

                if (sense == ArcSense.CounterClockwise)
                {
                    // Rotates the chord azimuth (end->start) a quarter turn toward the side that
                    // the sense puts the center on.
                    distanceTrueCenterToCenter = distanceTrueCenterToCenter + Math.PI / 2.0;
                }
                else
                {
                    distanceTrueCenterToCenter = distanceTrueCenterToCenter - Math.PI / 2.0;
                }
                this.Center = new CPPoint3D(trueCenter, distanceTrueCenterToCenter.Radian, trueRadius);

                this.StartAngle = new CPAngle(start.X - Center.X, start.Y - Center.Y);
                this.EndAngle = new CPAngle(end.X - Center.X, end.Y - Center.Y);
                // The radius is measured again from the computed center, so it equals
                // sqrt((chord/2)^2 + radiusMinusSagita^2) rather than the parameter value.
                this.Radius = CPMath.Hypot(start.X - Center.X, start.Y - Center.Y);
            }
        }
        /// <summary>
        ///  Initiate a quarter-circle arc from its extreme points and sense of rotation
        /// </summary>
        /// <param name="start">Start point of the arc</param>
        /// <param name="end">End point of the arc</param>
        /// <param name="sense">Defines the direction in which the arc (clockwise or counterclockwise)</param>
        public CPArc(CPPoint2D start, CPPoint2D end, ArcSense sense, bool isCircle = false) : base(GeometricType.Arc, 1)
        {
            this.Sense = sense;
            this.IsCircle = isCircle;
            // Define center point
            CPPoint3D center = new CPPoint3D((start.X + end.X) / 2, (start.Y + end.Y) / 2, 0.0);
            // Define the radius
            double dRadius = CPMath.Hypot(start.X - center.X, start.Y - center.Y);

            if (isCircle)
            {
                this.Center = center;
                this.Radius = dRadius;
                this.StartAngle = new CPAngle(0.0);
                this.EndAngle = new CPAngle(Math.PI * 2);
            }
            else
            {
                // As in the constructor above, the center is offset from the chord midpoint by
                // half the chord, which makes the arc a quarter circle (a 90 degree central
                // angle).
                CPAzimuth distanceCenterExternPoint = new CPAzimuth(start.X - end.X, start.Y - end.Y);

                if (sense == ArcSense.CounterClockwise)
                {
                    distanceCenterExternPoint = distanceCenterExternPoint + Math.PI / 2.0;
                }
                else
                {
                    distanceCenterExternPoint = distanceCenterExternPoint - Math.PI / 2.0;
                }
                this.Center = new CPPoint3D(center, distanceCenterExternPoint.Radian, dRadius);

                // The extreme angles are taken from the start and end points in either sense.
                this.StartAngle = new CPAngle(start.X - Center.X, start.Y - Center.Y);
                this.EndAngle = new CPAngle(end.X - Center.X, end.Y - Center.Y);
                // The center lies at half-chord distance h from the midpoint, so the radius is
                // hypot(h, h) = h*sqrt(2). Example: a chord of 10 gives h = 5 and R of about
                // 7.071.
                this.Radius = CPMath.Hypot(dRadius, dRadius);
            }
        }

        /// <summary>
        /// Builds a full circle: counterclockwise, from 0 to 2*pi, with IsCircle set.
        /// </summary>
        public CPArc(CPPoint3D center, double radius) : base(GeometricType.Arc, 1)
        {
            this.Center = new CPPoint3D(center);
            this.Radius = radius;
            this.StartAngle = new CPAngle(0.0);
            this.EndAngle = new CPAngle(2 * Math.PI);
            this.Sense = ArcSense.CounterClockwise;
            this.IsCircle = true;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="arc">
        /// An \ CPArc to copy from.
        /// </param>
        public CPArc(CPArc arc) : base(GeometricType.Arc, 1)
        {
            // Center and angles are copied into new objects, so later edits to the copy do not
            // change the source arc.
            this.Center = new CPPoint3D(arc.Center);
            this.Radius = arc.Radius;
            this.StartAngle = new CPAngle(arc.StartAngle.Radian);
            this.EndAngle = new CPAngle(arc.EndAngle.Radian);
            this.Sense = arc.Sense;
            this.IsCircle = arc.IsCircle;
        }
        #endregion

        #region ***** methods *****
        /// <summary>
        ///  Calculates the coordinates of the point at a given distance along the arc from its start
        /// </summary>
        /// <param name="distance">Distance</param>
        /// <param name="x">On return, the X coordinate</param>
        /// <param name="y">On return, the Y coordinate</param>
        /// <returns></returns>
        public CPStatus CalculateXY(double distance, ref double x, ref double y)
        {
            if (Radius == 0.0)
                return CPStatus.Division_by_zero;

            // The distance along the arc divided by the radius is the central angle measured from
            // the start. A zero radius is refused above to avoid dividing by zero.
            double AngCentral = (distance / Radius);
            CPPoint3D pt = this.GetPointFromStart(AngCentral);

            x = pt.X;
            y = pt.Y;
            return CPStatus.OK;
        }


        /// <summary>
        /// Obtains object geometric point from an angle .
        /// </summary>
        /// <param name="angleRadian">
        /// A \c double that represents the angle in radians
        /// </param>
        /// <returns>
        /// The \c CPPoint3D of the angle.
        /// </returns>
        public CPPoint3D GetPoint(double angleRadian)
        {
            CPPoint3D pt = new CPPoint3D();

            // An infinite angle leaves the point at its default coordinates instead of computing
            // trig on infinity.
            if (angleRadian != Double.PositiveInfinity)
            {
                pt.X = Center.X + (Radius * Math.Cos(angleRadian));
                pt.Y = Center.Y + (Radius * Math.Sin(angleRadian));
                pt.Z = Center.Z;
            }
            return pt;
        }
        /// <summary>
        /// Obtains object geometric point from a central angle measured from the arc start .
        /// </summary>
        /// <param name="angleRadian">
        /// A \c double that represents the angle in radians
        /// </param>
        /// <returns>
        /// The \c CPPoint3D of the angle.
        /// </returns>
        public CPPoint3D GetPointFromStart(double angleRadian)
        {
            // A clockwise arc advances by decreasing azimuth from StartAngle.
            double dSense = (Sense == ArcSense.CounterClockwise ? 1 : -1);
            double dTrueAngle = this.StartAngle.Radian + angleRadian * dSense;
            return GetPoint(dTrueAngle);
        }

        /// <summary>
        ///       Conversion between perimeter and angle in radians .
        /// </summary>
        /// <param name="radius">
        /// A \c double that represents the radius in meters.
        /// </param>
        /// <param name="perimeter">
        /// A \c double that represents the perimeter in meters.
        /// </param>
        /// <returns>
        /// A \c double that represents the central angle (rad)
        /// </returns>
        public static double GetCentralAngleRadians(double radius, double perimeter)
        {
            // A zero radius gives infinity or NaN, following IEEE division.
            return perimeter / radius;
        }

        /// <summary>
        /// Extent the current circular arc to an intercept with the first or the last of object. 
        /// </summary>
        /// <param name="target">
        /// The \ CPGeomObject with which the intercept must be verifyed.
        /// </param>
        /// <param name="extendEnding">
        /// A \c bool that determines if the extend point is the first ( false ) or the last ( true ) point of the object.
        /// </param>
        /// <returns>
        /// A \c bool that determines if the extend operation sucess ( true ) or not ( false ).
        /// </returns>
        public bool Extent(CPGeomObject target, bool extendEnding)
        {
            // Extends one end of the arc to the intersection point nearest to that end, provided
            // that point lies outside the current sweep.
            Collection<CPPoint3D> intersections = new Collection<CPPoint3D>();
            CPPoint3D intersect1 = new CPPoint3D();
            CPPoint3D intersect2 = new CPPoint3D();
            byte nIntersections = 0;

            switch (target.GeometricType)
            {
                case GeometricType.Line:
                    nIntersections = this.Intersection((CPLine)target, ref intersect1, ref intersect2);
                    break;
                case GeometricType.Polyline:
                    nIntersections = this.ExtentIntersection((CPPolyline)target, ref intersect1, ref intersect2);
                    break;
                case GeometricType.Arc:
                    nIntersections = this.Intersection((CPArc)target, ref intersect1, ref intersect2);
                    break;
                case GeometricType.Clothoid:
                    
                    // The clothoid is intersected with a full-circle copy, so that points outside
                    // the current sweep can be found. The arc itself is not changed here.
                    CPArc fullArc = new CPArc(this);
                    fullArc.StartAngle.Radian = 0.0;
                    fullArc.EndAngle.Radian = 2 * Math.PI;
                    nIntersections = ((CPClothoid)target).Intersection(fullArc,ref intersect1,ref intersect2);
                    break;
                case GeometricType.Parabola:

                    nIntersections = ((CPParabola)target).Intersection(this, intersections);
                    if (nIntersections > 0)
                        intersect1 = intersections[0];
                    if (nIntersections > 1)
                        intersect2 = intersections[1];
                    break;
            }

            // The list is rebuilt from intersect1 and intersect2, so every branch feeds the loop
            // in the same form.
            intersections.Clear();
            if (nIntersections > 0)
            {
                intersections.Add(intersect1);
                if (nIntersections > 1)
                    intersections.Add(intersect2);
            }

            // Remove intersections that are within the arc
            CPPoint3D nearPt = null;
            for (byte b = 0; b < nIntersections; b++)
            {
                // For a clockwise arc, EndAngle is the counterclockwise start, so the "ending"
                // side is StartPoint.
                if (this.Sense == ArcSense.CounterClockwise)
                {
                    if (extendEnding)
                    {
                        nearPt = GetNearestPoint(intersections, this.EndPoint);
                    }
                    else
                    {
                        nearPt = GetNearestPoint(intersections, this.StartPoint);
                    }
                }
                else
                {
                    if (extendEnding)
                    {
                        nearPt = GetNearestPoint(intersections, this.StartPoint);
                    }
                    else
                    {
                        nearPt = GetNearestPoint(intersections, this.EndPoint);
                    }
                }
                CPAngle nearAngle = new CPAngle(this.Center, nearPt);
                nearAngle.Normalize(16);
                double dStart;
                double dEnd;
                double dNearAngle = nearAngle.Radian;

                if (Sense == ArcSense.CounterClockwise)
                {
                    dStart = this.StartAngle.Radian;
                    dEnd = this.EndAngle.Radian;
                }
                else
                {
                    dStart = this.EndAngle.Radian;
                    dEnd = this.StartAngle.Radian;
                }

                // When the counterclockwise span wraps past zero, the end is shifted by 2*pi.
                // Candidate angles below the start are shifted as well so they can be compared in the
                // same range.
                if (dEnd < dStart)
                {
                    dEnd = dEnd + (2 * Math.PI);
                    if (dNearAngle < dStart)
                        dNearAngle = dNearAngle + (2 * Math.PI);
                }
                if (dNearAngle >= dStart && dNearAngle <= dEnd)
                {
                    // If the only candidate already lies on the arc, there is nothing to extend
                    // to. With two candidates, the inner one is dropped and the loop tries the
                    // other.
                    if (nIntersections == 1)
                    {
                        // If the intersection is within the limits of the arc, ignore the command
                        return false;
                    }
                    else
                    {
                        // Discard this intersection
                        intersections.Remove(nearPt);
                    }
                }
                else
                {
                    // Perform extension
                    if (extendEnding)
                    {
                        if (Sense == ArcSense.CounterClockwise)
                            EndAngle = nearAngle;
                        else
                            StartAngle = nearAngle;
                    }
                    else
                    {
                        if (Sense == ArcSense.CounterClockwise)
                            StartAngle = nearAngle;
                        else
                            EndAngle = nearAngle;
                    }

                    // Fix to the special case of startAngle == endAngle, subtracts a small value from one of the angles
                    if (Math.Abs(StartAngle.Radian - EndAngle.Radian) < 6.283e-10)
                    {
                        if (Sense == ArcSense.CounterClockwise)
                            EndAngle.Radian = EndAngle.Radian - 6.283e-10;
                        else
                            StartAngle.Radian = StartAngle.Radian - 6.283e-10;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Trims the current geometric object at its intersections with base objects,
        /// returning the new geometric object when the arc is split.
        /// </summary>
        /// <param name="geomBaseObjects">
        /// A \c Collection object that contains the base geometric objects that intercepts the current object.
        /// </param>
        /// <param name="newObj">
        /// On return contains the new geometric object.
        /// </param>
        /// <param name="ptCursor">
        /// A \c CPPoint3D that defines the position of the cursor when issued the command.
        /// </param>
        /// <returns>
        /// A \c bool that indicates if trimmed sucessfully or not.
        /// </returns>
        public bool TrimObject(Collection<CPGeomObject> geomBaseObjects, ref CPGeomObject newObj, CPPoint3D ptCursor)
        {
            // Gathers every intersection of the arc with each base object. Line targets are not
            // handled here, so they contribute no points.
            Collection<CPPoint3D> intersecList = new Collection<CPPoint3D>();

            // Find the intersection points with the base objects
            foreach (CPGeomObject baseObj in geomBaseObjects)
            {
                Collection<CPPoint3D> listOfPi = new Collection<CPPoint3D>();

                if (baseObj.GeometricType == GeometricType.Polyline)
                    this.Intersection((CPPolyline)baseObj, listOfPi);
                else if (baseObj.GeometricType == GeometricType.Arc)
                    this.Intersection((CPArc)baseObj, listOfPi);
                else if (baseObj.GeometricType == GeometricType.Clothoid)
                    ((CPClothoid)baseObj).Intersection(this, listOfPi);
                else if (baseObj.GeometricType == GeometricType.Parabola)
                    ((CPParabola)baseObj).Intersection(this, listOfPi);


                foreach (CPPoint3D pi in listOfPi)
                {
                    intersecList.Add(pi);
                }
            }

            if (intersecList.Count == 0)
                return false;

            // find the cursor coordinate on the arc
            ptCursor = this.PointProjection(ptCursor, false);

            // Heap-type structure defined by the point of the arc and Angle Azimut or distance from the center
            List<TrimmingPoint> heap = new List<TrimmingPoint>();
            // Heap kinds: 1 is an arc end, 2 is an intersection and 3 is the cursor. Each is keyed
            // by its angle from the start along the sense, so sorting orders them along the arc.
            heap.Add(new TrimmingPoint(StartPoint, 0.0, 1));

            CPAngle endAngle = new CPAngle(EndAngle);
            CPAngle startToCursorAngle;

            // For a circle EndAngle may equal StartAngle, so a value just below 2*pi is used to
            // give the end a full-turn key.
            if (IsCircle)
                endAngle.Radian = 6.283185306694772;

            CPAngle totalArcAngle = (Sense == ArcSense.CounterClockwise) ? new CPAngle(endAngle.Radian - StartAngle.Radian) : new CPAngle(StartAngle.Radian - endAngle.Radian);

            heap.Add(new TrimmingPoint(EndPoint, totalArcAngle.Radian, 1));
            bool pointExists;
            CPAngle azimuth;
            foreach (CPPoint3D pi in intersecList)
            {
                azimuth = new CPAngle(this.Center, pi);
                startToCursorAngle = (Sense == ArcSense.CounterClockwise)
                    ? new CPAngle(azimuth.Radian - StartAngle.Radian) : new CPAngle(StartAngle.Radian - azimuth.Radian);

                pointExists = false;
                foreach (TrimmingPoint trimPt in heap)
                {
                    // Intersections within 0.00015 of a point already in the heap are treated as
                    // duplicates, so that one cut does not create zero-length pieces.
                    if (trimPt.pi.GetDistance(pi) <= 0.00015)
                    {
                        pointExists = true;
                        break;
                    }
                }
                if (!pointExists)
                    heap.Add(new TrimmingPoint(pi, startToCursorAngle.Radian, 2));
            }
            
            azimuth = new CPAngle(this.Center, ptCursor);
            startToCursorAngle = (Sense == ArcSense.CounterClockwise)
                ? new CPAngle(azimuth.Radian - StartAngle.Radian) : new CPAngle(StartAngle.Radian - azimuth.Radian);

            heap.Add(new TrimmingPoint(ptCursor, startToCursorAngle.Radian, 3));
            heap.Sort();

            int indexBeginPt = -1; // "automatic" begin and end points, or the cut should be made between two arc intersection points
            int indexEndPt = -1;
            int indexCursorPt = -1;
            TrimmingPoint.GetTheIndices(heap, ref indexBeginPt, ref indexEndPt, ref indexCursorPt);
            if (indexBeginPt == -1)
                return false;

            CPArc newfirstArc = new CPArc(this);

            // The cursor lies before the first intersection, so the start piece is removed by
            // moving StartAngle.
            if (indexCursorPt < indexBeginPt)
            {
                if (!IsCircle)
                    this.StartAngle = new CPAngle(this.Center, heap[indexBeginPt].pi);
                else
                {
                    StartAngle = new CPAngle(this.Center, heap[indexBeginPt].pi);
                    EndAngle = new CPAngle(this.Center, heap[indexEndPt].pi);
                    IsCircle = false;
                }
            }
            else if (indexEndPt == -1 || indexCursorPt > indexEndPt)
            {
                if (indexEndPt == -1)
                    indexEndPt = indexBeginPt;

                if (!IsCircle)
                    this.EndAngle = new CPAngle(this.Center, heap[indexEndPt].pi);
                else
                {
                    StartAngle = new CPAngle(this.Center, heap[indexBeginPt].pi);
                    EndAngle = new CPAngle(this.Center, heap[indexEndPt].pi);
                    IsCircle = false;
                }
            }
            else
            {
                // 4- In the middle of the curve, break it out in 2 arcs
                int linkedPointIndex = -1; // index of the 2 points "linked points" from the same arcs (broken curve)
                int refPointIndex = -1;

                TrimmingPoint.GetTrimIndexes(heap, indexCursorPt, ref linkedPointIndex, ref refPointIndex, 2);

                if (!IsCircle)
                {

                    double oldEnd = this.EndAngle.Radian;
                    this.EndAngle = new CPAngle(this.Center, heap[linkedPointIndex].pi);
                    newfirstArc.StartAngle = new CPAngle(this.Center, heap[refPointIndex].pi);
                    // The saved end is used because EndAngle was overwritten on the line above.
                    newfirstArc.EndAngle = new CPAngle(oldEnd);
                    newObj = newfirstArc;
                }
                else
                {
                    // A circle cut between two points becomes a single arc running around the
                    // other way, from refPoint to linkedPoint, and no second object is returned.
                    IsCircle = newfirstArc.IsCircle = false;
                    StartAngle = new CPAngle(this.Center, heap[refPointIndex].pi);
                    EndAngle = new CPAngle(this.Center, heap[linkedPointIndex].pi);
                    newObj = null;
                }

            }
            return true;
        }

        /// <summary>
        ///  Breaks the current geometric object in parts in a range
        /// returning the new geometric objects.
        /// </summary>
        /// <param name="listPi">
        /// A \c Collection object that contains the points where the command break must occour .
        /// </param>
        /// <param name="newGeomObject1">
        /// On return contains the first element of the break.
        /// </param>
        /// <param name="newGeomObject2">
        /// On return contains the second element of the break.
        /// </param>
        /// <param name="ptCursor">
        /// A \c CPPoint3D that defines the position of the cursor when issued the command.
        /// </param>
        /// <returns>
        /// A \c bool that indicates if ok or not.
        /// </returns>
        public bool BreakObject(Collection<CPPoint3D> listPi, ref CPGeomObject newGeomObject1, ref CPGeomObject newGeomObject2, CPPoint3D ptCursor)
        {
            // find the cursor coordinate on the arc
            ptCursor = this.PointProjection(ptCursor, true);
            if (ptCursor == null)
                return false;

            // Heap-type structure defined by the point of the arc and azimuth angle or distance from the center
            // (it is created to easily define what we have to fix and what we have to do to break the circle)
            List<TrimmingPoint> heap = new List<TrimmingPoint>();
            // For a circle no end entries are added. Only break points and the cursor order the
            // heap.
            CPAngle totalArcAngle = null;

            if (!IsCircle)
            {
                heap.Add(new TrimmingPoint(StartPoint, 0.0, 1));
                totalArcAngle = Sense == ArcSense.CounterClockwise ? new CPAngle(EndAngle.Radian - StartAngle.Radian) : new CPAngle(StartAngle.Radian - EndAngle.Radian);
                heap.Add(new TrimmingPoint(EndPoint, totalArcAngle.Radian, 1));
            }

            bool pointExists;
            CPAngle azimuth;
            foreach (CPPoint3D pi in listPi)
            {
                azimuth = new CPAngle(this.Center, pi);
                totalArcAngle = Sense == ArcSense.CounterClockwise ? new CPAngle(azimuth.Radian - StartAngle.Radian) : new CPAngle(StartAngle.Radian - azimuth.Radian);
                pointExists = false;
                foreach (TrimmingPoint trimPt in heap)
                {
                    if (trimPt.pi.GetDistance(pi) <= 0.00015)
                    {
                        pointExists = true;
                        break;
                    }
                }
                if (!pointExists)
                    heap.Add(new TrimmingPoint(pi, totalArcAngle.Radian, 2));
            }

            azimuth = new CPAngle(this.Center, ptCursor);
            totalArcAngle = Sense == ArcSense.CounterClockwise ? new CPAngle(azimuth.Radian - StartAngle.Radian) : new CPAngle(StartAngle.Radian - azimuth.Radian);
            heap.Add(new TrimmingPoint(ptCursor, totalArcAngle.Radian, 3));
            heap.Sort();

            int indexBegin = -1; // "automatic" begin and end points, or the cut occur between two arc intersection points
            int indexEnd = -1;
            int indexCursor = -1;
            TrimmingPoint.GetTheIndices(heap, ref indexBegin, ref indexEnd, ref indexCursor);
            if (indexBegin == -1) // not found
            {
                return false;
            }

            //1- save EndAngle
            CPAngle eAngle = this.EndAngle;

            //2- creates the arcs 
            CPArc newfirstArc = new CPArc(this);
            CPArc newSecondArc = new CPArc(this);

            //fix angles based on this will occur in the arc now
            if (this.IsCircle)
            {
                // A circle needs at least two break points.
                if (indexBegin == -1 || indexEnd == -1)
                    return false;

                int linkedPointIndex = -1;
                int refPointIndex = -1;
                // When the cursor sorts first, the gap between it and its neighbours wraps around
                // the list, so the last and second entries are taken.
                if (indexCursor == 0) // too special case, the cut happens between the first point in the array list (because the start and end node)
                {
                    linkedPointIndex = heap.Count - 1;
                    refPointIndex = 1;
                }
                else
                    TrimmingPoint.GetTrimIndexes(heap, indexCursor, ref linkedPointIndex, ref refPointIndex, 2);

                // The circle becomes two complementary arcs: this one runs from linkedPoint to
                // refPoint, and newfirstArc runs from refPoint back to linkedPoint.
                this.StartAngle = new CPAngle(this.Center, heap[linkedPointIndex].pi);
                this.EndAngle = new CPAngle(this.Center, heap[refPointIndex].pi);
                this.IsCircle = false;
                newfirstArc.StartAngle = new CPAngle(this.Center, heap[refPointIndex].pi);
                newfirstArc.EndAngle = new CPAngle(this.Center, heap[linkedPointIndex].pi);
                newfirstArc.IsCircle = false;
                newGeomObject1 = newfirstArc;

            }
            else
            {
                // With a single break point, or the cursor before it, the arc is split at that
                // point into two consecutive arcs.
                if (indexCursor < indexBegin || indexEnd == -1)
                {
                    this.EndAngle = new CPAngle(this.Center, heap[indexBegin].pi);
                    newfirstArc.StartAngle = new CPAngle(this.Center, heap[indexBegin].pi);
                    newfirstArc.EndAngle = eAngle;
                    newGeomObject1 = newfirstArc;
                }
                else if (indexCursor > indexEnd)
                {
                    this.EndAngle = new CPAngle(this.Center, heap[indexEnd].pi);
                    newfirstArc.StartAngle = new CPAngle(this.Center, heap[indexEnd].pi);
                    newfirstArc.EndAngle = eAngle;
                    newGeomObject1 = newfirstArc;
                }
                else
                {
                    // Between two break points the arc becomes three consecutive pieces: this arc,
                    // newfirstArc and newSecondArc, together reaching the original end.
                    int linkedPointIndex = -1; // index of the 2 points "linked points" from the same arcs (broken curve)
                    int refPointIndex = -1;
                    TrimmingPoint.GetTrimIndexes(heap, indexCursor, ref linkedPointIndex, ref refPointIndex, 2);
                    this.EndAngle = new CPAngle(this.Center, heap[linkedPointIndex].pi);
                    newfirstArc.StartAngle = new CPAngle(this.Center, heap[linkedPointIndex].pi);
                    newfirstArc.EndAngle = new CPAngle(this.Center, heap[refPointIndex].pi);
                    newGeomObject1 = newfirstArc;

                    newSecondArc.StartAngle = new CPAngle(this.Center, heap[refPointIndex].pi);
                    newSecondArc.EndAngle = eAngle;
                    newGeomObject2 = newSecondArc;
                }

            }
            return true;
        }

        /// <summary>
        /// Divides the arc with the given distance intervals from a specified point
        /// </summary>
        /// <param name="startPoint">
        /// Point from where the distances will be calculated
        /// </param>
        /// <param name="firstDist">
        /// A \c double that represents the distance to create the first division point from the start point
        /// </param>
        /// <param name="interval">
        /// A \c double that represents the spacig between division points. 
        /// </param>
        /// <param name="divisionPoints">
        /// A \c Collection of CPPoint3D, where the division points will be stored
        /// </param>
        /// <returns>
        /// A \c double representing the remainder not used from the arc
        /// </returns>
        public double Divide(CPPoint3D startPoint, double firstDist, double interval, Collection<CPPoint3D> divisionPoints)
        {
            CPAngle angleTmp = new CPAngle(this.Center, startPoint);
            CPAngle angle1 = new CPAngle();
            CPAngle angle2 = new CPAngle();

            if (this.Sense == ArcSense.CounterClockwise)
            {
                // The arc is divided from the end whose angular offset from startPoint is smaller.
                angle1.Radian = CPAngle.GetDeltaAngle(angleTmp, this.StartAngle);
                angle2.Radian = CPAngle.GetDeltaAngle(angleTmp, this.EndAngle);
            }
            else
            {
                angle1.Radian = CPAngle.GetDeltaAngle(this.StartAngle, angleTmp);
                angle2.Radian = CPAngle.GetDeltaAngle(this.EndAngle, angleTmp);
            }

            angle1.Normalize(16);
            angle2.Normalize(16);
            // bInverted is true when startPoint is nearer the end, in which case division runs
            // from the end toward the start.
            bool bInverted = angle1.Radian > angle2.Radian;

            return this.Divide(bInverted, firstDist, interval, divisionPoints);
        }

        /// <summary>
        /// Divides the arc with the given distance intervals from the start or end points. 
        /// </summary>
        /// <param name="bInverted"></param>
        /// <param name="firstDist"></param>
        /// <param name="interval"></param>
        /// <param name="divisionPoints"></param>
        /// <returns></returns>
        public double Divide(bool bInverted,
            double firstDist, 
            double interval,
            Collection<CPPoint3D> divisionPoints)
        {
            CPAngle angleTmp = new CPAngle(0.0);
            // Distances become central angles by dividing by the radius. Example: R = 50 and an
            // interval of 10 give 0.2 rad per step.
            CPAngle angleInterval = new CPAngle(interval / Radius);
            // Division stops when what is left falls below 0.00015 length units, expressed as an
            // angle.
            double limitCalc = new CPAngle(0.00015 / Radius).Radian;

            double leftOverPerimeter = 0.0;
            CPPoint3D pi = null;

            double firstAngle = firstDist / Radius;

            if (!bInverted)
            {
                // first algorithm, dividing beginning to end
                if (Sense == ArcSense.CounterClockwise)
                {
                    angleTmp.Radian = this.StartAngle.Radian;
                    // A non-positive firstDist places no point at the starting end, so the first
                    // point falls one interval in.
                    if (firstDist > 0.0)
                    {
                        angleTmp.Radian += firstAngle;
                        pi = new CPPoint3D(Center, angleTmp.ToAzimuth(), this.Radius);
                    }
                    leftOverPerimeter = CentralAngle.Radian - firstAngle;

                    do
                    {
                        if (pi != null)
                        {
                            divisionPoints.Add(pi);
                            // leftOverPerimeter holds the remaining central angle in radians, not
                            // a length, even though it is the value returned.
                            leftOverPerimeter = CentralAngle.Radian - firstAngle;
                        }
                        if (leftOverPerimeter < limitCalc)
                        {
                            break;
                        }
                        firstAngle += angleInterval.Radian;
                        angleTmp.Radian += angleInterval.Radian;
                        pi = new CPPoint3D(Center, angleTmp.ToAzimuth(), this.Radius);
                    } while (firstAngle < CentralAngle.Radian);
                }
                else
                {
                    angleTmp.Radian = this.StartAngle.Radian;
                    if (firstDist > 0.0)
                    {
                        // A clockwise arc is walked by subtracting from the azimuth.
                        angleTmp.Radian = this.StartAngle.Radian - firstAngle;
                        pi = new CPPoint3D(Center, angleTmp.ToAzimuth(), this.Radius);
                    }
                    leftOverPerimeter = CentralAngle.Radian - firstAngle;
                    do
                    {
                        if (pi != null)
                        {
                            divisionPoints.Add(pi);
                            leftOverPerimeter = CentralAngle.Radian - firstAngle;
                        }
                        if (leftOverPerimeter < limitCalc)
                        {
                            break;
                        }
                        firstAngle += angleInterval.Radian;
                        angleTmp.Radian -= angleInterval.Radian;
                        pi = new CPPoint3D(Center, angleTmp.ToAzimuth(), this.Radius);
                    } while (firstAngle < CentralAngle.Radian);
                }
            }
            else
            { // second algorithm, dividing end to beginning!
                if (Sense == ArcSense.CounterClockwise)
                {
                    angleTmp.Radian = this.EndAngle.Radian;
                    if (firstDist > 0.0)
                    {
                        angleTmp.Radian = this.EndAngle.Radian - firstAngle;
                        pi = new CPPoint3D(Center, angleTmp.ToAzimuth(), this.Radius);
                    }
                    leftOverPerimeter = CentralAngle.Radian - firstAngle;
                    do
                    {
                        if (pi != null)
                        {
                            divisionPoints.Add(pi);
                            leftOverPerimeter = CentralAngle.Radian - firstAngle;
                        }
                        if (leftOverPerimeter < limitCalc)
                        {
                            break;
                        }
                        firstAngle += angleInterval.Radian;
                        angleTmp.Radian -= angleInterval.Radian;
                        pi = new CPPoint3D(Center, angleTmp.ToAzimuth(), this.Radius);
                    } while (firstAngle < CentralAngle.Radian);
                }
                else
                {
                    angleTmp.Radian = this.EndAngle.Radian;
                    if (firstDist > 0.0)
                    {
                        angleTmp.Radian += firstAngle;
                        pi = new CPPoint3D(Center, angleTmp.ToAzimuth(), this.Radius);
                    }
                    leftOverPerimeter = CentralAngle.Radian - firstAngle;
                    do
                    {
                        if (pi != null)
                        {
                            divisionPoints.Add(pi);
                            leftOverPerimeter = CentralAngle.Radian - firstAngle;
                        }
                        if (leftOverPerimeter < limitCalc)
                        {
                            break;
                        }
                        firstAngle += angleInterval.Radian;
                        angleTmp.Radian += angleInterval.Radian;
                        pi = new CPPoint3D(Center, angleTmp.ToAzimuth(), this.Radius);
                    } while (firstAngle < CentralAngle.Radian);
                }
            }
            return leftOverPerimeter;
        }


        /// <summary>
        /// Determines if the location of a point is at the normal line from the object. 
        /// </summary>
        /// <param name="point">
        /// \c CPPoint3D that represents a location
        /// </param>
        /// <param name="baseObject">
        /// A \c CPGeomObject that represents of the base object that serves as a normal base from the location.
        /// </param>
        /// <param name="normal">
        /// On return, contains the orientation option for the normal line from the object
        /// </param>
        /// <returns>
        /// A \c bool that determines if the location of a point is at the normal line from the object ( true )
        /// or not ( false ).
        /// </returns>
        public bool Normal(CPPoint3D point, ref CPGeomObject baseObject, ref CPAzimuth normal)
        {
               normal = null;
               // A normal exists only for points on the arc within its limits. The normal runs
               // radially from the center through the point.
               if (CheckPointInArcLimit(point, 15))
               {
                       normal = new CPAzimuth(Center, point);
                       baseObject = point;
               }
               return (normal != null);               
        }

        /// <summary>
        /// Clone method - returns an exact copy of the object
        /// </summary>
        /// <returns></returns>
        public override CPGeomObject Copy()
        {
            return new CPArc(this);
        }
        /// <summary>
        /// Gets the geometric status of the arc
        /// </summary>
        /// <returns></returns>
        public override GeometricObjectStatus GetGeomStatus()
        {
            // validation of angles, center and radius
            if (this.StartAngle.Radian == Double.PositiveInfinity || this.EndAngle.Radian == Double.PositiveInfinity ||
                this.Center.GetGeomStatus() != GeometricObjectStatus.ObjectOk ||
                this.Radius == Double.PositiveInfinity)
            {
                return GeometricObjectStatus.NotReady;
            }
            return GeometricObjectStatus.ObjectOk;
        }


        /// <summary>
        ///  String representation method of the object
        /// </summary>
        /// <returns>String representation of the object.</returns>
        override public string ToString()
        {
            string newLine = new string(new char[] { '\r', '\n' });
            String str = "Base ";
            str += base.ToString() + newLine;
            str += "Class: CPArc " + newLine;
            str += "Start Angle: [" + StartAngle.ToString("D2") + "] " + newLine;
            str += "End Angle [" + EndAngle.ToString("D2") + "] " + newLine;
            str += "Center Angle [" + new CPAngle(CentralAngle).ToString("G2") + "] " + newLine;
            str += "Radius: [" + Radius.ToString() + "] " + newLine;
            str += "Tangent: [" + Tangent.ToString() + "] " + newLine;
            str += "Chord: [" + Chord.ToString() + "] " + newLine;
            str += "Ext. Dist: [" + ExternalDistance.ToString() + "] " + newLine;
            str += "Length: [" + Length.ToString() + "] " + newLine;
            str += "Sense: [" + Sense.ToString() + "] " + newLine;
            str += "ArcCenterPoint " + newLine;
            str += Center.ToString() + newLine;
            return str;
        }
        #endregion ***** methods *****

        #region ***** static methods *****
        /// <summary>
        /// Create a arc from its extents and the orientation sense
        /// </summary>
        /// <param name="startPoint">Start point</param>
        /// <param name="endPoint">End point</param>
        /// <param name="arcSense">Direction</param>
        /// <returns></returns>
        public static CPArc CreateFrom2Points(CPPoint3D startPoint, CPPoint3D endPoint, ArcSense arcSense, bool isCircle)
        {
            // Define center (average from the extents)
            CPPoint3D center = new CPPoint3D((startPoint.X + endPoint.X) / 2, (startPoint.Y + endPoint.Y) / 2);
            if ((startPoint.Z != Double.PositiveInfinity) && (endPoint.Z != Double.PositiveInfinity))
                center.Z = (startPoint.Z + endPoint.Z) / 2;

            // Define radius ( Chord / 2 )
            double radius = startPoint.GetDistance(endPoint) / 2;
            CPArc arc = new CPArc();
            arc.IsCircle = isCircle;

            if (!isCircle)
            {
                // The azimuth from the chord middle point to the center is perpendicular to the chord, on the side given by the sense
                CPAzimuth azimuth = new CPAzimuth(endPoint, startPoint);
                if (arcSense == ArcSense.CounterClockwise)
                    azimuth = azimuth + Math.PI / 2;
                else
                    azimuth = azimuth - Math.PI / 2;

                // Calculate the center point from the azimuth and the chord middle point
                arc.Center = new CPPoint3D(center, azimuth.Radian, radius);

                // Create Angle from the positive direction of axis, and the segment between the Arc center and the startpoint and endpoint in counter clockwise sense
                arc.StartAngle = new CPAngle(arc.Center, startPoint);
                arc.EndAngle = new CPAngle(arc.Center, endPoint);
                arc.Radius = arc.Center.GetDistance(startPoint);
                arc.Sense = arcSense;
            }
            else
            {
                arc.Center = center;

                arc.Radius = radius;
                arc.StartAngle = new CPAngle(0.0);
                arc.EndAngle = new CPAngle(2 * Math.PI);
            }
            return arc;
        }


        //
        // Create an arc passing through three points
        //
        public static CPArc CreateFrom3Points(CPPoint3D startPoint, CPPoint3D middlePoint, CPPoint3D endPoint, bool isCircle = false)
        {
            double a = middlePoint.Y - startPoint.Y;
            double b = startPoint.X - middlePoint.X;
            double c = endPoint.Y - middlePoint.Y;
            double d = middlePoint.X - endPoint.X;
            // e is the 2D cross product of (start->middle) and (middle->end). Its sign gives the
            // turning direction and a zero value means the points are collinear.
            double e = (d * a) - (c * b);
            // The determinant is rounded to 5 decimals, so nearly collinear points count as
            // collinear and null is returned.
            if (CPMath.Fix(e, 5) == 0.0) // colliniarity test
                return null;

            CPPoint3D middleAB = new CPPoint3D(
                (startPoint.X + middlePoint.X) / 2,
                (startPoint.Y + middlePoint.Y) / 2);
            CPPoint3D middleBC = new CPPoint3D(
                (endPoint.X + middlePoint.X) / 2,
                (endPoint.Y + middlePoint.Y) / 2);

            CPArc circleArc = new CPArc();

            circleArc.IsCircle = isCircle;
            // t is the parameter along the perpendicular bisector of AB, which is the direction
            // (a, b), at the point where that bisector meets the bisector of BC. It is solved by
            // Cramer's rule using the determinant e.
            double t = (d * (middleBC.X - middleAB.X) - c * (middleBC.Y - middleAB.Y)) / e;

            List<CPPoint3D> pts = new List<CPPoint3D>() { startPoint, middlePoint, endPoint };
            // Only the points with a defined Z (not PositiveInfinity) are averaged into the center
            // Z. If none has a defined Z, the center Z is 0.
            int n = 0;
            double zSum = 0.0;
            foreach (CPPoint3D pt in pts)
            {
                if (pt.Z != Double.PositiveInfinity)
                {
                    n++;
                    zSum += pt.Z;
                }
            }

            // The radius is measured from the start point to this center, including any Z
            // difference between the two.
            circleArc.Center = new CPPoint3D(middleAB.X + t * a, middleAB.Y + t * b, n == 0 ? 0.0 : zSum / n);
            circleArc.Radius = startPoint.GetDistance(circleArc.Center);


            if (!isCircle)
            {
                circleArc.StartAngle = new CPAngle(circleArc.Center, startPoint);
                circleArc.EndAngle = new CPAngle(circleArc.Center, endPoint);

                // A negative e means the three points turn clockwise, so the arc runs clockwise
                // from start through middle to end.
                if (e < 0.0)
                    circleArc.Sense = ArcSense.Clockwise;
                else
                    circleArc.Sense = ArcSense.CounterClockwise;
            }
            else
            {
                circleArc.StartAngle = new CPAngle(0.0);
                circleArc.EndAngle = new CPAngle(2 * Math.PI);
                circleArc.Sense = ArcSense.CounterClockwise;
            }

            return circleArc;
        }


        /// <summary>
        /// Calculates an arc perimeter
        /// </summary>
        /// <param name="centralAngleRad">Central angle in radians</param>
        /// <param name="radius">Radius length</param>
        /// <returns></returns>
        public static double GetPerimeter(double centralAngleRad, double radius)
        {
            return centralAngleRad * radius;
        }

        /// <summary>
        /// Calculates an arc center-to-point distance (tangent length).
        /// </summary>
        /// <param name="centralAngleRad">The central angle value</param>
        /// <param name="radius">Radius length</param>
        /// <returns>The Tangent of the arc</returns>
        public static double GetTangent(double centralAngleRad, double radius)
        {
            return radius * Math.Tan(centralAngleRad / 2);
        }

        /// <summary>
        /// Calcula a corda do arco
        /// </summary>
        /// <param name="radius">Comprimento do raio</param>
        /// <param name="perimeter">Perímetro do arco</param>
        /// <returns>Valor da corda do the arc</returns>
        public static double GetChord(double radius, double perimeter)
        {
            return (radius + radius) * Math.Sin(perimeter / radius / 2);
        }

         public static double CalcCentralAngleByPerimeterAndChord(double _dPerimeter, double _dChord)
        {
            // we need to find the zero of the function: f(A) = 2sen(A/2) - param
            double EPS = 0.0000000000005;
            // param must lie below 1, because a chord can never be longer than its arc. At param =
            // 1 the start value is zero and the first step divides 0 by 0, giving NaN.
            double param = _dChord / _dPerimeter;
            double Assut = Math.Sqrt(6.0 - 6.0 * param);
            // Newton step for f(A) = sin(A) - param*A, where A is half the central angle and param
            // = chord / perimeter; the returned angle is 2A. The start value sqrt(6 - 6*param)
            // comes from sin(A)/A being about 1 - A*A/6.
            double A = Assut - (Math.Sin(Assut) - param * Assut) / (Math.Cos(Assut) - param);
            double dif = Math.Abs(A - Assut);
            byte counter = 0;
            // Stops once two successive estimates differ by no more than EPS, or after 100 steps.
            // Hitting the step limit is reported as PositiveInfinity.
            while (dif > EPS && counter < 100)
            {
                A = Assut - (Math.Sin(Assut) - param * Assut) / (Math.Cos(Assut) - param);
                dif = Math.Abs(A - Assut);
                counter++;
                Assut = A;
            }

            if (counter >= 100)
                return Double.PositiveInfinity;

            // A is half the central angle, so it is doubled on return. Example: perimeter 10 and
            // chord 9.549 give param 0.9549, A of about 0.5236 and a result of about 1.047 rad (60
            // degrees).
            return A + A;
        }
        /// <summary>
        /// Calcula o angulo central a partir do perímetro e da flecha
        /// Central angle to be resolved using the iterative Newton's method
        /// </summary>
        /// <param name="perimeter">Perímetro do arco</param>
        /// <param name="sagita">Length of the arrow</param>
        /// <returns>Angle central</returns>
        public static double CalcCentralAngleByPerimeterAndSagita(double perimeter, double sagita)
        {
            // we need to find the zero of the function: f(A) = cos(A) + param * A - 1
            double EPS = 0.0000000000005;
            // A zero sagita gives param 0 and a start value of 0. The derivative -sin(0) + 0 is
            // then zero, so the first step divides 0 by 0 and gives NaN.
            double param = 2 * sagita / perimeter;
            double Assut = 2 * param;
            // Newton step for f(A) = cos(A) + param*A - 1, with param = 2 * sagita / perimeter.
            // The start value 2*param comes from cos(A) being about 1 - A*A/2.
            double A = Assut - (Math.Cos(Assut) + param * Assut - 1) / (-Math.Sin(Assut) + param);
            double dif = Math.Abs(A - Assut);
            byte counter = 0;
            while (dif > EPS && counter < 100)
            {
                A = Assut - (Math.Cos(Assut) + param * Assut - 1) / (-Math.Sin(Assut) + param);
                dif = Math.Abs(A - Assut);
                counter++;
                Assut = A;
            }

            if (counter >= 100)
                return Double.PositiveInfinity;

            // The result is twice the root A, matching CalcCentralAngleByPerimeterAndChord.
            return A + A;
        }

        /// <summary>
        /// Calcula o angulo central a partir do perímetro e da flecha
        /// Central angle determined using iterative Newton's method
        /// </summary>
        /// <param name="perimeter">Arc Perimeter</param>
        /// <param name="sagita">Arc Sagita</param>
        /// <returns>Central Angle</returns>
        public static double CalcCentralAngle(double perimeter, double sagita)
        {
            // we need to find the zero of the function: f(A) = cos(A) + param * A - 1
            double EPS = 0.0000000000005;
            double param = 2 * sagita / perimeter;
            double Assut = 2 * param;
            // Performs the same iteration as CalcCentralAngleByPerimeterAndSagita, with the same
            // start value, limits and doubling.
            double A = Assut - (Math.Cos(Assut) + param * Assut - 1) / (-Math.Sin(Assut) + param);
            double dif = Math.Abs(A - Assut);
            byte counter = 0;
            while (dif > EPS && counter < 100)
            {
                A = Assut - (Math.Cos(Assut) + param * Assut - 1) / (-Math.Sin(Assut) + param);
                dif = Math.Abs(A - Assut);
                counter++;
                Assut = A;
            }

            if (counter >= 100)
                return Double.PositiveInfinity;
            return A + A;
        }
        #endregion ***** static methods *****

        #region ***** test methods *****
        /// <summary>
        /// Checks whether an angle lies within the arc limits
        /// </summary>
        /// <param name="oAngle"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public bool CheckAngleInArcLimit(CPAngle oAngle, int precision = 15)
        {
            // All angles are rounded to the given number of decimals, so values at the boundary
            // compare as equal.
            double checkAngle = CPMath.Fix(oAngle.Radian, precision);
            double startAngle = CPMath.Fix(StartAngle.Radian, precision);
            double endAngle = CPMath.Fix(EndAngle.Radian, precision);

            if (Sense == ArcSense.CounterClockwise)
            {
                // A counterclockwise arc that wraps past zero is unwrapped by adding 2*pi to the
                // end, and to angles up to the end.
                if (startAngle >= endAngle)
                {
                    if (checkAngle <= endAngle)
                        checkAngle = checkAngle + (2.0 * Math.PI);
                    endAngle = endAngle + (2.0 * Math.PI);
                }

                return (checkAngle >= startAngle && checkAngle <= endAngle);
            }
            else
            {
                // A clockwise arc runs from start down to end, so a start at or below the end is
                // unwrapped the same way.
                if (startAngle <= endAngle)
                {
                    if (checkAngle <= startAngle)
                        checkAngle = checkAngle + (2.0 * Math.PI);
                    startAngle = startAngle + (2.0 * Math.PI);
                }
                return (checkAngle <= startAngle && checkAngle >= endAngle);
            }
        }

        /// <summary>
        /// Checks whether a point lies on the arc and within its limits
        /// </summary>
        /// <param name="oPt"></param>
        /// <param name="precision"></param>
        /// <returns></returns>
        public bool CheckPointInArcLimit(CPPoint3D oPt, int precision = 15)
        {
            // A circle contains every point, whatever its distance from the center.
            if (IsCircle)
                return true;

            double dist = Center.GetDistance(oPt);
            // A point counts as on the circle when its distance matches the radius at 4 decimals,
            // or at 3 decimals.
            if (CPMath.Fix(dist, 4) == CPMath.Fix(Radius, 4) || CPMath.Fix(dist, 3) == CPMath.Fix(Radius, 3))
            {
                CPAngle oAngle = new CPAngle(Center, oPt);
                return CheckAngleInArcLimit(oAngle, precision);
            }
            return false;
        }

        /// <summary>
        /// Return the projection of a given point onto the curve of the current object
        /// </summary>
        /// <param name="pt">
        /// \c CPPoint3d that represents the point to be projected on the object
        /// </param>
        /// <returns>
        /// \c CPPoint3D if the point s projection occours inside the object limits, else return \c null.
        /// </returns>
        public CPPoint3D PointProjection(CPPoint3D pt, bool testIfItsOver)
        {
            CPPoint3D result = new CPPoint3D();
            CPAzimuth az = new CPAzimuth(this.Center, pt);
            // The point is projected radially onto the circle. A point at the center gives an
            // undefined azimuth.
            result.CalcPointCoord(this.Center, az, this.Radius);

            if (testIfItsOver) // check if the projected point is within the arc, comparing its azimuth to the extremes of the arc
            {
                if (CheckPointInArcLimit(result))
                {
                    return result;
                }
                else
                    return null;
            }
            return result;
        }


        /// <summary>
        ///  Closest and farthest points of the circle along the line from the center through a given point.
        /// </summary>
        /// <param name="point">
        /// \c Coordinates to calculate
        /// </param>
        /// <param name="closestPoint">
        /// On return it contains the closest point in the arc 
        /// </param>
        /// <param name="farthestPoint">
        /// On return it contains the farthest point in the arc 
        /// </param>
        public void Perpendicular(CPPoint3D point, out CPPoint3D closestPoint, out CPPoint3D farthestPoint)
        {
            CPAzimuth normal = new CPAzimuth(this.Center, point);

            closestPoint = new CPPoint3D(this.Center, normal, this.Radius);
            // The negative distance puts the farthest point diametrically opposite the closest
            // one.
            farthestPoint = new CPPoint3D(this.Center, normal, -this.Radius);
        }
        #endregion ***** test methods *****

        #region ***** intersection methods *****
        /// <summary>
        /// Tests whether a line segment intercepts the arc
        /// </summary>
        /// <param name="line">The CPLine instance to check for interception</param>
        /// <returns></returns>
        public bool Intercept(CPLine line)
        {
            CPPoint3D pointIntersection1 = new CPPoint3D();
            CPPoint3D pointIntersection2 = new CPPoint3D();
            byte num = this.Intersection(line, ref pointIntersection1, ref pointIntersection2);

            byte pointsInside = 0;
            if (num > 0)
            {
                // A point is counted only if it lies both on the arc and on the segment, not just
                // on the infinite line.
                if (CheckPointInArcLimit(pointIntersection1) && line.CheckPointIsOverSegment(pointIntersection1))
                    pointsInside++;

                if (num > 1)
                    if (this.CheckPointInArcLimit(pointIntersection2) && line.CheckPointIsOverSegment(pointIntersection2))
                        pointsInside++;
            }
            return (pointsInside > 0);
        }

        /// <summary>
        /// Gets the intersection points of the line with the circle of the arc
        /// by the LineArcIntersection method
        /// </summary>
        /// <param name="line">
        /// The line.
        /// </param>
        /// <param name="pointIntersection1">
        /// On return, the first intersection point.
        /// </param>
        /// <param name="pointIntersection2">
        /// On return, the second intersection point.
        /// </param>
        /// <returns>
        /// The number of intersections returned by LineArcIntersection
        /// </returns>
        public byte Intersection(
            CPLine line, 
            ref CPPoint3D pointIntersection1,
            ref CPPoint3D pointIntersection2)
        {
            pointIntersection1 = new CPPoint3D();
            pointIntersection2 = new CPPoint3D();

            // These points lie on the full circle; limits are not checked here.
            return CPIntersections.LineArcIntersection(
                line.StartPoint, line.EndPoint,
                this.Center, Radius,
                ref pointIntersection1, ref pointIntersection2);
        }

        //
        // Intersects the segments of a polyline with the arc circle, discarding the intersections that lie within the arc;
        // when more than two remain, takes the ones nearest to the arc limits
        //
        public byte ExtentIntersection(CPPolyline pLine, ref CPPoint3D pi1, ref CPPoint3D pi2)
        {
            // intersect each polyline segment with the arc
            Collection<CPPoint3D> probableInterc = new Collection<CPPoint3D>();
            for (int k = 0; k < pLine.Points.Count - 1; k++)
            {
                CPLine line = pLine.GetLineAt(k);
                // pi1 and pi2 are reused as scratch values for each segment and reset to null at
                // the end.
                this.Intersection(line, ref pi1, ref pi2);

                if (pLine.PointOnPolyline(pi1))
                    probableInterc.Add(pi1);
                if (pLine.PointOnPolyline(pi2))
                    probableInterc.Add(pi2);
            }

            for (int b = probableInterc.Count - 1; b >= 0; b--) // iterate backwards because of removal
            {
                CPPoint3D pt = probableInterc[b];

                CPAngle angle = new CPAngle(Center, pt);
                angle.Normalize(16);
                double endAng = EndAngle.Radian;

                double startAng = StartAngle.Radian;
                // For clockwise arcs start and end are swapped, so the band removed here
                // runs from EndAngle round to StartAngle.
                if (Sense == ArcSense.Clockwise)
                {
                    startAng = EndAngle.Radian;
                    endAng = StartAngle.Radian;
                }
                    
                    

                if (endAng < startAng)    // if it ends before the start, add 2.0*pi to the end and to the angles below the start
                {
                    endAng = endAng + (2.0 * Math.PI);
                    if (angle.Radian < startAng)
                        angle.Radian = angle.Radian + (2.0 * Math.PI);
                }

                if (angle.Radian > startAng && angle.Radian < endAng)
                {
                    probableInterc.RemoveAt(b);
                }
                    
            }

            pi1 = null;
            pi2 = null;
            // With more than two candidates, the one angularly nearest each end is kept.
            if (probableInterc.Count > 2)
            {
                pi1 = GetCircleNearestAngle(probableInterc, StartPoint);
                pi2 = GetCircleNearestAngle(probableInterc, EndPoint);
                return 2;
            }
            if (probableInterc.Count == 2)
            {
                pi1 = probableInterc[0];
                pi2 = probableInterc[1];
                return 2;
            }
            if (probableInterc.Count == 1)
            {
                pi1 = probableInterc[0];
                return 1;
            }
            return 0;
        }

        public CPPoint3D GetCircleNearestAngle(Collection<CPPoint3D> circlePoints, CPPoint3D pt)
        {
            int r = 0;
            double minimum = 2.0 * Math.PI;
            CPAngle angle = new CPAngle(Center, pt);
            angle.Normalize(16);
            for (int k = 0; k < circlePoints.Count; k++)
            {
                CPAngle angle2 = new CPAngle(Center, circlePoints[k]);
                angle2.Normalize(16);

                double diff = 0.0;
                // The difference is measured across the zero azimuth when one angle is in the
                // first quadrant and the other in the fourth. Example: 10 and 350 degrees give 20
                // degrees, not 340.
                if (angle.Radian < Math.PI / 2.0 && angle2.Radian > (3.0 * Math.PI) / 2.0)
                    diff = Math.Abs(angle.Radian + 2.0 * Math.PI - angle2.Radian);
                else if (angle2.Radian < Math.PI / 2.0 && angle.Radian > (3.0 * Math.PI) / 2.0)
                    diff = Math.Abs(angle2.Radian + 2.0 * Math.PI - angle.Radian);
                else
                    diff = Math.Abs(angle2.Radian - angle.Radian);
                
                
                if (diff < minimum)
                {
                    minimum = diff;
                    r = k;
               }
            }
            return circlePoints[r];

        }

        /// <summary>
        /// Checks the intersection between a line and the arc circle
        /// by the LineArcIntersection method
        /// </summary>
        /// <param name="x1">
        /// First X value.
        /// </param>
        /// <param name="y1">
        /// First Y value.
        /// </param>
        /// <param name="x2">
        /// Last X value.
        /// </param>
        /// <param name="y2">
        /// Last Y value.
        /// </param>
        /// <returns>
        /// Returns true if intersects otherwise false
        /// </returns>
        public bool Intersection(
            double x1, 
            double y1,
            double x2,
            double y2)
        {
            CPPoint3D i1 = new CPPoint3D();
            CPPoint3D i2 = new CPPoint3D();
            return (
                CPIntersections.LineArcIntersection(
                    new CPPoint3D(x1, y1),
                    new CPPoint3D(x2, y2),
                    this.Center, this.Radius, ref i1, ref i2
                ) > 0);
        }

        /// <summary>
        /// Get an intercetion between line e arc
        /// </summary>
        /// <param name="line">
        /// The CPLine object</param>
        /// <param name="intersections">
        /// Intersection between line and circle
        /// </param>
        /// <returns></returns>
        public byte Intersection(CPLine line, Collection<CPPoint3D> intersections)
        {
            CPPoint3D pointIntersection1 = new CPPoint3D();
            CPPoint3D pointIntersection2 = new CPPoint3D();

            byte num = this.Intersection(line, ref pointIntersection1, ref pointIntersection2);
            // The intersection Z comes from the center, or else from the line when the line is
            // level. Otherwise it is 0.
            if (this.Center.Z != Double.PositiveInfinity)
            {
                pointIntersection1.Z = pointIntersection2.Z = this.Center.Z;
            }
            else
            {
                if (line.StartPoint.Z == line.EndPoint.Z)
                    pointIntersection1.Z = pointIntersection2.Z = line.StartPoint.Z;
                else
                    pointIntersection1.Z = pointIntersection2.Z = 0.0;
            }

            if (num > 0)
            {
                if (CheckPointInArcLimit(pointIntersection1) && line.CheckPointIsOverSegment(pointIntersection1))
                    intersections.Add(pointIntersection1);

                if (num > 1)
                {
                    if (this.CheckPointInArcLimit(pointIntersection2) && line.CheckPointIsOverSegment(pointIntersection2))
                        intersections.Add(pointIntersection2);
                }
            }
            return (byte)intersections.Count;
        }

        /// <summary>
        /// intercpectin between polyline and arc
        /// </summary>
        /// <param name="poly"></param>
        /// <param name="intersections"></param>
        /// <returns></returns>
        public byte Intersection(CPPolyline poly, Collection<CPPoint3D> intersections)
        {
            // The collection is cleared first and then filled segment by segment. The count covers
            // all segments.
            intersections.Clear();
            // intersects each pair of points laying on the arc
            for (int i = 0; i < poly.Points.Count - 1; i++)
            {
                // multilines only use the even segments
                if (poly.PolylineType == PolylineType.Multiline && i % 2 != 0)
                {
                    continue;
                }
                    CPLine infLine = poly.GetLineAt(i);
                this.Intersection(infLine, intersections);
            }

            return (byte)intersections.Count;
        }
        /// <summary>
        /// Intersection between two arcs, keeping the points within both arcs
        /// </summary>
        /// <param name="arc2"></param>
        /// <param name="intersections"></param>
        /// <returns></returns>
        public byte Intersection(CPArc arc2, Collection<CPPoint3D> intersections)
        {
            intersections.Clear();
            CPPoint3D pi1 = new CPPoint3D();
            CPPoint3D pi2 = new CPPoint3D();

            byte n = this.Intersection(arc2, ref pi1, ref pi2);

            // The arc-arc intersections always get Z = 0.
            pi1.Z = pi2.Z = 0.0;

            if (n > 0 && CheckPointInArcLimit(pi1) && arc2.CheckPointInArcLimit(pi1))
                intersections.Add(pi1);

            if (n > 1 && CheckPointInArcLimit(pi2) && arc2.CheckPointInArcLimit(pi2))
                intersections.Add(pi2);

            return (byte)intersections.Count;
        }

        public byte Intersection(CPSpline spl, Collection<CPPoint3D> intersections)
        {
            intersections.Clear();
            // intersects each pair of points laying on the arc
            for (int i = 0; i < spl.SplinePoints.Count - 1; i++)
            {
                CPLine infLine = spl.GetLineAt(i);
                this.Intersection(infLine, intersections);
            }

            return (byte)intersections.Count;
        }

        /// <summary>
        /// Intersection between the circles of two arcs
        /// </summary>
        /// <param name="arc2"></param>
        /// <param name="pointIntersection1"></param>
        /// <param name="pointIntersection2"></param>
        /// <returns></returns>
        public byte Intersection(
            CPArc arc2,
            ref CPPoint3D pointIntersection1,
            ref CPPoint3D pointIntersection2)
        {
            pointIntersection1 = new CPPoint3D();
            pointIntersection2 = new CPPoint3D();

            return CPIntersections.ArcArcIntersection(
                this.Center, Radius, arc2.Center, arc2.Radius,
                ref pointIntersection1, ref pointIntersection2);
        }
        #endregion

        /// <summary>
        ///  Calculates the tangent of the current radius object to a point external.
        /// </summary>
        /// <param name="point">
        /// \ CPPoint3D containing the point from where the tangent will be calculated 
        /// </param>
        /// <param name="tangentLines">
        /// On Return, cobtains the List of tagents
        /// </param>
        public void TangentLine(CPPoint3D point, ref List<CPLine> tangentLines)
        {
            double distCenter = Center.GetDistance(point);

            // Returns no lines when the point is on or inside the circle at 4-decimal precision.
            // This also covers a point at the center, so the later check is never reached.
            if (CPMath.Fix(distCenter, 4) <= CPMath.Fix(this.Radius, 4))
                return; // point on or inside the circle

            if (CPMath.Fix(distCenter, 4) == 0.0)
                return; // point at the center

            // beta is the half-angle at the external point between the line to the center and each
            // tangent. It comes from sin(beta) = R / d.
            double beta = Math.Asin(this.Radius / distCenter);
            double azimuthCenter = new CPAzimuth(point, this.Center).Radian;

            CPPoint3D p1 = new CPPoint3D();
            p1.CalcPointCoord(point, azimuthCenter - beta, 100);

            CPPoint3D p2 = new CPPoint3D();
            p2.CalcPointCoord(point, azimuthCenter + beta, 100);

            CPLine line1 = new CPLine(point, p1);
            CPLine line2 = new CPLine(point, p2);

            // Each tangent line ends at the foot of the perpendicular from the center to a
            // 100-unit ray, which is the point of tangency.
            tangentLines.Add(new CPLine(point, line1.PointProjection(this.Center,false)));
            tangentLines.Add(new CPLine(point, line2.PointProjection(this.Center, false)));
        }

        /// <summary>
        /// Calculates the tangent lines common to the two arcs
        /// </summary>
        /// <param name="arc2">Segundo arco</param>
        /// <param name="tangentLines">Lines output.</param>
        public void TangentLine(CPArc arc2, ref List<CPLine> tangentLines)
        {
            double distCenter = this.Center.GetDistance(arc2.Center);

            // there arent tangents
            if (CPMath.Fix(distCenter + arc2.Radius, 4) <= CPMath.Fix(this.Radius, 4))
                return;
            if (CPMath.Fix(distCenter + this.Radius, 4) <= CPMath.Fix(arc2.Radius, 4))
                return;

            // creates the azimuth of the line connecting the centers
            CPAzimuth zAB = new CPAzimuth(arc2.Center.X - this.Center.X, arc2.Center.Y - this.Center.Y);

            // Gives the outer tangents: the tilt beta from the center line follows from the
            // difference in radii.
            double beta = Math.Asin((arc2.Radius - this.Radius) / distCenter);
            CPAzimuth tangZ1 = new CPAzimuth(zAB.Radian - beta - Math.PI / 2.0);

            CPPoint3D c1 = new CPPoint3D(this.Center, tangZ1.Radian, this.Radius);
            CPPoint3D c2 = new CPPoint3D(arc2.Center, tangZ1.Radian, arc2.Radius);

            tangentLines.Add(new CPLine(c1, c2));
            tangZ1 = tangZ1 + 2 * beta + Math.PI;
            c1 = new CPPoint3D(this.Center, tangZ1.Radian, this.Radius);
            c2 = new CPPoint3D(arc2.Center, tangZ1.Radian, arc2.Radius);
            tangentLines.Add(new CPLine(c1, c2));

            // Inner (crossing) tangents exist only when the circles are separate, with the center
            // distance greater than the sum of the radii.
            if (CPMath.Fix(distCenter, 4) > CPMath.Fix(this.Radius + arc2.Radius, 4))
            {
                beta = Math.Acos((this.Radius + arc2.Radius) / distCenter);
                tangZ1 = zAB - beta;

                c1 = new CPPoint3D(this.Center, tangZ1.Radian, this.Radius);
                c2 = new CPPoint3D(arc2.Center, (tangZ1 + Math.PI).Radian, arc2.Radius);
                tangentLines.Add(new CPLine(c1, c2));
                tangZ1 = tangZ1 + 2 * beta;
                c1 = new CPPoint3D(this.Center, tangZ1.Radian, this.Radius);
                c2 = new CPPoint3D(arc2.Center, (tangZ1 + Math.PI).Radian, arc2.Radius);
                tangentLines.Add(new CPLine(c1, c2));
            }
        }

        /// <summary>
        /// Method to generate the reverse Clothoids between two arcs
        /// </summary>
        /// <param name="arc2">End arc</param>
        /// <returns>List of generatate clothoids</returns>
        public List<CPClothoid> ReverseClothoids(CPArc arc2)
        {
            // Calculate the tangent distance
            double distance = CPMath.Hypot(
                this.Center.X - arc2.Center.X, 
                this.Center.Y - arc2.Center.Y);
            // distance is the gap between the two circles along the center line, and the reverse
            // spiral must bridge it.
            distance = distance - (this.Radius + arc2.Radius);

            double ccA = 0.0;
            if (this.Radius > arc2.Radius)
                ccA = CPClothoid.ReverseClothoidParameter(arc2.Radius, this.Radius, distance);
            else
                ccA = CPClothoid.ReverseClothoidParameter(this.Radius, arc2.Radius, distance);
                        
            // Check for errors
            if (ccA == Double.PositiveInfinity)
                return new List<CPClothoid>(); 

            // calculates Clothoid and Arc centers
            double xc, yc, ayTemp;
            CPPoint3D c = new CPPoint3D(this.Center);
            ayTemp = (ccA * ccA) / this.Radius;
            CPClothoid.Tscheby(ayTemp, ccA, 0.0, out xc, out yc);
            double ay = ayTemp / (2.0 * this.Radius);
            double Ax = xc - this.Radius * Math.Sin(ay);
            double Ay = yc + this.Radius * Math.Cos(ay);
            double Dx, Dy;
            double dAngRad, d2AngRad;

            CPPoint3D desl;

            CPPoint3D p2 = new CPPoint3D(arc2.Center);
            dAngRad = (ccA * ccA) / arc2.Radius;

            CPClothoid.Tscheby(dAngRad, ccA, 0.0, out Dx, out Dy);
            d2AngRad = dAngRad / (2.0 * arc2.Radius);

            double Dx2 = Dx - arc2.Radius * Math.Sin(d2AngRad);
            double D2y = Dy + arc2.Radius * Math.Cos(d2AngRad);

            // Angle between the center line and the common spiral axis, from the summed spiral
            // offsets of both circles.
            double retu = Math.Atan((Ax + Dx2) / (Ay + D2y));


            CPAzimuth zXY = new CPAzimuth(c, p2);
            CPAzimuth az = zXY - retu;

            CPAzimuth cl1_p2 = az - Math.PI / 2.0;
            CPAzimuth cl2_p2 = az + Math.PI / 2.0;
            double p2YAng = Ay;
            double p2XAng = Ax;

            desl = new CPPoint3D(c, az.Radian, p2YAng);
            CPPoint3D p3 = new CPPoint3D(desl, (az + Math.PI / 2.0).Radian, p2XAng);

            if (!CPClothoid.CheckChordTangentAngle(ccA, ayTemp))
                return new List<CPClothoid>();

            if (!CPClothoid.CheckChordTangentAngle(ccA, dAngRad))
                return new List<CPClothoid>();

            az = zXY + retu;
            CPAzimuth cl3_p2 = az + Math.PI / 2.0;
            CPAzimuth cl4_p2 = az - Math.PI / 2.0;
            desl = new CPPoint3D(c, az.Radian, p2YAng);
            CPPoint3D p4 = new CPPoint3D(desl, (az - Math.PI / 2.0).Radian, p2XAng);

            CPClothoidParam ccA1 = new CPClothoidParam(ClothoidParamType.A, ccA);
            CPClothoidParam ccA2 = new CPClothoidParam(ClothoidParamType.A, ccA);
            CPClothoidParam radC1 = new CPClothoidParam(ClothoidParamType.R, this.Radius);
            CPClothoidParam radC2 = new CPClothoidParam(ClothoidParamType.R, arc2.Radius);

            // Saida 
            CPClothoid cs1 = new CPClothoid(p3, cl1_p2, ccA1, radC1, ClothoidType.Outgoing, ClothoidSense.Left, 0.0);
            CPClothoid cs2 = new CPClothoid(p3, cl2_p2, ccA2, radC2, ClothoidType.Incoming, ClothoidSense.Left, 0.0);
            CPClothoid cs3 = new CPClothoid(p4, cl3_p2, ccA1, radC1, ClothoidType.Outgoing, ClothoidSense.Right, 0.0);
            CPClothoid cs4 = new CPClothoid(p4, cl4_p2, ccA2, radC2, ClothoidType.Incoming, ClothoidSense.Right, 0.0);

            // Returns two pairs, one on each side of the center line. Each pair is an outgoing
            // spiral from this arc and an incoming one to arc2.
            return new List<CPClothoid>() { cs1, cs2, cs3, cs4 };
        }

        /// <summary>
        /// Method to generate the continuity Clothoids between two arcs
        /// </summary>
        /// <param name="arc2">End ARc</param>
        /// <returns>List of generated spirals</returns>
        public List<CPClothoid> ContinuityClothoids(CPArc arc2)
        {
            List<CPClothoid> cls = new List<CPClothoid>();

            // Calculate the distance between arc centers
            double distance = CPMath.Hypot(this.Center.X - arc2.Center.X, this.Center.Y - arc2.Center.Y);
            // distance is positive only when the smaller circle lies inside the larger one. It is
            // the smallest gap between them.
            distance = Math.Abs(this.Radius - arc2.Radius) - distance;
            double ccA = 0.0;
            if (this.Radius > arc2.Radius)
                ccA = CPClothoid.ContinuityClothoidParameter(arc2.Radius, this.Radius, distance);
            else
                ccA = CPClothoid.ContinuityClothoidParameter(this.Radius, arc2.Radius, distance);

            // Check for errors
            if (ccA == Double.PositiveInfinity)
                return cls; 

            // calculates centers
            double xc, yc, d, dAngRad;
            CPPoint3D p3, p4;
            double ay;
            int k = 1;
            // The larger circle is always taken as p3/d and the smaller as p4/ay. k records which
            // of the two this arc is.
            if (this.Radius < arc2.Radius)
            {
                p3 = new CPPoint3D(arc2.Center);
                d = arc2.Radius;
                p4 = new CPPoint3D(this.Center);
                ay = this.Radius;
                k = -1;
            }
            else
            {
                p4 = new CPPoint3D(arc2.Center);
                ay = arc2.Radius;
                p3 = new CPPoint3D(this.Center);
                d = this.Radius;
            }

            double dAng = ccA * ccA / d;
            dAngRad = dAng / (2.0 * d);
            CPClothoid.Tscheby(dAng, ccA, 0.0, out xc, out yc);

            double yc1 = xc - d * Math.Sin(dAngRad);
            double xc1 = yc + d * Math.Cos(dAngRad);
            double d1 = dAng;
            double yAng = ccA * ccA / ay;

            double d2 = dAng;
            double yAngRad = yAng / (2.0 * ay);

            double yy, yx;
            CPClothoid.Tscheby(yAng, ccA, 0.0, out yx, out yy);
            double yc2 = yx - ay * Math.Sin(yAngRad);
            double xc2 = yy + ay * Math.Cos(yAngRad);
            double r = ay;
            double yd = d2;

            double ang;
            // Avoids dividing by zero when the offsets are vertically aligned, by using a right
            // angle.
            if (xc2 - xc1 == 0.0)
                ang = Math.PI / 2.0;
            else
            {
                ang = Math.Atan(Math.Abs((yc2 - yc1) / (xc2 - xc1)));
                if (xc2 > xc1)
                    ang = Math.PI - ang;
            }

            CPAzimuth zp = new CPAzimuth(p3, p4);
            CPAzimuth azima;
            CPAzimuth azima2;
            CPAzimuth azima3;

            azima = new CPAzimuth(zp.Radian + ang);
            CPPoint3D desloc = new CPPoint3D(p3, azima.Radian, xc1);
            CPPoint3D p34 = new CPPoint3D(desloc, (azima + Math.PI / 2.0).Radian, yc1);
            azima2 = new CPAzimuth(azima.Radian - Math.PI / 2.0);

            ClothoidType clotTypeX1 = (k == 1) ? ClothoidType.Outgoing : ClothoidType.Incoming;
            ClothoidSense clotDir1 = ClothoidSense.Left;
            if (!CPClothoid.CheckChordTangentAngle(ccA, yAng))
                return cls;

            azima = new CPAzimuth(zp.Radian - ang);
            desloc = new CPPoint3D(p3, azima.Radian, xc1);
            CPPoint3D p32 = new CPPoint3D(desloc, (azima - Math.PI / 2.0).Radian, yc1);
            azima3 = new CPAzimuth(azima.Radian + Math.PI / 2.0);

            ClothoidType clotTypeX2 = (k == 1) ? ClothoidType.Outgoing : ClothoidType.Incoming;
            ClothoidSense clotDir2 = ClothoidSense.Right;
            if (!CPClothoid.CheckChordTangentAngle(ccA, dAng))
                return cls;

            CPClothoidParam clotA1 = new CPClothoidParam(ClothoidParamType.A, ccA);
            CPClothoidParam rad1 = new CPClothoidParam(ClothoidParamType.R, ay);
            CPClothoidParam rad2 = new CPClothoidParam(ClothoidParamType.R, r);
            CPClothoid clothoid1 = new CPClothoid(p34, azima2, clotA1, rad1, clotTypeX1, clotDir1, 0.0);
            clothoid1.L1 = d1;
            CPClothoid clothoid2 = new CPClothoid(p32, azima3, clotA1, rad2, clotTypeX2, clotDir2, 0.0);
            clothoid2.L1 = yd;

            cls.Add(clothoid1);
            cls.Add(clothoid2);
            return cls;
            
        }

        public bool ContinuityArcs(
            CPLine line, double continuityRadius, List<CPArc> continuityArcs)
        {
            double px = this.Center.X;
            double py = this.Center.Y;
            double lx = 0.0;
            double ly = 0.0;

            CPPoint3D p1 = new CPPoint3D(line.StartPoint);
            CPPoint3D p2 = new CPPoint3D(line.EndPoint);
            // Works in coordinates relative to this center and adds the center back when storing
            // the results.
            p1.X = p1.X - px;
            p1.Y = p1.Y - py;
            p2.X = p2.X - px;
            p2.Y = p2.Y - py;

            CPAzimuth az1 = new CPAzimuth(p1, p2);
            Collection<CPPoint3D> intCpR1 = new Collection<CPPoint3D>();
            // b chooses between an outer tangency (R + r) and an inner one (|r - R|). a chooses
            // which side of the line to offset toward.
            for (int b = 0; b < 2; b++)
            {
                for (int a = 0; a < 2; a++)
                {
                    double deltaRad;
                    if (b == 0)
                        deltaRad = this.Radius + continuityRadius;
                    else
                        deltaRad = Math.Abs(continuityRadius - this.Radius);

                    CPAzimuth az = new CPAzimuth(az1);
                    if (a == 0)
                        az = az + Math.PI / 2.0;
                    else
                        az = az - Math.PI / 2.0;

                    CPPoint3D pa = new CPPoint3D(p1, az.Radian, continuityRadius);
                    CPPoint3D pb = new CPPoint3D(p2, az.Radian, continuityRadius);
                    // A vertical offset line is handled separately, since its slope is undefined.
                    if (CPMath.Fix(pa.X, 5) == CPMath.Fix(pb.X, 5))
                    {
                        double xx = pa.X;
                        // lx is 0 here, so dx is simply the offset line's X relative to this
                        // center.
                        double dx = pa.X - lx;

                        double A2 = 1.0;
                        double B2 = 0.0;
                        double C2 = dx * dx - deltaRad * deltaRad;
                        double Delta2 = B2 * B2 - 4.0 * A2 * C2;
                        // Tangent or missing intersections are skipped. Only the last case reports
                        // failure, and only if nothing was found before it.
                        if (Delta2 < 0.0 || CPMath.Fix(Delta2, 5) == 0.0)
                        {
                            if (!(a == 1 && b == 1))
                                continue;
                            else if (intCpR1.Count == 0)
                                return false;
                            else
                                continue;
                        }

                        double yj21 = (-B2 + Math.Sqrt(Delta2)) / (2.0 * A2);
                        double yj22 = (-B2 - Math.Sqrt(Delta2)) / (2.0 * A2);
                        intCpR1.Add(new CPPoint3D(xx + px, yj21 + py));
                        intCpR1.Add(new CPPoint3D(xx + px, yj22 + py));
                    }
                    else
                    {
                        double cAdasAng = (pa.Y - pb.Y) / (pa.X - pb.X);
                        double A2 = 1.0 + cAdasAng * cAdasAng;
                        double B2 = 2.0 * (cAdasAng * pa.Y - cAdasAng * cAdasAng * pa.X);
                        double C2 = pa.Y * pa.Y - 2.0 * cAdasAng * pa.X * pa.Y + cAdasAng * cAdasAng * pa.X * pa.X - deltaRad * deltaRad;

                        double Delta2 = B2 * B2 - 4.0 * A2 * C2;
                        if (Delta2 < 0.0 || CPMath.Fix(Delta2, 5) == 0.0)
                        {
                            if (!(a == 1 && b == 1))
                                continue;
                            else if (intCpR1.Count == 0)
                                return false;
                            else
                                continue;
                        }

                        double xj21 = (-B2 + Math.Sqrt(Delta2)) / (2.0 * A2);
                        double yj21 = cAdasAng * (xj21 - pa.X) + pa.Y;
                        double xj22 = (-B2 - Math.Sqrt(Delta2)) / (2.0 * A2);
                        // The second root's Y is computed from pb. This gives the same value
                        // because pa and pb lie on the same line.
                        double yj22 = cAdasAng * (xj22 - pb.X) + pb.Y;

                        intCpR1.Add(new CPPoint3D(xj21 + px, yj21 + py, 0.0));
                        intCpR1.Add(new CPPoint3D(xj22 + px, yj22 + py, 0.0));
                    }
                }
            }

            Collection<CPPoint3D> inBegin = new Collection<CPPoint3D>();
            Collection<CPPoint3D> probableInterc = new Collection<CPPoint3D>();
            lx = px;
            ly = py;
            p1.X = p1.X + px;
            p1.Y = p1.Y + py;
            p2.X = p2.X + px;
            p2.Y = p2.Y + py;
            for (int k = 0; k < intCpR1.Count; k++)
            {
                CPPoint3D ptPC = intCpR1[k];
                CPAzimuth azimuthPcBaseCenter = new CPAzimuth(lx - ptPC.X, ly - ptPC.Y);
                double dd = CPMath.Hypot(lx - ptPC.X, ly - ptPC.Y);
                // For a smaller continuity radius inside this circle, the contact point is on the
                // far side of the candidate center.
                if (continuityRadius < this.Radius && dd < this.Radius)
                    azimuthPcBaseCenter = azimuthPcBaseCenter + Math.PI;

                CPPoint3D pst = new CPPoint3D(ptPC, azimuthPcBaseCenter.Radian, continuityRadius);
                pst.Z = 0.0;

                CPLine baseLine = new CPLine(p1, p2);
                CPPoint3D ptSt = baseLine.PointProjection(ptPC, false);
                ptSt.Z = 0.0;

                inBegin.Add(pst);
                probableInterc.Add(ptSt);
            }

            DefineContinuities(intCpR1, inBegin, probableInterc, continuityArcs, continuityRadius);
            return true;
        }

        public bool ContinuityArcs(CPArc arc1, double continuityRadius, List<CPArc> continuityArcs)
        {
            double px = this.Center.X;
            double py = this.Center.Y;
            double d = 0.0;
            double e = 0.0;
            double c = arc1.Center.X - px;
            double b = arc1.Center.Y - py;
            double j = this.Radius;
            double i = arc1.Radius;
            Collection<CPPoint3D> intersecPs = new Collection<CPPoint3D>();
            // k chooses which combination of outer and inner tangencies with each circle to solve
            // for.
            for (int k = 0; k < 4; k++) // quatro casos de intercecoes
            {
                double t, s;
                if (k == 0)
                {
                    t = j + continuityRadius;
                    s = i + continuityRadius;
                }
                else if (k == 1)
                {
                    t = Math.Abs(j - continuityRadius);
                    s = Math.Abs(i - continuityRadius);
                }
                else if (k == 2)
                {
                    t = j + continuityRadius;
                    s = Math.Abs(i - continuityRadius);
                }
                else
                {
                    t = Math.Abs(j - continuityRadius);
                    s = i + continuityRadius;
                }

                // o comes from subtracting the two circle equations, which gives a radical line. d
                // and e are 0, so the first circle is centered at the origin.
                double o = c * c + b * b + t * t - s * s;
                double SJ, YJ, SQ, Ti, ST;
                if (CPMath.Fix(b - e, 4) == 0.0)
                {
                    SJ = 2.0 * (e - b);
                    YJ = 2.0 * (c - d);
                    SQ = YJ * YJ + SJ * SJ;
                    Ti = 2.0 * (SJ * o);
                    ST = o * o - YJ * YJ * (t * t);
                }
                else
                {
                    SJ = 2.0 * (d - c);
                    YJ = 2.0 * (b - e);
                    SQ = YJ * YJ + SJ * SJ;
                    Ti = 2.0 * (SJ * o);
                    ST = o * o - YJ * YJ * (t * t);
                }

                // The discriminant is rounded to 10 decimals, so a tangent case with a tiny
                // negative value still gives a repeated root.
                double RT = CPMath.Fix(Ti * Ti - 4.0 * SQ * ST, 10);
                if (RT >= 0.0)
                {
                    double xi1, yi1, xi2, yi2;
                    if (CPMath.Fix(b - e, 4) == 0.0)
                    {
                        double y = (-Ti + Math.Sqrt(RT)) / (2.0 * SQ);
                        xi1 = (y * SJ + o) / YJ;
                        yi1 = y;
                        double y1 = (-Ti - Math.Sqrt(RT)) / (2.0 * SQ);
                        xi2 = (y1 * SJ + o) / YJ;
                        yi2 = y1;
                    }
                    else
                    {
                        double x = (-Ti + Math.Sqrt(RT)) / (2.0 * SQ);
                        xi1 = x;
                        yi1 = (x * SJ + o) / YJ;
                        double x1 = (-Ti - Math.Sqrt(RT)) / (2.0 * SQ);
                        xi2 = x1;
                        yi2 = (x1 * SJ + o) / YJ;
                    }

                    intersecPs.Add(new CPPoint3D(xi1 + px, yi1 + py));
                    intersecPs.Add(new CPPoint3D(xi2 + px, yi2 + py));
                }
            }

            if (intersecPs.Count == 0)
                return false;

            Collection<CPPoint3D> inBegin = new Collection<CPPoint3D>();
            Collection<CPPoint3D> probableInterc = new Collection<CPPoint3D>();
            px = this.Center.X;
            py = this.Center.Y;
            c = arc1.Center.X;
            b = arc1.Center.Y;
            for (int k = 0; k < intersecPs.Count; k++)
            {
                CPPoint3D pt = intersecPs[k];
                CPAzimuth rAz1 = new CPAzimuth(px - pt.X, py - pt.Y);
                CPPoint3D pst = new CPPoint3D(pt, rAz1.Radian, continuityRadius);
                double di = CPMath.Hypot(px - pst.X, py - pst.Y);
                // If the contact point is not on this circle at 3 decimals, the opposite direction
                // from the candidate center is used.
                if (CPMath.Fix(di, 3) != CPMath.Fix(j, 3))
                    pst = new CPPoint3D(pt, (rAz1 + Math.PI).Radian, continuityRadius);

                rAz1 = new CPAzimuth(c - pt.X, b - pt.Y);
                CPPoint3D ptt = new CPPoint3D(pt, rAz1.Radian, continuityRadius);
                di = CPMath.Hypot(c - ptt.X, b - ptt.Y);
                if (CPMath.Fix(di, 3) != CPMath.Fix(i, 3))
                    ptt = new CPPoint3D(pt, (rAz1 + Math.PI).Radian, continuityRadius);

                inBegin.Add(pst);
                probableInterc.Add(ptt);
            }

            DefineContinuities(intersecPs, inBegin, probableInterc, continuityArcs, continuityRadius);
            return true;
        }

        private void DefineContinuities(Collection<CPPoint3D> centerPoints, Collection<CPPoint3D> startPoints, Collection<CPPoint3D> endPoints, List<CPArc> arcs, double continuityRadius)
        {
            for (int k = 0; k < centerPoints.Count; k++)
            {
                CPPoint3D centerPoint = centerPoints[k];
                CPPoint3D startPoint = startPoints[k];
                CPPoint3D endPoint = endPoints[k];

                CPAngle ang1 = new CPAngle(centerPoint, startPoint);
                CPAngle ang2 = new CPAngle(centerPoint, endPoint);

                // The angles are swapped when the center lies on the negative side of start->end,
                // so the counterclockwise arc sweeps between the contact points.
                int nside = CPMath.SignedSide(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, centerPoint.X, centerPoint.Y);
                if (nside == -1)
                {
                    double temp; temp = ang1.Radian;
                    ang1.Radian = ang2.Radian;
                    ang2.Radian = temp;
                }

                CPArc circle = new CPArc(centerPoint, ang1, ang2, continuityRadius);
                
                arcs.Add(circle);
            }
        }
        #region serialization
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Only version 1 data is read. Any other version leaves the fields as they are after
            // the base data.
            if(Version == 1)
            {
                // Center point
                Center.SerializeIn(binStream);
                // StartAngle and Endangle
                StartAngle.SerializeIn(binStream);
                EndAngle.SerializeIn(binStream);
                // Radius
                Radius = binStream.ReadDouble();
                // arc sense
                Sense = (ArcSense)binStream.ReadInt32();
                // circular arc flag
                IsCircle = binStream.ReadBoolean();
            }

        }
        /// <summary>
        /// The field order must match SerializeIn exactly: center, start, end, radius, sense as
        /// Int32, then the circle flag.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // center point
            Center.SerializeOut(binStream);
            // StartAngle and Endangle
            StartAngle.SerializeOut(binStream);
            EndAngle.SerializeOut(binStream);
            // Radius
            binStream.Write(Radius);
            // arc sense
            binStream.Write((int)Sense);
            // circular arc flag
            binStream.Write(IsCircle);
        }
        #endregion
    }
}

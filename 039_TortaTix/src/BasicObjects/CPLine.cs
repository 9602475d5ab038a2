using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
namespace TortaTix.BasicObjects
{
    using System;
    using SysaNix;
    using TortaTix.General;
    using TortaTix.Point;

    /// <summary>
    /// Line object.
    /// </summary>
    public class CPLine : CPGeomObject
    {
        #region Properties

        /// <summary>
        /// Gets or sets the start point.
        /// </summary>
        /// <value> The start point. </value>
        public CPPoint3D StartPoint { get; set; }

        /// <summary>
        /// Gets or sets the end point.
        /// </summary>
        /// <value> The end point. </value>
        public CPPoint3D EndPoint { get; set; }

        /// <summary>
        /// Gets the middle point.
        /// </summary>
        /// <value> The middle point. </value>
        public CPPoint3D MiddlePoint
        {
            get
            {
                double x = (this.EndPoint.X + this.StartPoint.X) / 2;
                double y = (this.EndPoint.Y + this.StartPoint.Y) / 2;
                // Starts out as "no elevation"; both branches below overwrite it.
                double z = double.PositiveInfinity;

                // Positive infinity in Z marks a point without elevation, so the midpoint has no
                // elevation unless both ends carry one.
                if (this.StartPoint.Z == Double.PositiveInfinity || this.EndPoint.Z == Double.PositiveInfinity)
                {
                    z = double.PositiveInfinity;
                }
                else
                {
                    z = (this.EndPoint.Z + this.StartPoint.Z) / 2;
                }

                // X and Y are plain averages, e.g. (0,0) and (10,4) give (5,2).
                return new CPPoint3D(x, y, z);
            }
        }

        /// <summary>
        /// Gets the length2 d.
        /// </summary>
        /// <value> The length2 d. </value>
        public double Length2D
        {
            get
            {
                // Recomputed on every read, so it always follows changes to StartPoint or
                // EndPoint.
                return this.GetCalcLength2D();
            }
        }

        /// <summary>
        /// Gets the length3 d.
        /// </summary>
        /// <value> The length3 d. </value>
        public double Length3D
        {
            get
            {
                // Returns positive infinity when either end has no elevation, so check before
                // using it in arithmetic.
                return this.GetCalcLength3D();
            }
        }

        /// <summary>
        /// Gets the azimuth.
        /// </summary>
        /// <value> The azimuth. </value>
        public CPAzimuth Azimuth
        {
            get
            {
                // The direction runs from StartPoint to EndPoint; swapping the points turns the
                // azimuth around.
                return new CPAzimuth(
                    (this.EndPoint.X - this.StartPoint.X),
                    (this.EndPoint.Y - this.StartPoint.Y));
            }
        }

        #endregion
        #region Builders

        /// <summary>
        /// Initializes a new instance of the <see cref="CPLine" /> class.
        /// </summary>
        public CPLine()
            : base(GeometricType.Line, 1)
        {
            // Both points are always created, so the other members can read X, Y and Z without a
            // null check.
            this.StartPoint = new CPPoint3D();
            this.EndPoint = new CPPoint3D();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPLine" /> class.
        /// </summary>
        /// <param name="dStartX"> The d start X. </param>
        /// <param name="dStartY"> The d start Y. </param>
        /// <param name="dEndX"> The d end X. </param>
        /// <param name="dEndY"> The d end Y. </param>
        public CPLine(double dStartX, double dStartY, double dEndX, double dEndY)
            : base(GeometricType.Line, 1)
        {
            // Built from X and Y only, so the elevation is whatever the two-argument CPPoint3D
            // constructor sets.
            this.StartPoint = new CPPoint3D(dStartX, dStartY);
            this.EndPoint = new CPPoint3D(dEndX, dEndY);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPLine" /> class.
        /// </summary>
        /// <param name="dStartX"> The d start X. </param>
        /// <param name="dStartY"> The d start Y. </param>
        /// <param name="dStartZ"> The d start Z. </param>
        /// <param name="dEndX"> The d end X. </param>
        /// <param name="dEndY"> The d end Y. </param>
        /// <param name="dEndZ"> The d end Z. </param>
        public CPLine(double dStartX, double dStartY, double dStartZ, double dEndX, double dEndY, double dEndZ)
            : base(GeometricType.Line, 1)
        {
            this.StartPoint = new CPPoint3D(dStartX, dStartY, dStartZ);
            this.EndPoint = new CPPoint3D(dEndX, dEndY, dEndZ);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPLine" /> class.
        /// </summary>
        /// <param name="line"> The line. </param>
        public CPLine(CPLine line)
            : base(GeometricType.Line, 1)
        {
            // The points are copied, so moving an end of the copy leaves the source line
            // unchanged.
            this.StartPoint = new CPPoint3D(line.StartPoint);
            this.EndPoint = new CPPoint3D(line.EndPoint);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CPLine" /> class.
        /// </summary>
        /// <param name="startPoint"> The start point. </param>
        /// <param name="endPoint"> The end point. </param>
        public CPLine(CPPoint3D startPoint, CPPoint3D endPoint)
            : base(GeometricType.Line, 1)
        {
            // The arguments are copied, so the caller's points are not shared with this line.
            this.StartPoint = new CPPoint3D(startPoint);
            this.EndPoint = new CPPoint3D(endPoint);
        }

        /// <summary>
        /// Copies the object.
        /// </summary>
        /// <returns> the new object </returns>
        public override CPGeomObject Copy()
        {
            return new CPLine(this);
        }

        #endregion
        #region Operations

        /// <summary>
        /// Test if two lines intercept
        /// </summary>
        /// <param name="line"> line to test the intercept </param>
        /// <returns> true if they intercept./false if they don't. </returns>
        public bool Intercept(CPLine line)
        {
            // Passes copies of the points, so the segment test cannot change either line.
            return this.SegIntersect(
                new CPPoint3D(this.StartPoint),
                new CPPoint3D(this.EndPoint),
                new CPPoint3D(line.StartPoint),
                new CPPoint3D(line.EndPoint));
        }

        /// <summary>
        /// Test if this line intercepts a rectangle
        /// </summary>
        /// <param name="rectangle"> rectangle to test intercept </param>
        /// <returns> true if this line intercepts this rectangle./false if it doesn't. </returns>
        public bool Intercept(CPRectangle rectangle)
        {
            // Tests this segment against the four rectangle edges in turn; a segment lying wholly
            // inside the rectangle crosses no edge and gives false.
            return this.SegIntersect(this.StartPoint, this.EndPoint, rectangle.PointDA, rectangle.PointAB)
                 || this.SegIntersect(this.StartPoint, this.EndPoint, rectangle.PointAB, rectangle.PointBC)
                 || this.SegIntersect(this.StartPoint, this.EndPoint, rectangle.PointBC, rectangle.PointCD)
                 || this.SegIntersect(this.StartPoint, this.EndPoint, rectangle.PointCD, rectangle.PointDA);
        }

        /// <summary>
        /// Gets the intersection point with another line
        /// </summary>
        /// <param name="line2"> The other line </param>
        /// <returns> intersection point or null </returns>
        public CPPoint3D Intersection1(CPLine line2)
        {
            // if the lines don't intercept the return is null
            if (!this.Intercept(line2))
            {
                return null;
            }

            // a and c are the slope and intercept of this line; b and d are those of line2.
            double a, b, c, d;

            // gets the angular coefficients
            this.GetEquation(this, out a, out c);
            // A vertical line yields an infinite slope, which the branches below have to handle.
            this.GetEquation(new CPLine(line2), out b, out d);

            // if the coefficients are the same
            // the lines are parallel and they can't intercept
            if (a == b)
            {
                // Equal slopes include two vertical lines, whose slopes are both positive
                // infinity.
                return null;
            }
            else
            {
                var p = new CPPoint3D();

                // if a is infinity then the line has a shape of "|"
                if (Math.Abs(a) >= Double.PositiveInfinity)
                {
                    // This line is vertical, so the crossing lies at its constant X.
                    p.X = this.StartPoint.X;
                }

                // if b is infinity then the line has a shape of "|"
                else if (Math.Abs(b) >= Double.PositiveInfinity)
                {
                    p.X = line2.StartPoint.X;
                }

                // gets the point of intersection
                else
                {
                    // Setting a*x + c = b*x + d gives x = (d - c) / (a - b); for y = 2x + 1 and y
                    // = -x + 7 this is x = 6 / 3 = 2.
                    p.X = (d - c) / (a - b);
                }

                // checks which angular coefficient has the greatest absolut average (more vertical)
                // then verify if the a .. b .. c and d constant lines with x,y points
                if (Math.Abs(a) < Math.Abs(b))
                {
                    // Y comes from the line with the smaller absolute slope, so the infinite slope
                    // of a vertical line is never used.
                    p.Y = (a * p.X) + c;
                }
                else
                {
                    p.Y = (b * p.X) + d;
                }

                return p;
            }
        }

        /// <summary>
        /// Gets the line equation.
        /// </summary>
        /// <param name="line"> The line. </param>
        /// <param name="ramp"> The ramp. </param>
        /// <param name="intercept"> The intercept. </param>
        private void GetEquation(CPLine line, out double ramp, out double intercept)
        {
            if (line.StartPoint.X != line.EndPoint.X)
            {
                // The slope is dy/dx; for (0,0) to (4,2) it is 0.5.
                ramp = (line.EndPoint.Y - line.StartPoint.Y) / (line.EndPoint.X - line.StartPoint.X);
            }
            else
            {
                // A vertical line has no finite slope; the infinity tells callers to treat it
                // apart.
                ramp = Double.PositiveInfinity;
            }

            // With an infinite ramp this is not a usable intercept, so callers must not rely on it
            // for vertical lines.
            intercept = line.StartPoint.Y - (ramp * line.StartPoint.X);
        }

        /// <summary> 
        /// Creates a parallel segment at the given distance 
        /// </summary>
        /// <param name="distance"> The Distance between the parallel line and original line. </param>
        /// <returns> A segment with parallel line representing this segment. </returns>
        public CPLine Parallel(double distance)
        {
            double angle, sinA, cosA;

            CPLine pParallel;

            // A quarter turn from the line's azimuth gives the direction of the offset; the sign
            // of distance picks the side.
            angle = new CPAzimuth(
                StartPoint,
                EndPoint).Radian + (Math.PI / 2);
            // Sine goes to X and cosine to Y, because an azimuth is measured from the Y axis.
            sinA = Math.Sin(angle) * distance;
            cosA = Math.Cos(angle) * distance;

            // The result is built from X and Y only, so the Z values of the ends are not carried
            // over.
            pParallel = new CPLine(
                this.StartPoint.X + sinA,
                this.StartPoint.Y + cosA,
                this.EndPoint.X + sinA,
                this.EndPoint.Y + cosA);
            return pParallel;
        }

        /// <summary>
        /// Gets the calc length2 d.
        /// </summary>
        /// <returns> calced length2D. </returns>
        public double GetCalcLength2D()
        {
            // An end that fails its own validity check makes the length positive infinity instead
            // of throwing.
            if ((this.StartPoint.IsValid() && this.EndPoint.IsValid()) == false)
            {
                return Double.PositiveInfinity;
            }

            double deltaX = this.StartPoint.X - this.EndPoint.X;
            double deltaY = this.StartPoint.Y - this.EndPoint.Y;
            // Planar distance; for (0,0) to (3,4) it is 5.
            return Math.Sqrt((deltaX * deltaX) + (deltaY * deltaY));
        }

        /// <summary>
        /// Gets the calc length3 d.
        /// </summary>
        /// <returns> the calced length3d. </returns>
        public double GetCalcLength3D()
        {
            double deltaX, deltaY, deltaZ;

            // Missing elevation on either end gives positive infinity instead of a length.
            if (!this.StartPoint.IsValid() || !this.EndPoint.IsValid() ||
                this.StartPoint.Z == Double.PositiveInfinity || this.EndPoint.Z == Double.PositiveInfinity)
            {
                return Double.PositiveInfinity;
            }

            if (this.StartPoint.IsValid3D() && this.EndPoint.IsValid3D())
            {
                deltaX = this.StartPoint.X - this.EndPoint.X;
                deltaY = this.StartPoint.Y - this.EndPoint.Y;
                deltaZ = this.StartPoint.Z - this.EndPoint.Z;
                // For (0,0,0) to (3,4,12) this is 13.
                return Math.Sqrt((deltaX * deltaX) + (deltaY * deltaY) + (deltaZ * deltaZ));
            }
            else
            {
                return Double.PositiveInfinity;
            }
        }

        /// <summary>
        /// Locates the object in the start position.
        /// </summary>
        /// <param name="distance"> The distance. </param>
        /// <param name="x"> The x. </param>
        /// <param name="y"> The y. </param>
        /// <returns> SysaNix.CPStatus.OK </returns>
        public CPStatus LocateStart(double distance, ref double x, ref double y)
        {
            CPAzimuth azimuth = new CPAzimuth(
                this.EndPoint.X - this.StartPoint.X,
                this.EndPoint.Y - this.StartPoint.Y);

            // Walks the given distance from StartPoint toward EndPoint.
            CPPoint3D point = new CPPoint3D(this.StartPoint, azimuth.Radian, distance);

            x = point.X;
            y = point.Y;

            // Always reports success.
            return CPStatus.OK;
        }

        /// <summary>
        /// Locates from start. /// </summary>
        /// <param name="distance"> The distance. </param>
        /// <returns> the point.
        /// </returns>
        public CPPoint3D LocateFromStart(double distance)
        {
            CPAzimuth azimuth = new CPAzimuth(
                this.EndPoint.X - this.StartPoint.X,
                this.EndPoint.Y - this.StartPoint.Y);
            // Same point as the out-parameter overload, returned as a point.
            return new CPPoint3D(this.StartPoint, azimuth.Radian, distance);
        }

        /// <summary>
        /// Locate 3 D from start. 
        /// <param name="distance"> the distance from start. </param>
        /// <returns> the point3D. </returns>
        /// </summary>
        public CPPoint3D Locate3DFromStart(double distance)
        {
            CPAzimuth azimuth = new CPAzimuth(
                this.EndPoint.X - this.StartPoint.X,
                this.EndPoint.Y - this.StartPoint.Y);

            CPPoint3D point = new CPPoint3D(this.StartPoint, azimuth.Radian, distance);

            if (this.StartPoint.Z != Double.PositiveInfinity && this.EndPoint.Z != Double.PositiveInfinity)
            {
                // Elevation changes linearly with planar distance; at half of Length2D it is
                // midway between the end elevations. A zero-length line divides by zero here.
                point.Z = this.StartPoint.Z + ((this.EndPoint.Z - this.StartPoint.Z) / this.Length2D) * distance;
            }
            else
            {
                // Without both elevations, the start elevation, which may itself be positive
                // infinity, is passed on.
                point.Z = this.StartPoint.Z;
            }

            return point;
        }

        /// <summary>
        /// Locates the object on start
        /// </summary>
        /// <param name="distance"> The distance from start </param>
        /// <returns> The point on the region </returns>
        public CPPoint3D LocateStart(double distance)
        {
            // This azimuth points from EndPoint toward StartPoint, so a positive distance lands
            // beyond StartPoint.
            CPAzimuth azimuth = new CPAzimuth(
                this.StartPoint.X - this.EndPoint.X,
                this.StartPoint.Y - this.EndPoint.Y);

            return new CPPoint3D(this.StartPoint, azimuth.Radian, distance);
        }

        /// <summary>
        /// Extends the object on the start.
        /// </summary>
        /// <param name="distance"> The distance - a negative distance shortens the Segment </param>
        /// <returns> CPStatus.OK </returns>
        public CPStatus ExtendStart(double distance)
        {
            // Moves StartPoint outward by distance; a negative distance moves it inward.
            this.StartPoint = this.LocateStart(distance);
            return CPStatus.OK;
        }

        /// <summary>
        /// Locates the end.
        /// </summary>
        /// <param name="distance"> The distance. </param>
        /// <param name="x"> The x. </param>
        /// <param name="y"> The y. </param>
        /// <returns> SysaNix.CPStatus.OK </returns>
        public CPStatus LocateEnd(double distance, ref double x, ref double y)
        {
            // Points from EndPoint back toward StartPoint, so a positive distance lands inside the
            // segment, measured from the end.
            CPAzimuth azimuth = new CPAzimuth(
                this.StartPoint.X - this.EndPoint.X,
                this.StartPoint.Y - this.EndPoint.Y);

            CPPoint3D point = new CPPoint3D(this.EndPoint, azimuth.Radian, distance);

            x = point.X;
            y = point.Y;

            return CPStatus.OK;
        }

        /// <summary>
        /// Locates the end.
        /// </summary>
        /// <param name="distance"> The distance from end </param>
        /// <returns> The point on the region </returns>
        public CPPoint3D LocateEnd(double distance)
        {
            CPAzimuth azimuth = new CPAzimuth(
               this.StartPoint.X - this.EndPoint.X,
               this.StartPoint.Y - this.EndPoint.Y);

            // Turning the end-to-start azimuth around points past EndPoint, so a positive distance
            // extends the line.
            return new CPPoint3D(this.EndPoint, azimuth.CounterAzimuth().Radian, distance);
        }

        /// <summary>
        /// Extends the object on the End.
        /// </summary>
        /// <param name="distance"> The distance - a negative distance shortens the Segment </param>
        /// <returns> CPStatus.OK </returns>
        public CPStatus ExtendEnd(double distance)
        {
            // Moves EndPoint outward by distance; a negative distance pulls it back toward
            // StartPoint.
            this.EndPoint = this.LocateEnd(distance);
            return CPStatus.OK;
        }

        /// <summary> 
        /// Extends the segment until the azimuth creates a line unlimited
        /// between StartPoint and EndPoint 
        /// </summary>
        /// <param name="distance"> The distance. </param>
        /// <returns> CP_ERR_SUCCESS. </returns>
        public CPStatus ExtendEndPoint(double distance)
        {
            CPAzimuth azimuth = new CPAzimuth(
                this.EndPoint.X - this.StartPoint.X, this.EndPoint.Y - this.StartPoint.Y);
            // Pushes EndPoint further along the start-to-end direction by distance.
            this.EndPoint = new CPPoint3D(this.EndPoint, azimuth.Radian, distance);
            return CPStatus.OK;
        }

        /// <summary>
        /// Interpolates the elevation.
        /// </summary>
        /// <param name="ptOnSegment"> The point on segment. </param>
        public void InterpolateElevation(CPPoint3D ptOnSegment)
        {
            if ((this.StartPoint.Z != Double.PositiveInfinity) && (this.EndPoint.Z != Double.PositiveInfinity))
            {
                // Sets Z by linear interpolation from the planar distance to StartPoint; with
                // either end lacking elevation the point is left unchanged.
                ptOnSegment.Z = this.StartPoint.Z +
                    ((this.EndPoint.Z - this.StartPoint.Z) / this.Length2D) * this.StartPoint.GetDistance(ptOnSegment);
            }
        }

        /// <summary> 
        /// Intersection of this object with another object, if the object is inside returns
        /// a CPPoint3D otherwise, returns NULL.
        /// </summary>
        /// <param name="line2"> The line2. </param>
        /// <returns> CPPoint3D if intersection </returns>
        public CPPoint3D Intersection(CPLine line2)
        {
            var point = new CPPoint3D();
            // Returns a point only when the shared routine reports a crossing; otherwise null.
            if (CPIntersections.LineSegmentsIntersection(this, line2, ref point))
            {
                return point;
            }

            return null;
        }

        /// <summary>
        /// Checks if a calculation point is over the segment
        /// </summary>
        /// <param name="pt">The calculation point</param>
        /// <returns>True if the calcucation point is over segment or false if it's not</returns>
        public bool CheckPointIsOverSegment(CPPoint3D pt)
        {
            // default
            double precision = 0.0001;

            // Uses a fixed tolerance of 0.0001 in drawing units.
            return CPGeomUtil.CheckPointIsOverSegment(this.StartPoint, this.EndPoint, pt, precision);
        }

        /// <summary>
        /// Projects a point perpendicularly onto the line,
        /// keeping the z coord of the point.
        /// </summary>
        /// <param name="pt">
        /// The calculation point.
        /// </param>
        /// <param name="testIfItsOver">
        /// The test if its over.
        /// </param>
        /// <returns>
        /// CPPoint if project else NULL.
        /// </returns>
        public CPPoint3D PointProjection(CPPoint3D pt, bool testIfItsOver)
        {
            // a = X
            // b = Y
            double a, b;
            double deltaX = this.StartPoint.X - this.EndPoint.X;
            double deltaY = this.StartPoint.Y - this.EndPoint.Y;

            // angular coef of the segment
            double angularCoef, angularCoefP;

            // verify if the segment is parallel to the axis
            // and if deltaX is zero x is the start point x
            // and y is the y of the calculation point
            if (CPMath.Fix(deltaX, 6) == 0)
            {
                a = this.StartPoint.X;
                b = pt.Y;
            }

            // verify if the segment is parallel to the axis
            // and if deltaY is zero y is the start point y
            // and x is the x of the calculation point
            else if (CPMath.Fix(deltaY, 6) == 0)
            {
                a = pt.X;
                b = this.StartPoint.Y;
            }

            // segment is a line and we'll calculate the perpendicular
            // line equation
            else
            {
                // segment angular coefficient, perpendicular angular coefficient
                // and the bx and by, the calculated pont
                angularCoef = deltaY / deltaX;
                // The perpendicular slope is the negative reciprocal; slope 2 gives -0.5.
                angularCoefP = -1 / angularCoef;

                // calculating x and y
                a = (angularCoefP * pt.X - angularCoef * this.StartPoint.X + this.StartPoint.Y - pt.Y) /
                    (angularCoefP - angularCoef);
                // Substitutes the foot's X back into the segment's line equation to get its Y.
                b = angularCoef * (a - this.StartPoint.X) + this.StartPoint.Y;
                
            }

            // new point
            CPPoint3D ptProjection = new CPPoint3D(a, b, pt.Z);

            // verify if the calculated point is over the line
            if (testIfItsOver && !this.CheckPointIsOverSegment(ptProjection))
            {
                return null;
            }

            return ptProjection;
        }

        /// <summary>
        /// Calcs the distance of the line to point 
        /// </summary>
        /// <param name="pt"> the point to calc the distance. </param>
        /// <returns> the distance of the line to the point. [signed] </returns>
        public double Distance(CPPoint3D pt)
        {
            double a, b;

            a = this.EndPoint.X - this.StartPoint.X;
            b = this.StartPoint.Y - this.EndPoint.Y;

            // Signed distance to the infinite line through the ends; the sign tells which side the
            // point is on. A zero-length line divides by zero.
            return -1 * (((b * pt.X) + (a * pt.Y) + (((this.StartPoint.X * this.EndPoint.Y) - (this.EndPoint.X * this.StartPoint.Y)))) / CPMath.Hypot(a, b));
        }

        /// <summary>
        /// Calcs the distance of the line to point (unsigned distance )
        /// </summary>
        /// <param name="pt"> the point to calc the distance of the line.</param>
        /// <returns> the distance of the line to the point. [not signed] </returns>
        public double AbsDistance(CPPoint3D pt)
        {
            return Math.Abs(this.Distance(pt));
        }

        /// <summary>
        /// Sets the end point for length.
        /// </summary>
        /// <param name="length"> The length. </param>
        /// <returns> SysaNix.CPStatus.OK </returns>
        public CPStatus SetEndPointForLength(double length)
        {
            CPPoint3D pt = new CPPoint3D();
            // Sets the new end's elevation to 0 instead of keeping the old one.
            pt.Z = 0;

            double x = 0, y = 0;

            // Measured from StartPoint toward EndPoint, so the line ends up with the given
            // length.
            this.LocateStart(length, ref x, ref y);

            pt.X = x;
            pt.Y = y;

            this.EndPoint = new CPPoint3D(pt);
            return CPStatus.OK;
        }

        /// <summary>
        /// Ats the region.
        /// </summary>
        /// <param name="area"> The area. </param>
        /// <returns> true/false </returns>
        public bool AtRegion(CPGlobalStructs.CPCursorArea area)
        {
            // True when either end lies in the area or the segment crosses one of its four edges.
            return this.StartPoint.AtRegion(area) ||
                    this.EndPoint.AtRegion(area) ||
                    this.SegIntersect(
                    this.StartPoint.X, this.StartPoint.Y, this.EndPoint.X, this.EndPoint.Y, area.minX, area.minY, area.maxX, area.minY) ||
                this.SegIntersect(
                    this.StartPoint.X, this.StartPoint.Y, this.EndPoint.X, this.EndPoint.Y, area.maxX, area.minY, area.maxX, area.maxY) ||
                this.SegIntersect(
                    this.StartPoint.X, this.StartPoint.Y, this.EndPoint.X, this.EndPoint.Y, area.maxX, area.maxY, area.minX, area.maxY) ||
                this.SegIntersect(
                    this.StartPoint.X, this.StartPoint.Y, this.EndPoint.X, this.EndPoint.Y, area.minX, area.maxY, area.minX, area.minY);
        }

        /// <summary>
        /// Cs the cw.
        /// </summary>
        /// <param name="p1"> The p1. </param>
        /// <param name="p2"> The p2. </param>
        /// <param name="p3"> The p3. </param>
        /// <returns> true/false </returns>
        private bool Ccw(CPPoint3D p1, CPPoint3D p2, CPPoint3D p3)
        { //CounterClockWise
            // Positive cross product means p1, p2, p3 turn counterclockwise; collinear points give
            // false.
            return ((p3.Y - p1.Y) * (p2.X - p1.X) > (p2.Y - p1.Y) * (p3.X - p1.X));
        }

        /// <summary>
        /// Determines whether the specified p1 CCW.
        /// </summary>
        /// <param name="p0">The p0.</param>
        /// <param name="p1">The p1.</param>
        /// <param name="p2">The p2.</param>
        /// <returns>
        /// CCW
        /// </returns>
        public int CCW(CPPoint3D p0, CPPoint3D p1, CPPoint3D p2)
        {
            double dx1 = p1.X - p0.X, dx2 = p2.X - p0.X;
            double dy1 = p1.Y - p0.Y, dy2 = p2.Y - p0.Y;

            // The cross-product sign decides the turn: 1 for counterclockwise, -1 for clockwise.
            if ((dx1 * dy2) > (dy1 * dx2))
            {
                return 1;
            }

            if ((dx1 * dy2) < (dy1 * dx2))
            {
                return -1;
            }

            // Collinear with p2 on the far side of p0 from p1.
            if ((dx1 * dx2 < 0) || (dy1 * dy2) < 0)
            {
                return -1;
            }

            // Collinear with p2 beyond p1; 0 means p2 lies between p0 and p1.
            if ((dx1 * dx1) + (dy1 * dy1) < (dx2 * dx2) + (dy2 * dy2))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Cs the cw.
        /// </summary>
        /// <param name="p1x"> The p1x. </param>
        /// <param name="p1y"> The p1y. </param>
        /// <param name="p2x"> The p2x. </param>
        /// <param name="p2y"> The p2y. </param>
        /// <param name="p3x"> The p3x. </param>
        /// <param name="p3y"> The p3y. </param>
        /// <returns> true/false </returns>
        private bool Ccw(double p1x, double p1y, double p2x, double p2y, double p3x, double p3y)
        { //CounterClockWise
            return ((p3y - p1y) * (p2x - p1x)) > ((p2y - p1y) * (p3x - p1x));
        }

        /// <summary>
        /// CCWs the specified p0x.
        /// </summary>
        /// <param name="p0x">The p0x.</param>
        /// <param name="p0y">The p0y.</param>
        /// <param name="p1x">The p1x.</param>
        /// <param name="p1y">The p1y.</param>
        /// <param name="p2x">The p2x.</param>
        /// <param name="p2y">The p2y.</param>
        /// <returns>.</returns>
        private int CCW(double p0x, double p0y, double p1x, double p1y, double p2x, double p2y)
        {
            double dx1 = p1x - p0x, dx2 = p2x - p0x;
            double dy1 = p1y - p0y, dy2 = p2y - p0y;
            if ((dx1 * dy2) > (dy1 * dx2))
            {
                return 1;
            }

            if ((dx1 * dy2) < (dy1 * dx2))
            {
                return -1;
            }

            if ((dx1 * dx2 < 0) || (dy1 * dy2) < 0)
            {
                return -1;
            }

            if ((dx1 * dx1) + (dy1 * dy1) < (dx2 * dx2) + (dy2 * dy2))
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Segs the intersect.
        /// </summary>
        /// <param name="s1"> The s1. </param>
        /// <param name="s2"> The s2. </param>
        /// <param name="e1"> The e1. </param>
        /// <param name="e2"> The e2. </param>
        /// <returns> Return </returns>
        private bool SegIntersect(CPPoint3D s1, CPPoint3D s2, CPPoint3D e1, CPPoint3D e2)
        {
            // The segments meet when each one's ends are not strictly on the same side of the
            // other; touching and collinear overlap count as meeting.
            return ((this.CCW(s1, s2, e1) * this.CCW(s1, s2, e2)) <= 0 && !(this.CCW(e1, e2, s1) * this.CCW(e1, e2, s2) > 0));
        }

        /// <summary>
        /// Segs the intersect.
        /// </summary>
        /// <param name="s1x"> The s1x. </param>
        /// <param name="s1y"> The s1y. </param>
        /// <param name="s2x"> The s2x. </param>
        /// <param name="s2y"> The s2y. </param>
        /// <param name="e1x"> The e1x. </param>
        /// <param name="e1y"> The e1y. </param>
        /// <param name="e2x"> The e2x. </param>
        /// <param name="e2y"> The e2y. </param>
        /// <returns> true/false. </returns>
        private bool SegIntersect(double s1x, double s1y, double s2x, double s2y, double e1x, double e1y, double e2x, double e2y)
        {
            // Coordinate form of the point-based test above.
            return (this.CCW(s1x, s1y, s2x, s2y, e1x, e1y) * this.CCW(s1x, s1y, s2x, s2y, e2x, e2y)) <= 0 && !(this.CCW(e1x, e1y, e2x, e2y, s1x, s1y) * this.CCW(e1x, e1y, e2x, e2y, s2x, s2y) > 0);
        }

        /// <summary>
        /// Overlaps the specified X.
        /// </summary>
        /// <param name="x">The X.</param>
        /// <param name="y">The Y.</param>
        /// <param name="line">The Line.</param>
        /// <returns>true for yes false if is not</returns>
        private bool Overlap(double x, double y, CPLine line)
        {
            // Strict comparisons, so a point on the bounding-box edge does not overlap.
            if (x > (line.StartPoint.X < line.EndPoint.X ? line.StartPoint.X : line.EndPoint.X) &&
                x < (line.StartPoint.X > line.EndPoint.X ? line.StartPoint.X : line.EndPoint.X) &&
                y > (line.StartPoint.Y < line.EndPoint.Y ? line.StartPoint.Y : line.EndPoint.Y) &&
                y < (line.StartPoint.Y > line.EndPoint.Y ? line.StartPoint.Y : line.EndPoint.Y))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rotate the element by the angle received..
        /// </summary>
        /// <param name="angle">angle to ratate.</param>
        public void Rotate(double angle)
        {
            // Keeps StartPoint and the planar length, turning only the direction; the new end
            // takes its elevation from the CPPoint3D constructor used.
            var newEnd = new CPPoint3D(this.StartPoint, Azimuth.Radian + angle, this.Length2D);
            this.EndPoint = newEnd;
        }

        /// <summary>
        /// extend the element until the targed object
        /// </summary>
        /// <param name="target">target object</param>
        /// <returns>true if success false otherwise.</returns>
        public bool Extent(CPGeomObject target)
        {
            var pi = new System.Collections.ObjectModel.Collection<CPPoint3D>();
            // Counts crossings but fits in a byte, so the casts below cut larger counts.
            byte intersections = 0;
            switch (target.GeometricType)
            {
                case GeometricType.Line:
                    var pt = new CPPoint3D();
                    if (CPIntersections.LinexLineIntersection(this, (CPLine)target, ref pt))
                    {
                        pi.Add(pt);
                        intersections = 1;
                    }

                    break;
                case GeometricType.Polyline:
                    var l = (CPPolyline)target;
                    for (int i = 0; i < l.Points.Count - 1; i++)
                    {
                        var linepoly = l.GetLineAt(i);
                        var pt1 = new CPPoint3D();
                        if (CPIntersections.LinexLineIntersection(this, linepoly, ref pt1))
                        {
                            pi.Add(pt1);
                            intersections++;
                        }
                    }

                    if (intersections > 0)
                    {
                        // Drops crossings already on the segment, so only points beyond the
                        // current line are candidates.
                        for (int i = pi.Count - 1; i >= 0; i--)
                        {
                            if (this.CheckPointIsOverSegment(pi[i]))
                            {
                                pi.RemoveAt(i);
                            }
                        }
                    }

                    break;
                case GeometricType.Arc:
                    var pt1a = new CPPoint3D();
                    var pt2 = new CPPoint3D();
                    intersections = CPIntersections.LineArcIntersection(
                        this,
                        (CPArc)target, ref pt1a, ref pt2);
                    if (intersections > 0)
                    {
                        pi.Add(pt1a);
                    }

                    if (intersections > 1)
                    {
                        pi.Add(pt2);
                    }

                    break;
                case GeometricType.Clothoid:

                    // has to make an infinit line, with infinit same slop
                    var clothoidLine = new CPLine(this);
                    // Stretches a copy far past EndPoint so the clothoid test works on a
                    // near-infinite line.
                    clothoidLine.ExtendEndPoint(1000000);
                    intersections = ((CPClothoid)target).Intersection(clothoidLine, pi);
                    break;
                case GeometricType.Parabola:
                    intersections = ((CPParabola)target).Intersection(this, pi);
                    break;
            }

            // if intersections
            if (pi.Count > 0)
            {
                // test which point is nearest the end point
                var nearestPoint = this.GetNearestPoint(pi, this.EndPoint);

                // if the new end point is before the current end point (from start), return error
                if (this.StartPoint.GetDistance(nearestPoint) < EndPoint.GetDistance(nearestPoint))
                {
                    return false;
                }

                // if not,, extend this end point to the new point
                nearestPoint.Z = this.EndPoint.Z;
                this.EndPoint = nearestPoint;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Trim the the Base Objects in the Line or segment
        /// </summary>
        /// <param name="geomBaseObjects"> geometricObject Trimmer </param>
        /// <param name="ptCursor"> Point trimming </param>
        /// <param name="newObj">new Object </param>
        /// <returns> true for successed or false for not. </returns>
        public bool TrimObject(Collection<CPGeomObject> geomBaseObjects, ref CPGeomObject newObj, CPPoint3D ptCursor)
        {
            var pi = new System.Collections.ObjectModel.Collection<CPPoint3D>();
            foreach (CPGeomObject obj in geomBaseObjects)
            {
                Collection<CPPoint3D> piThis = new Collection<CPPoint3D>();
                switch (obj.GeometricType)
                {
                    case GeometricType.Polyline:
                        ((CPPolyline)obj).Intersection(this, piThis);
                        break;
                    case GeometricType.Arc:
                        ((CPArc)obj).Intersection(this, piThis);
                        break;
                    case GeometricType.Clothoid:
                        ((CPClothoid)obj).Intersection(this, piThis);
                        break;
                    case GeometricType.Parabola:
                        ((CPParabola)obj).Intersection(this, piThis);
                        break;
                }

                foreach (CPPoint3D pt in piThis)
                {
                    pi.Add(pt);
                }
            }

            if (pi.Count == 0)
            {
                return false;
            }

            // The cursor is projected onto the segment; a cursor off the segment becomes null.
            ptCursor = this.PointProjection(ptCursor, true);
            if (ptCursor == null)
            {
                return false;
            }

            var listPoints = new List<TrimmingPoint>();
            listPoints.Add(new TrimmingPoint(this.StartPoint, 0, 1));
            listPoints.Add(new TrimmingPoint(this.EndPoint, 0, 1));
            bool found;
            foreach (CPPoint3D pt in pi)
            {
                found = false;
                foreach (TrimmingPoint tp2 in listPoints)
                {
                    // Crossings within 0.00015 of a point already listed count as duplicates.
                    if (tp2.pi.GetDistance(pt) <= 0.00015)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    listPoints.Add(new TrimmingPoint(pt, 0, 2));
                }
            }

            listPoints.Add(new TrimmingPoint(ptCursor, 0, 3));

            for (int i = 0; i < listPoints.Count; i++)
            {
                TrimmingPoint pp = listPoints[i];
                // Distances are set here because the entries above were created with 0.
                listPoints[i].distFromBegin = this.StartPoint.GetDistance(pp.pi);
            }

            // Sorting by distance from StartPoint orders the points along the line.
            listPoints.Sort();

            int cursorIndex = -1;
            int minIndex = -1;
            int maxIndex = -1;

            TrimmingPoint.GetTheIndices(listPoints, ref minIndex, ref maxIndex, ref cursorIndex);

            // if nothing trimmed, return error
            if (minIndex == -1)
            {
                return false;
            }

            var pTemp = new CPLine();

            // Cursor before the first crossing: the start part is cut away.
            if (cursorIndex < minIndex)
            {
                this.StartPoint = listPoints[minIndex].pi;
            }
            else if (maxIndex == -1 || cursorIndex > maxIndex)
            {
                if (maxIndex == -1)
                {
                    // A single crossing acts as both the first and last cut.
                    maxIndex = minIndex;
                }

                this.EndPoint = listPoints[maxIndex].pi;
            }
            else
            {
                int begin = -1;
                int end = -1;

                TrimmingPoint.GetTrimIndexes(
                    listPoints, cursorIndex, ref begin, ref end, 2);

                // The old end is kept for the second piece, which runs from the far cut to that
                // end.
                var auxPt = new CPPoint3D(this.EndPoint);
                this.EndPoint = listPoints[begin].pi;

                pTemp.StartPoint = listPoints[end].pi;
                pTemp.EndPoint = auxPt;
                newObj = pTemp;
            }

            return true;
        }

        /// <summary>
        /// Break the object into multiple objects.
        /// </summary>
        /// <param name="listPi">The list pi's</param>
        /// <param name="newGeomObject1">The new geom object 1</param>
        /// <param name="newGeomObject2">The new geom object 2</param>
        /// <param name="ptCursor">The pt cursor</param>
        /// <returns>true if succeeds and false otherwise</returns>
        public bool BreakObject(Collection<CPPoint3D> listPi, ref CPGeomObject newGeomObject1, ref CPGeomObject newGeomObject2, CPPoint3D ptCursor)
        {
            ptCursor = this.PointProjection(ptCursor, true);
            if (ptCursor == null)
            {
                return false;
            }

            var listPoints = new List<TrimmingPoint>();

            listPoints.Add(new TrimmingPoint(this.StartPoint, 0, 1));
            listPoints.Add(new TrimmingPoint(this.EndPoint, this.EndPoint.GetDistance(this.StartPoint), 1));

            bool found;
            foreach (CPPoint3D pt in listPi)
            {
                found = false;
                foreach (TrimmingPoint tp2 in listPoints)
                {
                    if (tp2.pi.GetDistance(pt) <= 0.00015)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    listPoints.Add(new TrimmingPoint(pt, pt.GetDistance(this.StartPoint), 2));
                }
            }

            listPoints.Add(new TrimmingPoint(ptCursor, ptCursor.GetDistance(StartPoint), 3));

            listPoints.Sort();

            int cursorIndex = -1;
            int minIndex = -1;
            int maxIndex = -1;

            TrimmingPoint.GetTheIndices(listPoints, ref minIndex, ref maxIndex, ref cursorIndex);

            // if nothing trimmed, return error
            if (minIndex == -1)
            {
                return false;
            }

            // The original end, kept for the piece split off.
            var auxPt = this.EndPoint;

            if (cursorIndex < minIndex || maxIndex == -1)
            {
                // The cursor is before the first cut or there is only one cut, so the line splits
                // there.
                this.EndPoint = listPoints[minIndex].pi;
                var newLine1 = new CPLine(listPoints[minIndex].pi, auxPt);
                newGeomObject1 = newLine1;
            }
            else if (cursorIndex > maxIndex)
            {
                this.EndPoint = listPoints[maxIndex].pi;
                var newLine2 = new CPLine(listPoints[maxIndex].pi, auxPt);
                newGeomObject1 = newLine2;
            }
            else
            {
                int begin = -1;
                int end = -1;

                TrimmingPoint.GetTrimIndexes(listPoints, cursorIndex, ref begin, ref end, 2);
                this.EndPoint = listPoints[begin].pi;

                var newLine1 = new CPLine(listPoints[begin].pi, listPoints[end].pi);
                var newLine2 = new CPLine(listPoints[end].pi, auxPt);
                newGeomObject1 = newLine1;
                newGeomObject2 = newLine2;
            }

            return true;
        }

        /// <summary>
        /// divide the current object in segments of <paramref name="interval">interval</paramref> meters.
        /// </summary>
        /// <param name="startPoint">the nearest end to the cursor click</param>
        /// <param name="firstDist">the first distance from cursor start</param>
        /// <param name="interval">the ineterval to split the object</param>
        /// <param name="divisionPoints">the list of points where it should be exploded all polylines</param>
        /// <returns>the lenght of the rest of the polyline.</returns>
        public double Divide(CPPoint3D startPoint, double firstDist, double interval, Collection<CPPoint3D> divisionPoints)
        {
            // Walks from whichever end is nearer the given point.
            bool inverted = startPoint.GetDistance(this.EndPoint) < startPoint.GetDistance(this.StartPoint);
            return this.Divide(inverted, firstDist, interval, divisionPoints);
        }

        /// <summary>
        /// Divide the current object in segments of <paramref name="interval">interval</paramref> meters.
        /// </summary>
        /// <param name="bInverted">is it inverted?</param>
        /// <param name="firstDist">the first distance from cursor start</param>
        /// <param name="interval">the ineterval to split the object</param>
        /// <param name="divisionPoints">the list of points where it should be exploded all polylines</param>
        /// <returns>the lenght of the rest of the polyline.</returns>
        public double Divide(bool bInverted, double firstDist, double interval, Collection<CPPoint3D> divisionPoints)
        {
            CPPoint3D startPoint;
            CPPoint3D movingPoint;
            double angle;

            // if it's inverted, start at the end point and walk in the opposite direction.
            if (!bInverted)
            {
                startPoint = new CPPoint3D(StartPoint);
                angle = this.Azimuth.Radian;
            }
            else
            {
                startPoint = new CPPoint3D(EndPoint);
                angle = this.Azimuth.CounterAzimuth().Radian;
            }

            double deltaX, deltaY, travelled;

            // Per-step offset; for interval 10 due north, deltaX is 0 and deltaY is 10.
            deltaX = interval * Math.Sin(angle);
            deltaY = interval * Math.Cos(angle);

            travelled = firstDist;
            movingPoint = new CPPoint3D(startPoint, angle, travelled);
            double remainder = this.Length2D - travelled;
            do
            {
                // A first distance of 0 adds no point at the starting end.
                if (travelled > 0)
                {
                    divisionPoints.Add(movingPoint);
                    remainder = this.Length2D - travelled;
                }

                movingPoint = new CPPoint3D(movingPoint.X + deltaX, movingPoint.Y + deltaY, movingPoint.Z);
                travelled += interval;
            } while (travelled < this.Length2D && remainder > 0.00015);

            return remainder;
        }

        /// <summary>
        /// Verify if the point is over the line and get it's nomal intersection
        /// </summary>
        /// <param name="point">the point</param>
        /// <param name="baseObject">base object where point was found (this)</param>
        /// <param name="normal">azimuth of the normal intersection</param>
        /// <returns>true if success and false if not.</returns>
        public bool Normal(CPPoint3D point, ref CPGeomObject baseObject, ref CPAzimuth normal)
        {
            normal = null;
            if (CheckPointIsOverSegment(point))
            {
                // A quarter turn from the line's azimuth; null is kept when the point is off the
                // segment.
                normal = new CPAzimuth(Azimuth + (Math.PI / 2.0));
                baseObject = this;
            }

            return normal != null;
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns> A <see cref="System.String" /> that represents this instance. </returns>
        public override string ToString()
        {
            string lineEnd = "\r\n";
            string temp = "Base ";
            temp += base.ToString() + lineEnd;
            temp += " Class: CPline " + lineEnd;
            temp += " Start Point " + lineEnd + this.StartPoint.ToString() + lineEnd;
            temp += " End Point " + lineEnd + this.EndPoint.ToString() + lineEnd;
            return temp;
        }

        /// <summary>
        /// Gets the Status. of the Geometric Object
        /// </summary>
        /// <returns> Returns the Calculated object </returns>
        public override GeometricObjectStatus GetGeomStatus()
        {
            // Only StartPoint is checked; EndPoint does not affect the status.
            if (this.StartPoint.GetGeomStatus() == GeometricObjectStatus.ObjectOk)
            {
                return this.StartPoint.GetGeomStatus();
            }

            return GeometricObjectStatus.NotReady;
        }

        /// <summary>
        /// Sides the specified x1.
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns>point position.</returns>
        public PointPosition Side(CPPoint3D point)
        {
            return CPMath.Side(this.StartPoint.X, this.StartPoint.Y, this.EndPoint.X, this.EndPoint.Y, point.X, point.Y);
        }

        /// <summary>
        /// Serializes the in.
        /// </summary>
        /// <param name="binStream"> The bin stream. </param>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Points are read only for version 1, so other versions leave the current points in
            // place.
            if (this.Version == 1)
            {
                this.StartPoint = new CPPoint3D();
                this.StartPoint.SerializeIn(binStream);
                this.EndPoint = new CPPoint3D();
                this.EndPoint.SerializeIn(binStream);
            }
        }

        /// <summary>
        /// Serializes the out.
        /// </summary>
        /// <param name="binStream"> The bin stream. </param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // Written in the same order that SerializeIn reads: start, then end.
            this.StartPoint.SerializeOut(binStream);
            this.EndPoint.SerializeOut(binStream);
        }

        #endregion
    }
}

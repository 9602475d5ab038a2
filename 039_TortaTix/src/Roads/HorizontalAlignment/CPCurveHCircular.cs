using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using System;
using System.IO;

namespace TortaTix.Roads.HorizontalAlignment
{
    /// <summary>
    /// Horizontal circular curve.
    /// </summary>
    public class CPCurveHCircular : CPCurveH
    {
        #region Attributes

        /// <summary>
        /// Radius.
        /// </summary>
        double radius = Double.PositiveInfinity;

        #endregion

        #region Properties

        /// <summary>
        /// Curve's arc.
        /// </summary>
        public CPArc Arc { get; private set; }

        /// <summary>
        /// Curve radius.
        /// </summary>
        public double Radius
        {
            get
            {
                return radius;
            }
            set
            {
                radius = value;
            }
        }

        /// <summary>
        /// Arc length.
        /// </summary>
        public override double Length
        {
            get
            {
                return Arc.Length;
            }
        }

        /// <summary>
        /// End point.
        /// </summary>
        public override CPPoint3D EndPoint
        {
            get
            {
                return Arc.EndPoint;
            }
        }

        /// <summary>
        /// Outgoing azimuth.
        /// </summary>
        public override CPAzimuth OutgoingAzimuth
        {
            get
            {
                // A right-hand curve adds the central angle to the azimuth and a left-hand curve
                // subtracts it. Aligned is treated as left.
                if (CurveSense == CurveHSense.Right)
                {
                    return new CPAzimuth(IncomingAzimuth.Radian + CentralAngle.Radian);
                }
                return new CPAzimuth(IncomingAzimuth.Radian - CentralAngle.Radian);
            }
        }

        /// <summary>
        /// Curve central angle.
        /// </summary>
        public override CPAngle CentralAngle
        {
            get
            {
                return Arc.CentralAngle;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CPCurveHCircular() : base(CurveHType.Circular, null)
        {
            Arc = new CPArc();
            // Left is the default sense because CalculateArc rejects Aligned.
            CurveSense = CurveHSense.Left;
            radius = Double.PositiveInfinity;
        }

        /// <summary>
        /// Parent constructor.
        /// </summary>
        /// <param name="alignment">Parent object</param>
        public CPCurveHCircular(CPHAlignment alignment) : base(CurveHType.Circular, alignment)
        {
            Arc = new CPArc();
            CurveSense = CurveHSense.Left;
            radius = Double.PositiveInfinity;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="curve">Reference curve.</param>
        public CPCurveHCircular(CPCurveHCircular curve) : base(curve)
        {
            Arc = new CPArc(curve.Arc);
            radius = curve.radius;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="startX">X coordinate of the initial point.</param>
        /// <param name="startY">Y coordinate of the initial point.</param>
        /// <param name="sense">Curve sense.</param>
        /// <param name="incomingAzimuth">Incoming azimuth.</param>
        /// <param name="radius">Radius.</param>
        /// <param name="perimeter">Arc length.</param>
        /// <param name="alignment">Parent object.</param>
        public CPCurveHCircular(double startX, double startY, CurveHSense sense, CPAzimuth incomingAzimuth, double radius, double perimeter, CPHAlignment alignment) : base(CurveHType.Circular, alignment)
        {
            this.radius = radius;
            this.StartPoint = new CPPoint3D(startX, startY);
            this.IncomingAzimuth = new CPAzimuth(incomingAzimuth);
            this.CurveSense = sense;
            CalculateArc(radius, perimeter, sense);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pc">Initial point.</param>
        /// <param name="incomingAzimuth">Incoming azimuth.</param>
        /// <param name="sense">Curve sense.</param>
        /// <param name="radius">Radius.</param>
        /// <param name="centralAngle">Central angle.</param>
        /// <param name="alignment">Parent object.</param>
        public CPCurveHCircular(CPPoint3D pc, double incomingAzimuth, CurveHSense sense, double radius, double centralAngle, CPHAlignment alignment) : base(CurveHType.Circular, alignment)
        {
            this.radius = radius;
            this.StartPoint = new CPPoint3D(pc);
            this.IncomingAzimuth = new CPAzimuth(incomingAzimuth);
            this.CurveSense = sense;
            // The arc length is derived as angle times radius. For example, R = 200 and 0.5 rad
            // give a length of 100.
            CalculateArc(radius, centralAngle * radius, sense);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pc">Initial point.</param>
        /// <param name="pt">Point where the arc will end.</param>
        /// <param name="radius">Radius.</param>
        /// <param name="sense">Curve sense.</param>
        /// <param name="alignment">Parent of the new section.</param>
        public CPCurveHCircular(CPPoint3D pc, CPPoint3D pt, double radius, CurveHSense sense, CPHAlignment alignment)
            : base(CurveHType.Circular, alignment)
        {
            double tdist, temp2;
            double tempAzimuth;
            this.radius = radius;
            CurveSense = sense;
            StartPoint = new CPPoint3D(pc);

            // This builds the circle of the given radius through pc and pt. The half chord over
            // the radius is the sine of half the central angle.
            tdist = pc.GetDistance(pt);

            temp2 = tdist / (radius + radius);

            // If the chord is longer than the diameter, no such arc exists. The constructor then
            // returns with the default Arc and IncomingAzimuth left in place.
            if (Math.Abs(temp2) > 1)
            {
                Arc = new CPArc();
                return;
            }

            double angle = Math.Asin(temp2);

            tempAzimuth = (new CPAzimuth(pc, pt)).Radian;
            if (CurveSense == CurveHSense.Right)
            {
                // The tangent at pc deviates from the chord by half the central angle, toward the
                // inside of the curve.
                IncomingAzimuth = new CPAzimuth(tempAzimuth - angle);
            }
            else
            {
                IncomingAzimuth = new CPAzimuth(tempAzimuth + angle);
            }

            double angle2 = Math.PI / 2 - angle;

            double side = CurveSense == CurveHSense.Right ? 1 : -1;
            //Calculate the Center of circle that passes by (pc x pt)
            CPLine line1 = new CPLine(pc, new CPPoint3D(pc, tempAzimuth + angle2 * side, radius));
            CPLine line2 = new CPLine(pt, new CPPoint3D(pt, tempAzimuth + (Math.PI - angle2) * side, radius));
            CPPoint3D center = new CPPoint3D();
            CPIntersections.LinexLineIntersectionFixedDecimalPlaces(line1, line2, ref center);
            // Left maps to ArcSense value 1 and right to 0. The same mapping is used for every arc
            // built in this class.
            this.Arc = new CPArc(center, pc, pt, radius, (ArcSense)(sense == CurveHSense.Left ? 1 : 0), false);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pc">Initial point.</param>
        /// <param name="ptAux">Point that can be passed by the arc.</param>
        /// <param name="incoming">Incoming azimuth.</param>
        /// <param name="radius">Radius.</param>
        /// <param name="sense">Curve sense.</param>
        /// <param name="alignment">Parent of the new section.</param>
        public CPCurveHCircular(CPPoint3D pc, CPPoint3D ptAux, CPAzimuth incoming, double radius, CurveHSense sense, CPHAlignment alignment) :
            base(CurveHType.Circular, alignment)
        {
            this.radius = radius;
            StartPoint = new CPPoint3D(pc);
            CurveSense = sense;
            IncomingAzimuth = new CPAzimuth(incoming.Radian);
            // pSide is the center, one radius to the inside, perpendicular to the incoming tangent
            // at pc.
            double sideAngle = (sense == CurveHSense.Right) ? incoming.Radian + Math.PI / 2.0 : incoming.Radian - Math.PI / 2.0;
            CPPoint3D pSide = new CPPoint3D(pc, sideAngle, radius);
            // The distance from the center to ptAux must be at least the radius, or Asin gets a
            // value above 1 and beta becomes NaN.
            double projectPAuxO = CPMath.Hypot(ptAux.X - pSide.X, ptAux.Y - pSide.Y);
            double beta = Math.Asin(radius / projectPAuxO);
            CPAzimuth projectAzi = new CPAzimuth(pSide, ptAux);
            // This is the azimuth of the tangent from ptAux to the circle on the curve's side.
            // beta is the angle between the line to the center and that tangent.
            CPAzimuth auxAzi = sense == CurveHSense.Right ? new CPAzimuth(projectAzi.Radian + beta) : new CPAzimuth(projectAzi.Radian - beta);
            // A 100-unit segment only fixes the direction of the tangent line from ptAux. The foot
            // of the perpendicular from the center to that line is the tangency point, where the
            // arc ends.
            CPLine auxl1 = new CPLine(ptAux, new CPPoint3D(ptAux, auxAzi.Radian, 100));
            CPPoint3D pc2 = auxl1.PointProjection(pSide, false);
            this.Arc = new CPArc(pSide, pc, pc2, radius, (ArcSense)(sense == CurveHSense.Left ? 1 : 0), false);

        }

        /// <summary>
        /// Calculates the geometric definition of an arc.
        /// </summary>
        /// <param name="radius">Arc radius.</param>
        /// <param name="length">Arc length.</param>
        /// <param name="sense">Arc sense.</param>
        private void CalculateArc(double radius, double length, CurveHSense sense)
        {
            //If input parameters are not valid, return error.
            if (!this.IncomingAzimuth.IsValid() || sense == CurveHSense.Aligned
                      || StartPoint.GetGeomStatus() != GeometricObjectStatus.ObjectOk
                      || radius == Double.PositiveInfinity || length == Double.PositiveInfinity)
            {
                throw new Exception("Missing values.");
            }

            // A left curve turns the azimuth negatively and a right curve positively, consistent
            // with OutgoingAzimuth.
            double side = sense == CurveHSense.Left ? -1 : 1;

            //Center point.
            CPAzimuth aziFromStartToCenter = new CPAzimuth(IncomingAzimuth.Radian + side * (Math.PI / 2));
            CPPoint3D center = new CPPoint3D(StartPoint, aziFromStartToCenter.Radian, radius);

            //Central angle.
            double centralAngle = CPArc.GetCentralAngleRadians(radius, length);

            //Chord.
            double chord = CPArc.GetChord(radius, length);

            //End point.
            double aziFromStartToEnd = IncomingAzimuth.Radian + side * (centralAngle / 2);
            CPPoint3D endPoint = new CPPoint3D(StartPoint, aziFromStartToEnd, chord);

            this.Arc = new CPArc(center, StartPoint, endPoint, radius, (ArcSense)(sense == CurveHSense.Left ? 1 : 0), false);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Calculates X, Y coordinates and local azimuth for the given progressive.
        /// </summary>
        /// <param name="length">Section progressive.</param>
        /// <param name="x">X coordinate.</param>
        /// <param name="y">Y coordinate.</param>
        /// <param name="sectionAzi">Local azimuth.</param>
        /// <returns>Calculation status.</returns>
        public override CPStatus CalculateXY(double length, ref double x, ref double y, ref double sectionAzi)
        {
            if (Arc.GetGeomStatus() == GeometricObjectStatus.ObjectOk)
            {
                CPAzimuth tempAzi;
                //Tramo a izquierdas
                if (CurveSense == CurveHSense.Left)
                {
                    // The azimuth from the center to the point is the tangent turned 90 degrees
                    // toward the outside, then advanced by length/Radius radians. Here it uses
                    // Radius, but the point is placed with Arc.Radius, and both must agree.
                    tempAzi = new CPAzimuth(IncomingAzimuth - (length / this.Radius) + (Math.PI / 2));
                }
                //Tramo a derechas
                else
                {
                    tempAzi = new CPAzimuth(IncomingAzimuth + (length / this.Radius) - (Math.PI / 2));
                }

                CPPoint3D l = new CPPoint3D(Arc.Center, tempAzi, this.Arc.Radius);
                x = l.X;
                y = l.Y;

                if (CurveSense == CurveHSense.Left)
                {
                    // The result is turned by π for left curves so that sectionAzi is the same
                    // perpendicular direction for both senses.
                    tempAzi += Math.PI;
                }

                sectionAzi = tempAzi.Radian;

                return CPStatus.OK;
            }
            else
            {
                // Ko is returned when the arc was never built, for example when the two-point
                // constructor was given too short a radius. StakeAt turns this into an exception.
                return CPStatus.Generic;
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Overridden ToString method.
        /// </summary>
        /// <returns>Circular curve string representation.</returns>
        public override string ToString()
        {
            return base.ToString() + "Arc Radius: [" + Radius + "]" + Environment.NewLine +
                "Arc Sense: [" + CurveSense + "]" + Environment.NewLine +
                "Arc Center Point: [X=" + Arc.Center.X + " Y=" + Arc.Center.Y + " Z=" + Arc.Center.Z + "]" + Environment.NewLine +
                "Start Point: [X=" + StartPoint.X + " Y=" + StartPoint.Y + " Z=" + StartPoint.Z + "]" + Environment.NewLine +
                "End Point: [X=" + EndPoint.X + " Y=" + EndPoint.Y + " Z=" + EndPoint.Z + "]" + Environment.NewLine;
        }

        /// <summary>
        /// The arc follows the base fields and the radius comes last. This order must match
        /// SerializeOut.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            Arc.SerializeIn(binStream);
            this.radius = binStream.ReadDouble();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            Arc.SerializeOut(binStream);
            binStream.Write(this.radius);
        }

        #endregion

    }
}

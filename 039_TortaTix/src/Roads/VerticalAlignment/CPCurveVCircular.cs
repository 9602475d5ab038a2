namespace TortaTix.Roads.VerticalAlignment
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using SysaNix;
    using TortaTix.BasicObjects;
    using TortaTix.General;
    using TortaTix.Point;

    /// <summary>
    /// Represents a vertical arc (circular curve)
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "No need to split")]
    public class CPCurveVCircular : CPCurveV
    {
        public CPCurveVCircular(CPVAlignment alignment)
            : base(CurveVType.Circular, alignment)
        {
            // The StartPoint setter ignores its value, so the start always comes from Arc.
            // PcvPoint is the same object as Arc.StartPoint here, so moving one moves the other.
            Arc = new CPArc();
            StartPoint = Arc.StartPoint;
            PcvPoint = Arc.StartPoint;
        }
        public CPCurveVCircular(CPPoint3D pcv, double initialGradient, double endGradient, double radius, double centralAngle, CPVAlignment alignment)
            : base(CurveVType.Circular, alignment)
        {
            // A falling gradient (outgoing below incoming) gives a negative arc sense.
            ArcSense sense = (endGradient < initialGradient) ? ArcSense.Clockwise : ArcSense.CounterClockwise;
            CPAzimuth firstAzimuth = (CPAzimuth)CPGeomUtil.RampToAzimuth(initialGradient);
            // The azimuth is turned a quarter turn from the tangent toward the side of the center.
            if (sense == ArcSense.Clockwise)
            {
                firstAzimuth += Math.PI / 2.0;
            }
            else
            {
                firstAzimuth -= Math.PI / 2.0;
            }

            // The center lies one radius from the PCV along the normal.
            CPPoint3D center = pcv.Locate(firstAzimuth, radius);
            if (sense == ArcSense.Clockwise)
            {
                // Reversing the center-to-PCV direction (π) and then turning by the central angle
                // gives a net turn of π minus the central angle. This is the direction from the
                // center to the last point.
                firstAzimuth -= (Math.PI - centralAngle);
            }
            else
            {
                firstAzimuth += (Math.PI - centralAngle);
            }

            CPPoint3D last = center.Locate(firstAzimuth, radius);
            CPAngle angle = new CPAngle(center, pcv);
            CPAngle angle2 = new CPAngle(center, last);
            Arc = new CPArc(center, angle.Radian, angle2.Radian, radius, sense, false);
            StartPoint = new CPPoint3D(pcv);
            // PcvPoint gets its own copy here, so it is not shared with the arc's start.
            PcvPoint = new CPPoint3D(pcv);
            IncomingGradient = initialGradient;
        }
        public CPCurveVCircular(double startStation, double startElevation, double incomingGradient, double outgoingGradient, double radius, double length, double finalElevation, CPVAlignment alignment)
            : base(CurveVType.Circular, alignment)
        {
            ArcSense sense = (outgoingGradient < incomingGradient) ? ArcSense.Clockwise : ArcSense.CounterClockwise;
            double centralAngle = CPGeomUtil.GetRadianAngleFromRampInRampOut(incomingGradient, outgoingGradient);
            CPAzimuth azimuth1 = new CPAzimuth(CPGeomUtil.RampToAzimuth(incomingGradient));
            CPAzimuth azimuth2 = new CPAzimuth(CPGeomUtil.RampToAzimuth(outgoingGradient));

            double factor = (sense == ArcSense.Clockwise) ? 1 : -1;
            CPAzimuth normalAzimuth1 = new CPAzimuth(azimuth1 + factor * Math.PI / 2.0);
            CPAzimuth normalAzimuth2 = new CPAzimuth(azimuth2 + factor * Math.PI / 2.0);

            CPPoint3D pPoint = new CPPoint3D(startStation, startElevation);
            CPPoint3D pPoint2 = new CPPoint3D(startStation + length, finalElevation);
            double x = 0.0;
            double y = 0.0;
            // The center is where the normals at the two end points intersect.
            CPIntersections.LinexLineIntersection(pPoint.X, pPoint.Y, (double)normalAzimuth1, pPoint2.X, pPoint2.Y, (double)normalAzimuth2, ref x, ref y);
            CPPoint3D center = new CPPoint3D(x, y);
            // The two distances from the center to the end points can differ slightly, so their
            // mean is used as the radius.
            double realRadius = (center.GetDistance(pPoint) + center.GetDistance(pPoint2)) / 2.0;
            Arc = new CPArc(center, pPoint, pPoint2, realRadius, sense, false);
            IncomingGradient = incomingGradient;
        }
        public CPCurveVCircular(double startStation, double startElevation, double incomingGradient, double outgoingGradient, double radius, CPVAlignment alignment)
            : base(CurveVType.Circular, alignment)
        {
            ArcSense sense = (outgoingGradient < incomingGradient) ? ArcSense.Clockwise : ArcSense.CounterClockwise;
            double radianAngle;
            radianAngle = CPGeomUtil.GetRadianAngleFromRampInRampOut(incomingGradient, outgoingGradient);
            CPAzimuth azimuth1 = new CPAzimuth(CPGeomUtil.RampToAzimuth(incomingGradient));

            double factor = (sense == ArcSense.Clockwise) ? 1 : -1;
            CPAzimuth normalAzimuth1 = new CPAzimuth(azimuth1 + factor * Math.PI / 2.0);

            CPPoint3D pPoint = new CPPoint3D(startStation, startElevation);
            // Per the CPArc call below, pPoint2 is passed as the arc's center: it lies one radius
            // along the normal from the start point.
            CPPoint3D pPoint2 = new CPPoint3D(pPoint, (double)normalAzimuth1, radius);
            // The normal is turned by the central angle and reversed, which points from the center
            // to the arc's end point.
            CPAzimuth normalAzimuth2 = new CPAzimuth(normalAzimuth1 + factor * radianAngle + Math.PI);
            CPPoint3D center = new CPPoint3D(pPoint2, (double)normalAzimuth2, radius);
            Arc = new CPArc(pPoint2, pPoint, center, radius, sense, false);
            IncomingGradient = incomingGradient;
        }
        public CPCurveVCircular(CPCurveVCircular circular)
            : base(circular)
        {
            Arc = new CPArc(circular.Arc);
            StartPoint = Arc.StartPoint;
            PcvPoint = Arc.StartPoint;
        }

        /// <summary>
        /// Returns the arc object for the vertical arc being defined
        /// </summary>
        /// <value> CPArc arc object</value>
        public CPArc Arc { get; private set; }

        /// <summary>
        /// Returns the radius of the vertical arc
        /// </summary>
        /// <value> Double radius</value>
        public double Radius
        {
            get
            {
                return Arc.Radius;
            }

            set
            {
                Arc.Radius = value;
            }
        }
        /// <summary>
        /// Gets the central angle of the vertical arc
        /// </summary>
        /// <value> CPAngle central angle</value>
        public new CPAngle CentralAngle
        {
            get
            {
                return Arc.CentralAngle;
            }
        }

        /// <summary>
        /// Gets or sets the last point of the vertical arc, not needed in this method
        /// </summary>
        /// <value> CPPoint3D, does not get desired values</value>
        public override CPPoint3D EndPoint
        {
            get
            {
                return Arc.EndPoint;
            }

            set
            {
            }
        }

        /// <summary>
        /// Obtains the outgoing gradient of the vertical curve (it is not set directly for this type of vertical curves)
        /// </summary>
        /// <value> Outgoing going gradient</value>
        public override double OutgoingGradient
        {
            get
            {
                CPAngle centralAngle = Arc.CentralAngle;
                // The result is PositiveInfinity when the incoming gradient is unset or the arc
                // angle is invalid.
                if (IncomingGradient == double.PositiveInfinity || !centralAngle.IsValid())
                {
                    return double.PositiveInfinity;
                }

                double incomingAzimuth = CPGeomUtil.RampToAzimuth(IncomingGradient);
                // A point 200 units along the incoming tangent is used only to tell which side of
                // the tangent the center lies on.
                CPPoint3D inPoint = new CPPoint3D(StartPoint, incomingAzimuth, 200);
                CPPoint3D center = new CPPoint3D(Arc.Center);
                PointPosition position = CPMath.Side(StartPoint.X, StartPoint.Y, inPoint.X, inPoint.Y, center.X, center.Y);
                // If the center is on the right, the outgoing azimuth is the incoming one plus the
                // central angle; otherwise the angle is subtracted.
                double outAzimuth = position == PointPosition.Right ? incomingAzimuth + centralAngle.Radian : incomingAzimuth
                    - centralAngle.Radian;
                return CPGeomUtil.AzimuthToRamp(outAzimuth);
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the length of the vertical arc
        /// </summary>
        /// <value> Double length</value>
        public override double Length
        {
            get
            {
                return Arc.Length;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the start point of the vertical arc, not needed in this method
        /// </summary>
        /// <value> CPPoint3D, does not get desired values</value>
        public override CPPoint3D StartPoint
        {
            get
            {
                return Arc.StartPoint;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the incoming gradient of the vertical curve
        /// </summary>
        /// <value> double of slope</value>
        public override double IncomingGradient { get; set; }

        /// <summary>
        /// Obtains the elevation at a specific station of the vertical arc
        /// </summary>
        /// <param name="station"> Station for the elevation</param>
        /// <returns> Double with the elevation obtained</returns>
        public override double GetElevationAt(double station)
        {
            // Stations that are negative or outside the curve give PositiveInfinity.
            if (station < 0 || station < StartStation || station > EndStation)
            {
                return double.PositiveInfinity;
            }

            double dx = Math.Abs(Arc.Center.X - station);
            double dy = (Arc.Center.Y - StartElevation);
            // This is the vertical offset from the circle equation. Example: radius 1000 and dx 60
            // give sqrt(1000000 - 3600) ≈ 998.2, minus dy.
            double delta = Math.Sqrt(Arc.Radius * Arc.Radius - dx * dx) - dy;
            if (Arc.Sense == ArcSense.Clockwise)
            {
                // With negative sense (crest), the elevation is measured above the center.
                return Arc.Center.Y + dy + delta;
            }
            else
            {
                return Arc.Center.Y - dy - delta;
            }
        }

        /// <summary>
        /// Divides the vertical arc in two at a certain station
        /// </summary>
        /// <param name="station"> Station at which to divide the vertical arc</param>
        /// <returns> The part of the arc after the station, or null if the station is not inside the arc</returns>
        public override CPCurveV DivideCurveAt(double station)
        {
            // The end stations themselves are excluded; null tells the caller the curve stays
            // whole.
            if (station <= StartStation || station >= EndStation)
            {
                return null;
            }

            // The copy is taken first so that both halves can be built from the unchanged arc.
            // This curve keeps the part before the station, and the returned curve takes the rest.
            // Both halves share the center, radius and sense.
            CPCurveVCircular newCurve = new CPCurveVCircular(this);
            CPArc arc = newCurve.Arc;
            double elevation = GetElevationAt(station);
            CPPoint3D p3 = new CPPoint3D(station, elevation);
            CPAngle angle = new CPAngle(arc.Center, p3);
            Arc = new CPArc(arc.Center, arc.StartPoint, p3, arc.Radius, arc.Sense, false);
            newCurve.Arc = new CPArc(arc.Center, p3, arc.EndPoint, arc.Radius, arc.Sense, false);
            newCurve.PcvPoint = newCurve.Arc.StartPoint;
            newCurve.IncomingGradient = OutgoingGradient;
            return newCurve;
        }

        /// <summary>
        /// Displaces a whole curve, points and properties, in the horizontal and vertical direction
        /// </summary>
        /// <param name="hDist"> Horizontal distance to displace</param>
        /// <param name="vDist"> Vertical distance to displace</param>
        public override void DisplaceCurve(double hDist, double vDist)
        {
            // A zero shift returns early and leaves every point untouched.
            if (hDist == 0.0 && vDist == 0.0)
            {
                return;
            }

            StartPoint.X += hDist;
            StartPoint.Y += vDist;
            EndPoint.X += hDist;
            EndPoint.Y += vDist;
            PcvPoint.X += hDist;
            PcvPoint.Y += vDist;
            Arc.Center.X += hDist;
            Arc.Center.Y += vDist;
            Arc.StartPoint.X += hDist;
            Arc.StartPoint.Y += vDist;
            Arc.EndPoint.X += hDist;
            Arc.EndPoint.Y += vDist;
        }

        #region Serialization

        public override string ToString()
        {
            return base.ToString() + "\n" + Arc.ToString();
        }

        public override void SerializeIn(BinaryReader binStream, CPPivCollection pivs)
        {
            // The base fields, including the PIV, are read before the arc, matching the order in
            // SerializeOut.
            base.SerializeIn(binStream, pivs);
            Arc = new CPArc();
            Arc.SerializeIn(binStream);
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            Arc.SerializeOut(binStream);
        }

        #endregion
    }
}

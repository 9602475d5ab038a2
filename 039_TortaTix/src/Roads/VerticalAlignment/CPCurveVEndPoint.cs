/*
 * A zero-length curve that marks a single profile point, such as the last point of a profile. Its
 * end equals its start, its outgoing gradient equals its incoming one, and setters for EndPoint,
 * OutgoingGradient and Length ignore their value, so only the start point and incoming gradient
 * carry state.
 */
using TortaTix.BasicObjects;
using TortaTix.Point;
using System.IO;

namespace TortaTix.Roads.VerticalAlignment
{
    public class CPCurveVEndPoint : CPCurveV
    {
        private double incomingGradient;
        private CPPoint3D startPoint;

        public override CPPoint3D StartPoint
        {
            get
            {
                return startPoint;
            }
            set
            {
                startPoint = value;
            }
        }

        public override double IncomingGradient
        {
            get
            {
                return incomingGradient;
            }
            set
            {
                incomingGradient = value;
            }
        }

        public override CPPoint3D EndPoint
        {
            get
            {
                return this.StartPoint;
            }
            set
            {
                return;
            }
        }

        public override double OutgoingGradient
        {
            get
            {
                return this.IncomingGradient;
            }
            set
            {
                return;
            }
        }

        public override double Length
        {
            get
            {
                return 0;
            }
            set
            {
                return;
            }
        }

        public CPCurveVEndPoint(CPVAlignment alignment)
            : base(CurveVType.EndPoint, alignment)
        {
            // PositiveInfinity marks the incoming gradient as not yet known, the same convention
            // the parabola class and CPPiv test against.
            incomingGradient = double.PositiveInfinity;
            startPoint = new CPPoint3D();
        }

        public CPCurveVEndPoint(double station, double elevation, double incomingGradient,
            CPVAlignment vAlignment)
            : base(CurveVType.EndPoint, vAlignment)
        {
            startPoint = new CPPoint3D(station, elevation);
            // The incoming ramp is stored as passed in.
            this.IncomingGradient = incomingGradient;
        }

        /// <summary>
        /// Takes the same start point reference as the source rather than building a new CPPoint3D.
        /// </summary>
        public CPCurveVEndPoint(CPCurveVEndPoint endPoint)
            : base(endPoint)
        {
            this.startPoint = endPoint.startPoint;
            this.incomingGradient = endPoint.incomingGradient;
        }

        /// <summary>
        /// Defined only at its own station; any other station, even a close one, gives
        /// PositiveInfinity.
        /// </summary>
        public override double GetElevationAt(double station)
        {
            if (station != StartStation) return double.PositiveInfinity;
            return this.StartElevation;
        }

        /// <summary>
        /// A single point cannot be split, so there is never a second part to return.
        /// </summary>
        public override CPCurveV DivideCurveAt(double station)
        {
            return null;
        }

        public override void DisplaceCurve(double hDist, double vDist)
        {
        }

        /// <summary>
        /// Order must match SerializeOut: base data, incoming gradient, then the start point.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream, CPPivCollection pivs)
        {
            base.SerializeIn(binStream, pivs);
            this.IncomingGradient = binStream.ReadDouble();
            this.startPoint = new CPPoint3D();
            this.StartPoint.SerializeIn(binStream);
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(IncomingGradient);
            StartPoint.SerializeOut(binStream);
        }
    }
}

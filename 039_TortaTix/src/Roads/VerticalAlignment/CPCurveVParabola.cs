/*
 * A parabolic vertical curve that delegates its geometry to a CPParabola: start is the PCV, end is
 * the PTV, and gradients and horizontal length come from the parabola. It also derives external
 * distance and K from those values, and can report elevations, split at an interior station, shift
 * and serialize. Most overridden setters ignore their value, so changes go through the Parabola
 * object.
 */
using TortaTix.BasicObjects;
using TortaTix.Point;
using System.IO;

namespace TortaTix.Roads.VerticalAlignment
{
    public class CPCurveVParabola : CPCurveV
    {
        public CPParabola Parabola { get; set; }

        public double Radius
        {
            get
            {
                return this.Parabola.Radius;
            }
            set
            {
                this.Parabola.Radius = value;
            }
        }

        /// <summary>
        /// Gradient change times length over eight. For example gradients 0.03 and -0.01 over
        /// length 200 give 0.04 × 200 / 8 = 1.0. PositiveInfinity in any input means it is unknown.
        /// </summary>
        public double ExternalDistance
        {
            get
            {
                if (this.IncomingGradient == double.PositiveInfinity || this.OutgoingGradient == double.PositiveInfinity
                    || this.HorizontalLength == double.PositiveInfinity)
                    return double.PositiveInfinity;
                return (this.IncomingGradient - this.OutgoingGradient) * this.HorizontalLength / 8.0;
            }
        }

        /// <summary>
        /// Gradient change over twice the length, divided by 100. With the same figures, 0.04 / 400
        /// / 100 = 0.000001. An unknown input gives PositiveInfinity.
        /// </summary>
        public double K
        {
            get
            {
                if (this.IncomingGradient == double.PositiveInfinity || this.OutgoingGradient == double.PositiveInfinity
                    || this.HorizontalLength == double.PositiveInfinity)
                    return double.PositiveInfinity;
                return (this.IncomingGradient - this.OutgoingGradient) / (2.0 * this.HorizontalLength) / 100;
            }
        }

        public override CPPoint3D EndPoint
        {
            get { return Parabola.PTV; }
            set { return; }
        }

        public override double OutgoingGradient
        {
            get { return Parabola.OutgoingGradient; }
            set { return; }
        }

        public override double Length
        {
            get { return Parabola.HorizontalLength; }
            set { return; }
        }

        public override CPPoint3D StartPoint
        {
            get { return this.Parabola.PCV; }
            set { return; }
        }

        public override double IncomingGradient
        {
            get { return Parabola.IncomingGradient; }
            set { return; }
        }

        public CPCurveVParabola(CPVAlignment alignment)
            : base(CurveVType.Parabola, alignment)
        {
            this.Parabola = new CPParabola();
        }

        /// <summary>
        /// Starts from a duplicate of the given parabola and moves its PCV to the given point.
        /// </summary>
        public CPCurveVParabola(CPPoint3D pcv, CPParabola parabola, CPVAlignment alignment)
            : base(CurveVType.Parabola, alignment)
        {
            Parabola = new CPParabola(parabola);
            Parabola.PCV.X = pcv.X;
            Parabola.PCV.Y = pcv.Y;
            this.IncomingGradient = this.Parabola.IncomingGradient;
        }

        public CPCurveVParabola(double startStation, double startElevation, double incomingGradient,
            double outgoingGradient, CPParabolaParam parabolaParam, CPVAlignment alignment)
            : base(CurveVType.Parabola, alignment)
        {
            CPPoint3D pcv = new CPPoint3D(startStation, startElevation);
            Parabola = new CPParabola(pcv, incomingGradient, outgoingGradient, parabolaParam.ParamType, parabolaParam.Value);
            this.IncomingGradient = incomingGradient;
        }

        public CPCurveVParabola(CPCurveVParabola parabola)
            : base(parabola)
        {
            this.Parabola = new CPParabola(parabola.Parabola);
        }

        /// <summary>
        /// Elevation is start elevation plus the parabola's offset from the PCV. Negative stations
        /// and stations outside start to end return PositiveInfinity.
        /// </summary>
        public override double GetElevationAt(double station)
        {
            if (station < 0 || (station < StartStation || station > EndStation))
                return double.PositiveInfinity;
            else
                return StartElevation + this.Parabola.GetY(station - StartStation);
        }

        /// <summary>
        /// Only an interior station splits. This curve becomes the part from the original start to
        /// the station and the returned curve runs from the station to the original end. The
        /// gradient at the split is the parabola's slope there, 2·A·dx + B with dx measured from
        /// the PCV; for example A = -0.0001, B = 0.02 and dx = 50 give 0.01. Both parts meet at the
        /// original elevation at the station.
        /// </summary>
        public override CPCurveV DivideCurveAt(double station)
        {
            if (station <= StartStation || station >= EndStation) return null;
            CPCurveVParabola newCurve = new CPCurveVParabola(this);
            CPParabola newParabolaIncoming = newCurve.Parabola;
            // A second untouched copy keeps the original start, gradients and length while this
            // curve's parabola is replaced.
            CPCurveVParabola toReturn = new CPCurveVParabola(this);
            double elevationAtStation = GetElevationAt(station);
            CPPoint3D middlePoint = new CPPoint3D(station, elevationAtStation);
            double incrementalHorizontalLength = station - toReturn.StartStation;
            double middleGradient = 2.0 * newParabolaIncoming.A *
                incrementalHorizontalLength + newParabolaIncoming.B;
            double incrementalHorizontalLength2 = toReturn.HorizontalLength - incrementalHorizontalLength;
            this.Parabola = new CPParabola(toReturn.PcvPoint, toReturn.IncomingGradient, middleGradient,
                ParabolaParamType.HorizontalLength, incrementalHorizontalLength);
            this.StartPoint.X = toReturn.StartPoint.X;
            this.StartPoint.Y = toReturn.StartPoint.Y;
            this.EndPoint.X = middlePoint.X;
            this.EndPoint.Y = middlePoint.Y;
            CPPoint3D middlePoint2 = new CPPoint3D(station, elevationAtStation);
            newCurve.Parabola = new CPParabola(middlePoint2, middleGradient, toReturn.OutgoingGradient,
                ParabolaParamType.HorizontalLength, incrementalHorizontalLength2);
            newCurve.StartPoint.X = middlePoint.X;
            newCurve.StartPoint.Y = middlePoint.Y;
            newCurve.EndPoint.X = toReturn.EndPoint.X;
            newCurve.EndPoint.Y = toReturn.EndPoint.Y;
            return newCurve;
        }

        /// <summary>
        /// Moves only the PCV; the rest of the shape is whatever CPParabola derives from it.
        /// </summary>
        public override void DisplaceCurve(double hDist, double vDist)
        {
            if (hDist == 0 && vDist == 0) return;
            StartPoint.X = StartPoint.X + hDist;
            StartPoint.Y = StartPoint.Y + vDist;
        }

        /// <summary>
        /// Order must match SerializeOut: base data, then the parabola.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream, CPPivCollection pivs)
        {
            base.SerializeIn(binStream, pivs);
            Parabola.SerializeIn(binStream);
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            Parabola.SerializeOut(binStream);
        }
    }
}

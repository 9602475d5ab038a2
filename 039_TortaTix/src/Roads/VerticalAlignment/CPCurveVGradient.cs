/*
 * A straight grade segment of the profile, stored as a line from start to end with one slope used
 * as both incoming and outgoing gradient. Stations are X and elevations Y of the line points. It
 * can report elevations, split in two at an interior station, shift by a fixed offset and
 * serialize itself; setters for the start, end, length and outgoing gradient ignore their value.
 */
using TortaTix.BasicObjects;
using TortaTix.Point;
using System.IO;

namespace TortaTix.Roads.VerticalAlignment
{
    public class CPCurveVGradient : CPCurveV
    {
        public CPLine Line { get; private set; }
        double incomingGradient;

        public override CPPoint3D EndPoint
        {
            get { return Line.EndPoint; }
            set { return; }
        }

        public override CPPoint3D StartPoint
        {
            get { return Line.StartPoint; }
            set { return; }
        }

        public override double Length
        {
            get { return Line.Length2D; }
            set { return; }
        }

        public override double IncomingGradient
        {
            get { return incomingGradient; }
            set { incomingGradient = value; }
        }

        public override double OutgoingGradient
        {
            get { return incomingGradient; }
            set { return; }
        }

        public CPCurveVGradient(CPVAlignment alignment)
            : base(CurveVType.Gradient, alignment)
        {
            Line = new CPLine();
            // PositiveInfinity marks the slope as unset until SerializeIn or a caller sets it.
            incomingGradient = double.PositiveInfinity;
        }

        public CPCurveVGradient(double initialStation, double initialElevation,
            double endStation, double endElevation, CPVAlignment alignment)
            : base(CurveVType.Gradient, alignment)
        {
            Line = new CPLine();
            Line.StartPoint.X = initialStation;
            Line.StartPoint.Y = initialElevation;
            Line.EndPoint.X = endStation;
            Line.EndPoint.Y = endElevation;
            // Slope as rise over run. For example stations 100 to 200 with elevations 50 to 52
            // give 2 / 100 = 0.02.
            this.incomingGradient = (endElevation - initialElevation) / (endStation - initialStation);
        }

        public CPCurveVGradient(CPCurveVGradient gradient)
            : base(gradient)
        {
            Line = new CPLine(gradient.Line);
            this.incomingGradient = gradient.IncomingGradient;
        }

        /// <summary>
        /// Exact end stations return the stored elevations. Interior stations use start elevation
        /// plus offset times slope, so with the example above station 150 gives 50 + 50 × 0.02 =
        /// 51. Stations outside the segment return PositiveInfinity.
        /// </summary>
        public override double GetElevationAt(double station)
        {
            if (station == Line.StartPoint.X) return Line.StartPoint.Y;
            else if (station == Line.EndPoint.X) return Line.EndPoint.Y;
            else if (station > Line.StartPoint.X && station < Line.EndPoint.X)
                return this.StartPoint.Y + (station - Line.StartPoint.X) * this.IncomingGradient;
            else return double.PositiveInfinity;
        }

        /// <summary>
        /// Only an interior station splits. This curve is cut back to end at the station and the
        /// returned copy starts there, ending at the original end. The split elevation is
        /// interpolated from the end points, and both parts keep the stored slope.
        /// </summary>
        public override CPCurveV DivideCurveAt(double station)
        {
            if (station <= StartStation || station >= EndStation) return null;
            CPCurveVGradient toReturn = new CPCurveVGradient(this);
            double y = ((EndElevation - StartElevation) / (EndStation - StartStation)
                * (station - StartStation)) + StartElevation;
            Line.EndPoint.X = station;
            Line.EndPoint.Y = y;
            toReturn.Line.StartPoint.X = station;
            toReturn.Line.StartPoint.Y = y;
            return toReturn;
        }

        /// <summary>
        /// Moves both ends by the same offsets, so length and slope stay as they were.
        /// </summary>
        public override void DisplaceCurve(double hDist, double vDist)
        {
            if (hDist == 0 && vDist == 0) return;
            Line.StartPoint.X = Line.StartPoint.X + hDist;
            Line.StartPoint.Y = Line.StartPoint.Y + vDist;
            Line.EndPoint.X = Line.EndPoint.X + hDist;
            Line.EndPoint.Y = Line.EndPoint.Y + vDist;
        }

        /// <summary>
        /// Order must match SerializeOut: base data, line, then slope.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream, CPPivCollection pivs)
        {
            base.SerializeIn(binStream, pivs);
            Line.SerializeIn(binStream);
            this.incomingGradient = binStream.ReadDouble();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            Line.SerializeOut(binStream);
            binStream.Write(incomingGradient);
        }
    }
}

/*
 * Models a PIV joined by a single parabola centred on its station. The parabola is either sized
 * directly by a parameter type and value or, for ParabolaOverPoint, made to pass through a
 * required point. Calculate derives both gradients from the neighbouring PIVs, builds the parabola
 * and returns it as a one-curve collection that starts half its horizontal length before the PIV.
 * Unset values are PositiveInfinity, which CPPivCollection.IsValid rejects. A further constructor
 * rebuilds the PIV from an existing parabolic curve, using its radius.
 */
using System;
using System.IO;
using TortaTix.Point;
using SysaNix;
using TortaTix.General;
using TortaTix.BasicObjects;


namespace TortaTix.Roads.VerticalAlignment
{
    public class CPPivParabola : CPPiv
    {
        #region Properties
        public ParabolaParamType ParameterType { get; set; }
        public double Value { get; set; }
        public double MandatoryElevation { get; set; }

        #endregion
        #region Constructors

        public CPPivParabola(PivType type, CPVAlignment alignment)
            : base(type, alignment)
        {
            // Only the two parabola kinds are accepted; any other type throws.
            if (type != PivType.Parabola && (type != PivType.ParabolaOverPoint))
            {
                throw new Exception("Invalid type");
            }
            ParameterType = ParabolaParamType.HorizontalLength;
            Value = double.PositiveInfinity;
            MandatoryElevation = double.PositiveInfinity;
        }
        public CPPivParabola(CPPivParabola piv) : base(piv)
        {
            this.ParameterType = piv.ParameterType;
            this.Value = piv.Value;
            this.MandatoryElevation = piv.MandatoryElevation;
        }
        public CPPivParabola(PivType type, double station, double elevation, CPVAlignment alignment)
            : base(type, station, elevation,alignment)
        {
            if (type != PivType.Parabola && (type != PivType.ParabolaOverPoint))
            {
                throw new Exception("Invalid type");
            }
            ParameterType = ParabolaParamType.HorizontalLength;
            Value = double.PositiveInfinity;
            MandatoryElevation = double.PositiveInfinity;
        }
        /// <summary>
        /// Locates the PIV where the curve's incoming tangent through its start meets its outgoing
        /// tangent through its end, and stores the curve's radius as the parameter; the PIV is
        /// always a plain Parabola. With an unset gradient, the position falls back to the start or
        /// to (0,0), and the parameters stay unassigned.
        /// </summary>
        public CPPivParabola(CPCurveVParabola parabola, CPVAlignment alignment)
            : base(PivType.Parabola,alignment)
        {
            IncomingGradient = parabola.IncomingGradient;
            OutgoingGradient = parabola.OutgoingGradient;
            double station = 0;
            double elevation = 0;
            if (IncomingGradient == double.PositiveInfinity || OutgoingGradient == double.PositiveInfinity)
            {
                if (parabola.StartStation != double.PositiveInfinity && parabola.StartElevation != double.PositiveInfinity)
                {
                    station = parabola.StartStation;
                    elevation = parabola.StartElevation;
                }
                this.position = new CPPoint3D(station, elevation);
                return;
            }
            double initialCAngle = CPGeomUtil.RampToAzimuth(IncomingGradient);
            double endCAngle = CPGeomUtil.RampToAzimuth(OutgoingGradient);

            CPIntersections.LinexLineIntersection(parabola.StartStation, parabola.StartElevation
                , initialCAngle, parabola.EndStation, parabola.EndElevation, endCAngle, ref station, ref elevation);
            position = new CPPoint3D(station, elevation);
            ParameterType = ParabolaParamType.Radius;
            Value = parabola.Radius;
            MandatoryElevation = double.PositiveInfinity;
        }
        #endregion
        #region Methods


        public override CPCurveVCollection Calculate(CPPiv previousPiv, CPPiv nextPiv, ref string errorMsg)
        {
            CPCurveVCollection result = null;
            IncomingGradient = (this.Elevation - previousPiv.Elevation) / (this.Station - previousPiv.Station);
            OutgoingGradient = (nextPiv.Elevation - this.Elevation) / (nextPiv.Station - this.Station);
            CPParabola tempParabola=null;
            if (this.PivType == PivType.Parabola)
            {
                CPParabolaParam parabParam = new CPParabolaParam(ParameterType, Value);
                try
                {
                    // A failure while building the parabola becomes errorMsg and a null return,
                    // which CPPivCollection.Calculate prefixes with the PIV name.
                    tempParabola = new CPParabola(null, IncomingGradient, OutgoingGradient, ParameterType, Value,position);
                }
                catch (Exception e)
                {
                    errorMsg = e.Message;
                    return null;
                }
            }
            else
            {
                // Here Value is the station of the required point and MandatoryElevation is its
                // elevation.
                tempParabola = CalculateFromRequiredPoint(IncomingGradient, OutgoingGradient, 
                    new CPPoint3D(Value, MandatoryElevation));
                if (tempParabola == null)
                {
                    errorMsg = TortaTixStringTable.ParabolaCannotBeCalculated;
                    return null;
                }
            }
            // The curve starts half its horizontal length before the PIV on the incoming tangent:
            // a length of 100, a gradient of 0.02 and a PIV at (500, 30) give a start at (450,
            // 29).
            double com = tempParabola.HorizontalLength / 2;
            CPPoint3D paStart = new CPPoint3D(this.position.X - com, this.position.Y - (com * tempParabola.IncomingGradient));
            CPCurveVParabola paCurve = new CPCurveVParabola(
                    paStart, tempParabola,VAlignment);
            result = new CPCurveVCollection(VAlignment);
            paCurve.Piv = this;
            result.Add(paCurve);
            return result;

        }
        
        /// <summary>
        /// Finds the horizontal length of a parabola that passes through requiredPoint; returns
        /// null when the point is invalid or the quadratic has no real root.
        /// </summary>
        protected CPParabola CalculateFromRequiredPoint(double initialGradient, double endGradient, CPPoint3D requiredPoint)
        {
            if (!requiredPoint.IsValid())
            {
                return null;
            }
            // hLength is the required point's offset from the PIV station and g is half the change
            // in gradient; together with b they form a quadratic whose discriminant, b² −
            // hLength², must not be negative.
            double hLength = requiredPoint.X - this.position.X;
            double g = (endGradient - initialGradient) / 2;
            double y1 = (initialGradient * hLength) - requiredPoint.Y + this.position.Y;
            double b = hLength + (y1 / g);
            double sqrt = (b * b) - (hLength * hLength);
            if (sqrt < 0)
            {
                return null;
            }
            sqrt = Math.Sqrt(sqrt);
            // Of the two roots, the larger one is used as the horizontal length.
            double x1 = (-b + (sqrt)) / 0.5;
            double x2 = (-b - (sqrt)) / 0.5;
            CPParabolaParam prmTemp = new CPParabolaParam(ParabolaParamType.HorizontalLength, (x1 > x2) ? x1 : x2);            
            CPParabola result = new CPParabola(null, initialGradient, endGradient, ParabolaParamType.HorizontalLength
                , (x1 > x2) ? x1 : x2,null);
            return result;
        }

        /// <summary>
        /// Lists the parameter type name and value; MandatoryElevation is not shown.
        /// </summary>
        public override string ToString()
        {
            return base.ToString()
                + string.Format("\n\tParameter Type = {0}"
                + "\n\tParameter Value = {1}", Enum.GetName(this.ParameterType.GetType(), this.ParameterType), Value.ToString());
        }
        #endregion

        #region Serialization

        /// <summary>
        /// Base fields first, then the type as Int32, and Value and MandatoryElevation as doubles,
        /// the order SerializeOut writes them.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            ParameterType = (ParabolaParamType)binStream.ReadInt32();
            Value = binStream.ReadDouble();
            MandatoryElevation = binStream.ReadDouble();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write((int)ParameterType);
            binStream.Write(Value);
            binStream.Write(MandatoryElevation);
        }
        #endregion
    }
}

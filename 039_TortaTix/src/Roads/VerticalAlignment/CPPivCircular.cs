/*
 * Models a vertical intersection point whose two gradients are joined by a circular arc, sized by
 * a ParameterType and Value pair in which PositiveInfinity means not yet given. Calculate is
 * called by CPPivCollection.Calculate with the neighbouring PIVs. It derives both gradients, turns
 * Value into a radius, and returns a one-curve collection that starts a tangent length before the
 * PIV. A further constructor rebuilds the PIV from an existing circular curve, and serialization
 * stores the pair after the base fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SysaNix;
using TortaTix.General;
using TortaTix.BasicObjects;
using TortaTix.Point;


namespace TortaTix.Roads.VerticalAlignment
{
    public class CPPivCircular:CPPiv
    {
        #region Properties
      public CircularPivParameterType ParameterType { get; set; }
      public double Value { get; set; }
       
        #endregion

        #region Constructors

      public CPPivCircular(CPVAlignment alignment)
           : base(PivType.Circular, alignment)
        {
            ParameterType = CircularPivParameterType.Radius;
            // PositiveInfinity marks the size as unset; CPPivCollection.IsValid rejects a circular
            // PIV whose Value is still PositiveInfinity.
            Value = double.PositiveInfinity;
        }

      public CPPivCircular(CPPivCircular piv)
          : base(piv)
      {
          ParameterType = piv.ParameterType;
          Value = piv.Value;
      }
        public CPPivCircular(double station, double elevation, CPVAlignment alignment)
            : base(PivType.Circular,station,elevation,alignment)
        {
            ParameterType = CircularPivParameterType.Radius;
            Value = double.PositiveInfinity;
        }

      /// <summary>
      /// Locates the PIV where the curve's incoming tangent through its start meets its outgoing
      /// tangent through its end, and takes the curve's arc radius as Value.
      /// </summary>
      public CPPivCircular(CPCurveVCircular circular, CPVAlignment alignment)
          : base(PivType.Circular, alignment)
      {
          IncomingGradient = circular.IncomingGradient;
          OutgoingGradient = circular.OutgoingGradient;
          double station = 0;
          double elevation = 0;
          // An unset gradient makes the intersection impossible, so the position falls back to the
          // curve start, or to (0,0) if that is unset too; ParameterType and Value are not
          // assigned on this path.
          if (IncomingGradient == double.PositiveInfinity || OutgoingGradient == double.PositiveInfinity)
          {
              if (circular.StartStation != double.PositiveInfinity && circular.StartElevation != double.PositiveInfinity)
              {
                  station = circular.StartStation;
                  elevation = circular.StartElevation;
              }
              this.position =new CPPoint3D(station,elevation);
              return;
          }
          double initialCAngle = CPGeomUtil.RampToAzimuth(IncomingGradient);
          double endCAngle = CPGeomUtil.RampToAzimuth(OutgoingGradient);

          CPIntersections.LinexLineIntersection(circular.StartStation, circular.StartElevation
              , initialCAngle, circular.EndStation, circular.EndElevation, endCAngle, ref station, ref elevation);
          position = new CPPoint3D(station, elevation);
          ParameterType = CircularPivParameterType.Radius;
          Value = circular.Arc.Radius;
      }
        #endregion

        #region Methods
        public override CPCurveVCollection Calculate(CPPiv previousPiv, CPPiv nextPiv, ref string errorMsg)
        {
            CPCurveVCollection result = new CPCurveVCollection(VAlignment);
            // Gradients are rise over run to each neighbour, e.g. previous (100, 10), this (200,
            // 12) and next (300, 11) give 0.02 in and -0.01 out; CPPivCollection.IsValid requires
            // strictly rising stations, so neither denominator is zero there.
            IncomingGradient = (this.Elevation - previousPiv.Elevation) / (this.Station - previousPiv.Station);
            OutgoingGradient = (nextPiv.Elevation - this.Elevation) / (nextPiv.Station - this.Station);
            double deltaAngle = CPGeomUtil.GetRadianAngleFromRampInRampOut(IncomingGradient, OutgoingGradient);
            double arcLength = double.PositiveInfinity;

            // Every branch leaves a radius in arcLength: Radius takes Value as is; Length divides
            // an arc length by the deflection (s = R·Δ, so 80 over 0.04 rad gives 2000);
            // HorizontalLength divides by tan(Δ/2) times the summed cosines of both gradient
            // angles, the horizontal reach of the two tangent legs per unit of radius.
            switch (ParameterType)
            {
                case CircularPivParameterType.Radius:
                    arcLength = Value;
                    break;
                case CircularPivParameterType.Length:
                    arcLength = Value/deltaAngle;
                    break;
                case CircularPivParameterType.HorizontalLength:
                    double cosa1 = Math.Cos(Math.Atan(Math.Abs(IncomingGradient)));
                    double cosa2 = Math.Cos(Math.Atan(Math.Abs(OutgoingGradient)));
                    double df15 = cosa1 + cosa2;
                    arcLength = Value / (Math.Tan(deltaAngle / 2) * df15);
                    break;
                default:
                    throw new ArgumentOutOfRangeException("type", "Curcular type not defined");

            }
            // Stepping a negative tangent distance from the PIV along the incoming gradient
            // direction gives the point where the arc starts.
            CPAzimuth toTangenCenter = (CPAzimuth)CPGeomUtil.RampToAzimuth(IncomingGradient);
            double tangent = CPArc.GetTangent(deltaAngle, arcLength);
            CPPoint3D initialTangent = this.position.Locate(toTangenCenter, -tangent);
            CPCurveVCircular circularSection = new CPCurveVCircular(initialTangent
                , IncomingGradient, OutgoingGradient, arcLength, deltaAngle, VAlignment);
            circularSection.Piv = this;
            result.Add(circularSection);
            return result;
        }

        /// <summary>
        /// Appends the parameter type, then its value to four decimals under a label for that type;
        /// an unlisted type adds only the type line.
        /// </summary>
        public override string ToString()
        {
            string st =  base.ToString()+string.Format("\nCircularType={0};", ParameterType);
            switch (ParameterType)
            {
                case CircularPivParameterType.Radius:
                    st += string.Format("\nRadius={0:F4}", this.Value);
                    break;
                case CircularPivParameterType.Length:
                    st += string.Format("\nLength={0:F4}", this.Value);
                    break;
                case CircularPivParameterType.HorizontalLength:
                    st += string.Format("\nHorizontalLegth={0:F4}", this.Value);
                    break;
                default:
                    break;
            }
            return st;
        }
        /// <summary>
        /// Builds a new map from each of the three parameter types to its display text on every
        /// call.
        /// </summary>
        public static Dictionary<CircularPivParameterType, string> GetParameterNames()
        {
            Dictionary<CircularPivParameterType, string> result = new Dictionary<CircularPivParameterType,string>();
            result.Add(CircularPivParameterType.Radius, TortaTixStringTable.Radius);
            result.Add(CircularPivParameterType.HorizontalLength, TortaTixStringTable.HorizontalLength);
            result.Add(CircularPivParameterType.Length, TortaTixStringTable.Length);
            return result;
        }

        /// <summary>
        /// Reads the base fields first, then the type as Int32 and the value as Double, the same
        /// order SerializeOut writes them.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            ParameterType = (CircularPivParameterType)binStream.ReadInt32();
            Value = binStream.ReadDouble();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write((int)ParameterType);
            binStream.Write(Value);
        }
        #endregion
    }
}

/*
 * Vertex with a single circular arc between its incoming and outgoing tangents, defined by one
 * parameter held in Value: radius, tangent length, arc length, external distance or chord.
 * Calculate turns that parameter into a radius using the deflection angle from the neighbouring
 * vertices. CalculateByRadius then builds the arc and stores the sense, the deflection and the
 * equal tangent lengths on this object. A further constructor rebuilds a vertex from an existing
 * circular curve by intersecting its end tangents. The parameter type and value are serialized
 * after the base fields.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SysaNix;
using TortaTix.Point;
using TortaTix.BasicObjects;
using TortaTix.General;

namespace TortaTix.Roads.HorizontalAlignment
{
    public class CPPhiCircular : CPPhi
    {
        #region Properties
        public CircularPhiParameterType ParameterType { get; set; }
        public double Value { get; set; }
        #endregion

        #region Methods
        #region Constructors & Destructor
        /// <summary>
        /// Value starts at positive infinity, so IsValid returns false until a value is set.
        /// </summary>
        public CPPhiCircular(CPHAlignment alignment) : base(PihType.Circular, alignment)
        {
            ParameterType = CircularPhiParameterType.Radius;
            Value = double.PositiveInfinity;
        }
        public CPPhiCircular(CircularPhiParameterType type, double value, CPPoint3D position, CPHAlignment alignment, string name = "")
            : base(PihType.Circular, position, alignment, name)
        {
            ParameterType = type;
            Value = value;
        }
        public CPPhiCircular(CPPhiCircular phi) : base(phi)
        {
            ParameterType = phi.ParameterType;
            Value = phi.Value;
        }
        /// <summary>
        /// Recovers the vertex from a finished curve. Without a finite radius or valid end
        /// azimuths, it only places the vertex at the curve's start point, or at (0,0) if that
        /// point is invalid, and leaves the other computed fields at their defaults. Otherwise the
        /// vertex goes where the line from the start point along the incoming azimuth meets the
        /// line from the end point along the reversed outgoing azimuth. Each tangent is then the
        /// distance from the vertex to the matching curve end.
        /// </summary>
        public CPPhiCircular(CPCurveHCircular circularCurve, CPHAlignment alignment)
            : this(alignment)
        {
            ParameterType = CircularPhiParameterType.Radius;
            Value = circularCurve.Radius;
            double pX = 0, pY = 0;
            if (Value == double.PositiveInfinity || !circularCurve.IncomingAzimuth.IsValid() || !circularCurve.OutgoingAzimuth.IsValid())
            {
                if (circularCurve.StartPoint.IsValid())
                {
                    X = circularCurve.StartPoint.X;
                    Y = circularCurve.StartPoint.Y;
                }
                else
                {
                    X = pX;
                    Y = pY;
                }
                return;
            }
            CPIntersections.LinexLineIntersectionFixedDecimalPlaces(circularCurve.StartPoint.X, circularCurve.StartPoint.Y, circularCurve.IncomingAzimuth.Radian,
                                                  circularCurve.EndPoint.X, circularCurve.EndPoint.Y, circularCurve.OutgoingAzimuth.CounterAzimuth().Radian, ref pX, ref pY);
            X = pX;
            Y = pY;
            CurveSense = circularCurve.CurveSense;
            DeflectionAngle = new CPAngle(circularCurve.CentralAngle);
            IncomingTangent = Position.GetDistance(circularCurve.StartPoint);
            OutgoingTangent = Position.GetDistance(circularCurve.EndPoint);
        }
        #endregion

        #region Private Methods
        private CPCurveHCircular CalculateByRadius(CPPoint3D previousPoint, CPPoint3D nextPoint, double radius)
        {
            CurveSense = CalculateCurveSense(previousPoint, nextPoint);
            CPAzimuth incomingAzimuth = new CPAzimuth(previousPoint, Position);
            // CPArc turns the deflection and radius into arc length and tangent. A single arc is
            // symmetric, so both tangents below get the same value.
            double deflectionAngle = CalculateDeflectionAngle(previousPoint, nextPoint);
            double perimeterToIntersection = CPArc.GetPerimeter(deflectionAngle, radius);
            double tangent = CPArc.GetTangent(deflectionAngle, radius);
            // A negative distance steps back from the vertex along the incoming direction, so the
            // arc begins one tangent length before the vertex.
            CPPoint3D newStartPoint = new CPPoint3D(Position, incomingAzimuth.Radian, -tangent);
            CPCurveHCircular curve = new CPCurveHCircular(newStartPoint.X, newStartPoint.Y, CurveSense, incomingAzimuth, radius, perimeterToIntersection, this.HAlignment);
            DeflectionAngle = new CPAngle(deflectionAngle);
            IncomingTangent = tangent;
            OutgoingTangent = tangent;
            return curve;
        }
        #endregion

        #region Public Methods
        public override CPCurveHCollection Calculate(CPPhi previousPhi, CPPhi nextPhi, ref string message)
        {
            double radius = double.PositiveInfinity;
            // This deflection is used only to convert the parameter; CalculateByRadius computes it
            // again and stores it.
            double deflectionAngle = CalculateDeflectionAngle(previousPhi.Position, nextPhi.Position);
            switch (this.ParameterType)
            {
                case CircularPhiParameterType.Radius:
                    if (CPConstants.IsFar(Value)) { message = TortaTixStringTable.RadiusIsInvalid; return null; }
                    radius = Value; break;
                // From T = R·tan(Δ/2). With Δ = π/2 and a tangent of 100, tan(π/4) = 1 gives a
                // radius of 100.
                case CircularPhiParameterType.Tangent:
                    if (CPConstants.IsFar(Value)) { message = TortaTixStringTable.TangentIsInvalid; return null; }
                    radius = Value / Math.Tan(deflectionAngle / 2.0); break;
                // From L = R·Δ. A length of 157.08 over Δ = π/2 gives a radius of about 100.
                case CircularPhiParameterType.Length:
                    if (CPConstants.IsFar(Value)) { message = TortaTixStringTable.LengthIsInvalid; return null; }
                    radius = Value / deflectionAngle; break;
                // From E = R·(sec(Δ/2) − 1). With Δ = π/2, sec(π/4) − 1 ≈ 0.4142, so E = 41.42
                // gives a radius of about 100.
                case CircularPhiParameterType.ExternalDistance:
                    if (CPConstants.IsFar(Value)) { message = TortaTixStringTable.ExternalDistanceIsInvalid; return null; }
                    radius = Value / ((1 / (Math.Cos(deflectionAngle / 2.0))) - 1); break;
                // From C = 2R·sin(Δ/2). A chord of 100 over Δ = π/3 has sin(π/6) = 0.5, giving a
                // radius of 100.
                case CircularPhiParameterType.Chord:
                    if (CPConstants.IsFar(Value)) { message = TortaTixStringTable.ChordIsInvalid; return null; }
                    radius = Value / (2 * Math.Sin(deflectionAngle / 2.0)); break;

            }
            // Reached when the parameter type matched no case, or when a positive Value meets a
            // zero deflection in the tangent, length, external or chord case and the division
            // gives infinity. Either way null is returned and message is left as it was.
            if (radius == double.PositiveInfinity) return null;
            CPCurveHCircular curve = CalculateByRadius(previousPhi.Position, nextPhi.Position, radius);
            // Each returned curve refers back to this vertex through Pih.
            curve.Pih = this;
            return new CPCurveHCollection(this.HAlignment) { curve };
        }
        public override string ToString()
        {
            return base.ToString();
        }
        public static Dictionary<CircularPhiParameterType, string> GetParameterNames()
        {
            return new Dictionary<CircularPhiParameterType, string>()
            {
                {CircularPhiParameterType.Radius, TortaTixStringTable.Radius },
                {CircularPhiParameterType.Tangent, TortaTixStringTable.Tangent },
                {CircularPhiParameterType.Chord, TortaTixStringTable.Chord },
                {CircularPhiParameterType.Length, TortaTixStringTable.Length },
                {CircularPhiParameterType.ExternalDistance, TortaTixStringTable.ExternalDistance }
            };
        }
        public override bool IsValid()
        {
            // Requires a positive Value that is not positive infinity, whatever the ParameterType,
            // then applies the base position check.
            if (this.Value <= 0 || this.Value == double.PositiveInfinity) return false;
            return base.IsValid();
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Reads the two fields that SerializeOut appends after the base data, in the same order.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            this.ParameterType = (CircularPhiParameterType)binStream.ReadInt32();
            this.Value = binStream.ReadDouble();
        }
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write((int)this.ParameterType);
            binStream.Write(this.Value);
        }
        #endregion
        #endregion
    }
}

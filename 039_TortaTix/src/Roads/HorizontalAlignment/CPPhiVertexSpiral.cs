/*
 * Builds an intersection point of type EE whose curve is two spirals meeting back to back, with no
 * circular arc. Calculate resolves a radius and two spiral lengths so that the two spiral angles
 * together equal the deflection. It refuses a radius below MinimumR. It then chains the outgoing
 * spiral onto the end of the incoming one. Unset values are double.PositiveInfinity, and 0 is also
 * treated as unset when checking the lengths.
 */
using System;
using System.IO;

using TortaTix.Point;
using TortaTix.General;
using SysaNix;
using TortaTix.BasicObjects;

namespace TortaTix.Roads.HorizontalAlignment
{
    /// <summary>
    /// Spiral-to-spiral intersection point; every constructor fixes the type at EE.
    /// </summary>
    public class CPPhiVertexSpiral : CPPhi
    {
        /// <summary>
        /// MinimumR is the radius floor and the default radius; L and L2 are the two spiral
        /// lengths, infinite when unset.
        /// </summary>
        public double MinimumR { get; set; }
        public double L { get; set; }
        public double L2 { get; set; }

        public CPPhiVertexSpiral(CPHAlignment alignment)
            : base(PihType.EE, alignment)
        {
            InitilizeProperties();
        }
        public CPPhiVertexSpiral(CPPoint3D position, CPHAlignment alignment, string name)
            : base(PihType.EE, position, alignment, name)
        {
            InitilizeProperties();
        }
        public CPPhiVertexSpiral(CPPhiVertexSpiral phi)
            : base(phi)
        {
            MinimumR = phi.MinimumR;
            L = phi.L;
            L2 = phi.L2;
        }

        /// <summary>
        /// Rebuilds the point from two existing spirals, which must share the same R.
        /// </summary>
        public CPPhiVertexSpiral(CPCurveHSpiral firstSpiral, CPCurveHSpiral secondSpiral, CPHAlignment alignment)
            : base(PihType.EE, alignment)
        {
            InitilizeProperties();

            MinimumR = firstSpiral.R;
            if (firstSpiral.R != secondSpiral.R)
                throw new Exception("Radii must be equals");
            L = firstSpiral.Length;
            L2 = secondSpiral.Length;

            double intX = 0;
            double intY = 0;
            // The point is where the first spiral's incoming line crosses the line through the
            // second spiral's end on its outgoing azimuth.
            CPIntersections.LinexLineIntersection(firstSpiral.StartPoint.X, firstSpiral.StartPoint.Y, firstSpiral.IncomingAzimuth.Radian, secondSpiral.EndPoint.X, secondSpiral.EndPoint.Y, secondSpiral.OutgoingAzimuth.Radian, ref intX, ref intY);
            X = intX;
            Y = intY;
            CurveSense = firstSpiral.CurveSense;
            // With no arc, the deflection is the sum of the two spirals' central angles.
            DeflectionAngle = new CPAngle(firstSpiral.CentralAngle + secondSpiral.CentralAngle);
            IncomingTangent = Position.GetDistance(firstSpiral.StartPoint);
            OutgoingTangent = Position.GetDistance(secondSpiral.EndPoint);
        }

        public override CPCurveHCollection Calculate(CPPhi previousPhi, CPPhi nextPhi, ref string message)
        {
            // MinimumR is required even when both lengths are given, because it serves as the
            // lower bound on the radius.
            if (MinimumR == double.PositiveInfinity || MinimumR == 0)
            {
                message = string.Format(TortaTixStringTable.PHIMissingRadius, Name);
                return null;
            }

            CurveSense = CalculateCurveSense(previousPhi.Position, nextPhi.Position);
            DeflectionAngle = new CPAngle(CalculateDeflectionAngle(previousPhi.Position, nextPhi.Position));

            double dRadius = MinimumR;
            double dOutgoingSpiralLength = double.PositiveInfinity;
            double dIncomingSpiralLength = double.PositiveInfinity;

            // Given lengths fix the radius, or the missing length is derived. With none given, two
            // equal spirals are built on MinimumR.
            if ((L != double.PositiveInfinity && L != 0) || (L2 != double.PositiveInfinity && L2 != 0))
            {
                double dIncomingLength = double.PositiveInfinity;
                double dOutgoingLength = double.PositiveInfinity;
                if (L != double.PositiveInfinity && L != 0)
                {
                    dIncomingLength = L;
                    if (L2 != double.PositiveInfinity && L2 != 0)
                    {
                        dOutgoingLength = L2;
                        // The spiral angles L/(2R) must add up to Δ, which gives R = (L +
                        // L2)/(2Δ).
                        dRadius = (L + L2) / (2 * DeflectionAngle.Radian);
                        // Both radii are compared after CPMath.Fix with 3, so differences beyond
                        // that precision do not cause a rejection.
                        if (CPMath.Fix(MinimumR, 3) > CPMath.Fix(dRadius, 3))
                        {
                            message = string.Format(TortaTixStringTable.PHIRadiusLessThanMinimum, Name);
                            return null;
                        }
                    }
                    else
                    {
                        // With the radius at MinimumR, the lengths must total 2ΔR. For example, Δ
                        // = 0.5 rad and R = 200 give a total of 200, so L = 80 leaves 120 for the
                        // outgoing spiral.
                        dOutgoingLength = 2 * DeflectionAngle.Radian * dRadius - dIncomingLength;
                    }
                }
                else if (L2 != double.PositiveInfinity && L2 != 0)
                {
                    dOutgoingLength = L2;
                    dIncomingLength = 2 * DeflectionAngle.Radian * dRadius - dOutgoingLength;
                }

                // Despite their names, these two values are clothoid parameters √(L·R), passed to
                // CPClothoid and to the spiral constructors.
                dIncomingSpiralLength = System.Math.Sqrt(dIncomingLength * dRadius);
                dOutgoingSpiralLength = System.Math.Sqrt(dOutgoingLength * dRadius);

                CPClothoid clo1 = new CPClothoid(dIncomingSpiralLength, dRadius);
                CPClothoid clo2 = new CPClothoid(dOutgoingSpiralLength, dRadius);
                // The clothoid angles must add up to the deflection within 4.848136995860841e-06
                // rad; otherwise the values are refused.
                if (!(System.Math.Abs(DeflectionAngle.Radian - clo1.Theta - clo2.Theta) <= 4.848136995860841e-06))
                {
                    message = string.Format(TortaTixStringTable.PHIInvalidValues, Name);
                    return null;
                }

                double x4 = clo1.LongTangent;
                double y4 = clo1.ShortTangent;
                double x7 = clo2.LongTangent;
                double y7 = clo2.ShortTangent;

                // Each tangent is the spiral's long tangent plus the sum of the short tangents,
                // scaled by the sine of the other spiral's angle over sin Δ.
                IncomingTangent = x4 + System.Math.Sin(clo2.Theta) * (y4 + y7) / System.Math.Sin(DeflectionAngle.Radian);
                OutgoingTangent = x7 + System.Math.Sin(clo1.Theta) * (y4 + y7) / System.Math.Sin(DeflectionAngle.Radian);
            }
            else
            {
                // Each spiral gets length Δ·R, so each turns Δ/2 and together they turn the full
                // deflection.
                double dLength = DeflectionAngle.Radian * MinimumR;
                dIncomingSpiralLength = dOutgoingSpiralLength = System.Math.Sqrt(dLength * dRadius);
                CPClothoid clo2 = new CPClothoid(dIncomingSpiralLength, dRadius);
                if (System.Math.Abs(DeflectionAngle.Radian - 2 * clo2.Theta) > 4.848136995860841e-06)
                {
                    message = string.Format(TortaTixStringTable.PHIInvalidValues, Name);
                    return null;
                }
                double dx2 = clo2.X0;
                double dy2 = clo2.Y0;
                IncomingTangent = OutgoingTangent = dx2 + dy2 * System.Math.Tan(clo2.Theta);
            }

            CPCurveHCollection curveHCollection = new CPCurveHCollection(HAlignment);

            // The incoming spiral starts IncomingTangent back from this point along the direction
            // arriving from the previous point.
            CPAzimuth previousPhiAzimuth = new CPAzimuth(previousPhi.Position, Position);
            CPPoint3D incomingSpiralStartPoint = new CPPoint3D(Position, previousPhiAzimuth.Radian, -IncomingTangent);
            CPCurveHSpiral incomingCurveHSpiral = new CPCurveHSpiral(CurveHType.IncomingSpiral, incomingSpiralStartPoint,
                previousPhiAzimuth, CurveSense, dRadius, dIncomingSpiralLength, HAlignment);
            incomingCurveHSpiral.Pih = this;
            curveHCollection.Add(incomingCurveHSpiral);

            CPAzimuth incomingSpiralAzimuth = incomingCurveHSpiral.OutgoingAzimuth;
            CPPoint3D incomingSpiralEndPoint = incomingCurveHSpiral.EndPoint;
            // The outgoing spiral starts exactly at the incoming spiral's end point and azimuth,
            // so the two join with no gap.
            CPCurveHSpiral outgoingCurveHSpiral = new CPCurveHSpiral(CurveHType.OutgoingSpiral, incomingSpiralEndPoint,
                incomingSpiralAzimuth, CurveSense, dRadius, dOutgoingSpiralLength, HAlignment);
            outgoingCurveHSpiral.Pih = this;
            curveHCollection.Add(outgoingCurveHSpiral);

            return curveHCollection;
        }

        protected void InitilizeProperties()
        {
            MinimumR = double.PositiveInfinity;
            L = double.PositiveInfinity;
            L2 = double.PositiveInfinity;
        }

        /// <summary>
        /// Since L = A²/R and L + L2 = 2θR, the radius is √((A1² + A2²)/(2θ)). For example, A1 = A2
        /// = 100 and θ = 0.5 give R ≈ 141.42 and L = L2 ≈ 70.71. Fails without touching L and L2
        /// when R is below MinimumR.
        /// </summary>
        public bool CalculateLengthValues(double dThetaRadian, double A1, double A2, ref string errorMsg)
        {
            double dRadius = System.Math.Sqrt((A1 * A1 + A2 * A2) / (2 * dThetaRadian));
            if (dRadius < MinimumR)
            {
                errorMsg = TortaTixStringTable.RadiusShorterThanMinimum;
                return false;
            }

            L = A1 * A1 / dRadius;
            L2 = A2 * A2 / dRadius;
            return true;
        }        
        /// <summary>
        /// Fails only when MinimumR, L and L2 all lack a positive finite value; otherwise the base
        /// checks decide.
        /// </summary>
        public override bool IsValid()
        {
            if (MinimumR <= 0 || MinimumR == double.PositiveInfinity)
            {
                if (L <= 0 || L == double.PositiveInfinity)
                {
                    if (L2 <= 0 || L2 == double.PositiveInfinity)
                    {
                        return false;
                    }
                }
            }            
            return base.IsValid();
        }

        /// <summary>
        /// Reads MinimumR, L and L2 in the same order SerializeOut writes them, after the base
        /// fields.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            MinimumR = binStream.ReadDouble();
            L = binStream.ReadDouble();
            L2 = binStream.ReadDouble();
        }
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(MinimumR);
            binStream.Write(L);
            binStream.Write(L2);
        }
    }
}

/*
 * Turns a horizontal-alignment intersection point into an optional incoming spiral, a circular arc
 * and an optional outgoing spiral. Calculate first takes the curve sense and deflection angle from
 * the neighbouring points. It then hands off to one of three solvers chosen by PihType. Each
 * solver resolves a radius and two clothoid parameters and sets IncomingTangent and
 * OutgoingTangent. Calculate then lays the curves out from the point that sits IncomingTangent
 * back along the incoming line. The properties use double.PositiveInfinity as "not set", and the
 * solvers also treat 0 as not set. The seven properties are persisted after the base fields, in a
 * fixed order.
 */
using System;

using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using System.IO;

namespace TortaTix.Roads.HorizontalAlignment
{
    /// <summary>
    /// Intersection point for the ECE, ECEBacking and ECEParameter types; the other constructors
    /// reject any other PihType.
    /// </summary>
    public class CPPhiTransition : CPPhi
    {
        /// <summary>
        /// Every value starts as double.PositiveInfinity. CalculateValuesECE uses R as the arc
        /// radius, L as the incoming spiral length and A as the incoming clothoid parameter read by
        /// the ECEParameter solver.
        /// </summary>
        public double R { get; set; }
        public double L { get; set; }
        public double A { get; set; }
        public double DeltaR { get; set; }

        /// <summary>
        /// These three properties are the outgoing-side counterparts of L, A and DeltaR.
        /// </summary>
        public double L2 { get; set; }
        public double A2 { get; set; }
        public double DeltaR2 { get; set; }

        /// <summary>
        /// Checks the type before the properties are reset to infinity, so a wrong type fails
        /// before any value is stored.
        /// </summary>
        public CPPhiTransition(PihType type, CPHAlignment alignment)
            : base(type, alignment)
        {
            if (type != PihType.ECEBacking && type != PihType.ECE && type != PihType.ECEParameter)
                throw new Exception("Invalid type of CPPhiTransition");

            InitilizeProperties();
        }
        public CPPhiTransition(PihType type, CPPoint3D point, CPHAlignment alignment, string name = "")
            : base(type, point, alignment, name)
        {
            if (type != PihType.ECEBacking && type != PihType.ECE && type != PihType.ECEParameter)
                throw new Exception("Invalid type of CPPhiTransition");

            InitilizeProperties();
        }
        /// <summary>
        /// Copies all seven curve values after the base copy.
        /// </summary>
        public CPPhiTransition(CPPhiTransition phi) 
            : base(phi)
        {
            R = phi.R;
            L = phi.L;
            A = phi.A;
            DeltaR = phi.DeltaR;

            L2 = phi.L2;
            A2 = phi.A2;
            DeltaR2 = phi.DeltaR2;
        }
        /// <summary>
        /// Rebuilds the intersection point from curves that already exist; a null spiral leaves its
        /// length at infinity. The type is always ECE.
        /// </summary>
        public CPPhiTransition(CPCurveHSpiral inSpiral, CPCurveHCircular circular, CPCurveHSpiral outSpiral, CPHAlignment alignment)
            : this(PihType.ECE, alignment)
        {
            R = circular.Radius;
            CPPoint3D start, end;
            CPAzimuth inSpiralAz, outSpiralAz;
            // With no incoming spiral, the arc's own start point and azimuth define the incoming
            // line.
            if (inSpiral != null)
            {
                L = inSpiral.Length;
                start = inSpiral.StartPoint;
                inSpiralAz = inSpiral.IncomingAzimuth;
            }
            else
            {
                start = circular.StartPoint;
                inSpiralAz = circular.IncomingAzimuth;
            }
            if (outSpiral != null)
            {
                L2 = outSpiral.Length;
                end = outSpiral.EndPoint;
                outSpiralAz = outSpiral.OutgoingAzimuth;
            }
            else
            {
                end = circular.EndPoint;
                outSpiralAz = circular.OutgoingAzimuth;
            }
            double intX = 0;
            double intY = 0;
            // The point is where the line leaving start on the incoming azimuth crosses the line
            // through end on the reversed outgoing azimuth. Both tangents are then measured from
            // that crossing.
            CPIntersections.LinexLineIntersection(start.X, start.Y, inSpiralAz.Radian, end.X, end.Y, outSpiralAz.CounterAzimuth().Radian, ref intX, ref intY);
            X = intX;
            Y = intY;
            CurveSense = circular.CurveSense;
            DeflectionAngle = new CPAngle( CalculateDeflectionAngle(start, end) );
            IncomingTangent = Position.GetDistance(start);
            OutgoingTangent = Position.GetDistance(end);
        }

        /// <summary>
        /// Returns null and fills message when the selected solver rejects the data. On success the
        /// collection holds the in-spiral, the arc and the out-spiral, in that order, skipping any
        /// spiral whose parameter stayed infinite.
        /// </summary>
        public override CPCurveHCollection Calculate(CPPhi previousPhi, CPPhi nextPhi, ref string message)
        {
            double[] dSpiralValue = new double[2];
            double dRadius = double.PositiveInfinity;

            // Sense and deflection are recomputed from the neighbours on every call, because the
            // solvers below read DeflectionAngle.
            CurveSense = CalculateCurveSense(previousPhi.Position, nextPhi.Position);
            DeflectionAngle = new CPAngle(CalculateDeflectionAngle(previousPhi.Position, nextPhi.Position));

            // Each solver writes the radius into dRadius and the clothoid parameters into
            // dSpiralValue, where infinity means no spiral on that side.
            if (PihType == PihType.ECE)
            {
                if (!CalculateValuesECE(ref message, ref dRadius, dSpiralValue))
                    return null;
            }
            else if (PihType == PihType.ECEBacking)
            {
                if (!CalculateValuesECEBacking(ref message, ref dRadius, dSpiralValue))
                    return null;
            }
            else if (!CalculateValuesECEParameter(ref message, ref dRadius, dSpiralValue))
                return null;


            // The first curve starts IncomingTangent back from this point along the direction
            // arriving from the previous point.
            CPAzimuth az = new CPAzimuth(previousPhi.Position, Position);
            CPPoint3D point = new CPPoint3D(Position, az.Radian, -IncomingTangent);
            CPAzimuth az2 = new CPAzimuth(Position, nextPhi.Position);
            CPPoint3D point2 = new CPPoint3D(Position, az2.Radian, OutgoingTangent);
            // The arc's angle starts as the full deflection, and each spiral's angle is subtracted
            // from it below.
            double deltaAngle = DeflectionAngle.Radian;
            CPPoint3D startPoint = new CPPoint3D(point);
            CPAzimuth newAz = new CPAzimuth(az);
            CPCurveHSpiral inSpiral = null, outSpiral = null;
            if (dSpiralValue[0] != double.PositiveInfinity)
            {
                // A²/(2R²) equals L/(2R) when A = √(R·L). For example, R = 200 and A = 100 give
                // 10000/80000 = 0.125 rad taken off the arc.
                deltaAngle -= ((dSpiralValue[0] * dSpiralValue[0])) / (2 * dRadius * dRadius);
                inSpiral = new CPCurveHSpiral(CurveHType.IncomingSpiral, point, az, CurveSense, dRadius, dSpiralValue[0], HAlignment);
                inSpiral.Pih = this;
                // The arc begins where the spiral ends, on an azimuth turned by the spiral's angle
                // toward the curve sense.
                startPoint = new CPPoint3D(inSpiral.Clothoid.EndPoint);
                if (CurveSense == CurveHSense.Left)
                    newAz -= inSpiral.Clothoid.Theta;
                else
                    newAz += inSpiral.Clothoid.Theta;
            }
            if (dSpiralValue[1] != double.PositiveInfinity)
            {
                deltaAngle -= ((dSpiralValue[1] * dSpiralValue[1])) / (2 * dRadius * dRadius);
            }

            // Without an incoming spiral, the arc starts at the tangent point itself on the
            // unchanged incoming azimuth.
            CPCurveHCircular circular = new CPCurveHCircular(startPoint,newAz.Radian, CurveSense, dRadius, deltaAngle, HAlignment);
            circular.Pih = this;
            CPPoint3D circularEndPoint;
            CPAzimuth outSpiralAzimuthInitial;
            // The out-spiral starts at the arc's end, on the incoming azimuth turned by the arc's
            // reduced angle.
            if (dSpiralValue[1] != double.PositiveInfinity)
            {
                circularEndPoint = circular.EndPoint;
                if (CurveSense == CurveHSense.Left)
                    outSpiralAzimuthInitial = new CPAzimuth(newAz - deltaAngle);
                else
                    outSpiralAzimuthInitial = new CPAzimuth(newAz + deltaAngle);
                outSpiral = new CPCurveHSpiral(CurveHType.OutgoingSpiral, circularEndPoint, outSpiralAzimuthInitial, CurveSense, dRadius, dSpiralValue[1], HAlignment);
                outSpiral.Pih = this;
            }

            CPCurveHCollection curves = new CPCurveHCollection(HAlignment);
            if (inSpiral != null) curves.Add(inSpiral);
            curves.Add(circular);
            if (outSpiral != null) curves.Add(outSpiral);

            return curves;
        }

        /// <summary>
        /// Needs R and at least one of L and L2. Each length becomes a clothoid parameter A =
        /// √(R·L), and the tangents come from the clothoid's X0 and Y0. Fails when the spirals'
        /// angles use up the whole deflection. Writes radius, both entries of a, and both tangents.
        /// </summary>
        private bool CalculateValuesECE(ref string message, ref double radius, double[] a)
        {
            if (R == double.PositiveInfinity || R == 0 || ((L == double.PositiveInfinity || L == 0) && (L2 == double.PositiveInfinity || L2 == 0)))
            {
                message = string.Format(TortaTixStringTable.MissingCurveValues, Name);
                return false;
            }

            radius = R;
            double[] l = new double[2];
            // Infinite and zero lengths are both mapped to 0, so the branch tests below only need
            // to compare against 0.
            if (L == double.PositiveInfinity || L == 0)
                l[0] = 0;
            else
                l[0] = L;
            if (L2 == double.PositiveInfinity || L2 == 0)
                l[1] = 0;
            else
                l[1] = L2;

            if (l[0] != 0 && l[1] != 0)
            { // Transition Spiral
                double dThetas = 0;
                // Equal spirals give a symmetric curve whose two tangents are equal.
                if (l[0] == l[1])
                {
                    a[0] = a[1] = System.Math.Sqrt(radius * l[0]);
                    CPClothoid clothoid = new CPClothoid(a[0], radius);
                    double dx = clothoid.X0;
                    double dy = clothoid.Y0;
                    // The tangent is the clothoid X0 plus Y0·tan(Δ/2).
                    IncomingTangent = OutgoingTangent = dx + (dy * System.Math.Tan((DeflectionAngle).Radian / 2));
                    dThetas = 2 * clothoid.Theta;
                }
                else
                {
                    a[0] = System.Math.Sqrt(radius * l[0]);
                    a[1] = System.Math.Sqrt(radius * l[1]);
                    CPClothoid clotoideIn = new CPClothoid(a[0], radius);
                    CPClothoid clotoideOut = new CPClothoid(a[1], radius);
                    double dx = clotoideIn.X0;
                    double dy = clotoideIn.Y0;
                    double dxv = clotoideOut.X0;
                    double dyv = clotoideOut.Y0;
                    // The Y0 − R offsets of the two spirals differ. dMm is that difference divided
                    // by sin Δ; it lengthens one tangent and shortens the other by the same
                    // amount.
                    double cay = dy - radius;
                    double cbv = dyv - radius;
                    double dMm = (cbv - cay) / System.Math.Sin((DeflectionAngle).Radian);
                    IncomingTangent = dx + (dy * System.Math.Tan((DeflectionAngle).Radian / 2)) + dMm;
                    OutgoingTangent = dxv + (dyv * System.Math.Tan((DeflectionAngle).Radian / 2)) - dMm;
                    dThetas = clotoideIn.Theta + clotoideOut.Theta;
                }

                // When the spiral angles reach the deflection, nothing is left for the circular
                // arc, so the data is refused.
                if (dThetas >= (DeflectionAngle).Radian)
                {
                    message = string.Format(TortaTixStringTable.InvalidDeflection, Name);
                    return false;
                }
            }
            else if (l[1] == 0)
            { // Transition to Circular
                // Only the incoming spiral exists. The outgoing side is treated as a plain arc,
                // with R in place of X0 and an offset of zero.
                a[0] = System.Math.Sqrt(radius * l[0]);
                a[1] = double.PositiveInfinity;
                CPClothoid clotoideIn = new CPClothoid(a[0], radius);
                if (clotoideIn.Theta >= (DeflectionAngle).Radian)
                {
                    message = string.Format(TortaTixStringTable.InvalidDeflection, Name);
                    return false;
                }
                double dx = clotoideIn.X0;
                double dy = clotoideIn.Y0;
                double dxv = R;
                double cay = dy - radius;
                IncomingTangent = dx + (dy * System.Math.Tan((DeflectionAngle).Radian / 2)) - (cay / System.Math.Sin((DeflectionAngle).Radian));
                OutgoingTangent = dxv * System.Math.Tan((DeflectionAngle).Radian / 2) + (cay / System.Math.Sin((DeflectionAngle).Radian));
            }
            else
            { // Circular to Transition
                // Only the outgoing spiral exists. This mirrors the case above, with a[0] left
                // infinite so Calculate builds no incoming spiral.
                a[0] = double.PositiveInfinity;
                a[1] = System.Math.Sqrt(radius * l[1]);
                CPClothoid clotoideOut = new CPClothoid(a[1], radius);
                if (clotoideOut.Theta >= (DeflectionAngle).Radian)
                {
                    message = string.Format(TortaTixStringTable.InvalidDeflection, Name);
                    return false;
                }
                double dxv = clotoideOut.X0;
                double dyv = clotoideOut.Y0;
                double dx = R;
                double cbv = dyv - radius;
                IncomingTangent = dx * System.Math.Tan((DeflectionAngle).Radian / 2) + (cbv / System.Math.Sin((DeflectionAngle).Radian));
                OutgoingTangent = dxv + (dyv * System.Math.Tan((DeflectionAngle).Radian / 2)) - (cbv / System.Math.Sin((DeflectionAngle).Radian));
            }

            return true;
        }
        /// <summary>
        /// Fills in a radius and both spiral lengths from R, L, L2, DeltaR and DeltaR2 using R =
        /// (L² − 6ΔR²)/(24ΔR) and its inverse L = √((24R + 6ΔR)·ΔR). For example, L = 60 and ΔR = 1
        /// give R = 3594/24 = 149.75, and the inverse turns 149.75 back into 60. The final solve is
        /// then handed to CalculateValuesECE.
        /// </summary>
        private bool CalculateValuesECEBacking(ref string message, ref double radius, double[] a)
        {
            double[] l = new double[2];
            l[0] = double.PositiveInfinity;
            l[1] = double.PositiveInfinity;
            // All three results start as infinity, so any combination the branches below don't
            // cover ends in the missing-values message.
            radius = double.PositiveInfinity;

            if (R != double.PositiveInfinity && R != 0 && L != double.PositiveInfinity && L != 0 && L2 != double.PositiveInfinity && L2 != 0)
            { // basta o R, L e L2
                l[0] = L;
                l[1] = L2;
                radius = R;
            }
            else if (L != double.PositiveInfinity && L != 0)
            {
                l[0] = L;
                if (L2 != double.PositiveInfinity && L2 != 0)
                {
                    l[1] = L2;

                    // With both lengths known, the radius comes from DeltaR first, or from DeltaR2
                    // when DeltaR is unset.
                    if (DeltaR != double.PositiveInfinity && DeltaR != 0)
                        radius = (L * L - (6 * DeltaR * DeltaR)) / (24 * DeltaR);
                    else if (DeltaR2 != double.PositiveInfinity && DeltaR2 != 0)
                        radius = (L2 * L2 - (6 * DeltaR2 * DeltaR2)) / (24 * DeltaR2);
                }
                else
                {
                    // Only the incoming length is known, so the outgoing length has to come from
                    // DeltaR2, using either the given R or a radius derived from L and DeltaR.
                    if (R != double.PositiveInfinity && R != 0 && DeltaR2 != double.PositiveInfinity && DeltaR2 != 0)
                    {
                        radius = R;
                        l[1] = System.Math.Sqrt((24 * radius + 6 * DeltaR2) * DeltaR2);
                    }
                    else if (DeltaR != double.PositiveInfinity && DeltaR != 0 && DeltaR2 != double.PositiveInfinity && DeltaR2 != 0)
                    {
                        radius = (L * L - (6 * DeltaR * DeltaR)) / (24 * DeltaR);
                        l[1] = System.Math.Sqrt((24 * radius + 6 * DeltaR2) * DeltaR2);
                    }
                }
            }
            else if (L2 != double.PositiveInfinity && L2 != 0)
            {
                // Only the outgoing length is known; this mirrors the branch above, using DeltaR
                // for the incoming side.
                l[1] = L2;
                if (R != double.PositiveInfinity && R != 0)
                {
                    radius = R;
                    if (DeltaR != double.PositiveInfinity && DeltaR != 0)
                    {
                        l[0] = System.Math.Sqrt((24 * radius + 6 * DeltaR) * DeltaR);
                    }
                }
                else if (DeltaR != double.PositiveInfinity && DeltaR != 0 && DeltaR2 != double.PositiveInfinity && DeltaR2 != 0)
                {
                    radius = (L2 * L2 - (6 * DeltaR2 * DeltaR2)) / (24 * DeltaR2);
                    l[0] = System.Math.Sqrt((24 * radius + 6 * DeltaR) * DeltaR);
                }
            }
            else
            {
                // Neither length is given, so both are derived from R and the two shifts.
                if (R != double.PositiveInfinity && R != 0 && DeltaR != double.PositiveInfinity && DeltaR != 0 && DeltaR2 != double.PositiveInfinity && DeltaR2 != 0)
                {
                    radius = R;
                    l[0] = System.Math.Sqrt((24 * radius + 6 * DeltaR) * DeltaR);
                    l[1] = System.Math.Sqrt((24 * radius + 6 * DeltaR2) * DeltaR2);
                }
            }

            // ECEBacking needs both spirals. Any value still infinite here means the given
            // combination was not enough.
            if (radius == double.PositiveInfinity ||
                l[0] == double.PositiveInfinity ||
                l[1] == double.PositiveInfinity)
            {
                message = string.Format(TortaTixStringTable.MissingCurveValues, Name);
                return false;
            }

            // The derived values are swapped into R, L and L2 only for the call to
            // CalculateValuesECE, because that method reads the properties. The user's entries are
            // restored afterwards, whether or not the call succeeds.
            double r = R;
            double l0 = L;
            double l1 = L2;
            R = radius;
            L = l[0];
            L2 = l[1];

            bool bSuccess = CalculateValuesECE(ref message, ref radius, a);

            R = r;
            L = l0;
            L2 = l1;

            return bSuccess;
        }
        /// <summary>
        /// Takes the clothoid parameters directly from A and A2, with infinity or 0 meaning no
        /// spiral on that side. Writes the radius, both parameters and both tangents.
        /// </summary>
        private bool CalculateValuesECEParameter(ref string message, ref double radius, double[] a)
        {
            radius =  (R == double.PositiveInfinity || R == 0) ? double.PositiveInfinity : R;
            a[0] = (A == double.PositiveInfinity || A == 0) ? double.PositiveInfinity : A;
            a[1] = (A2 == double.PositiveInfinity || A2 == 0) ? double.PositiveInfinity : A2;

            // Needs a radius and at least one parameter.
            if (radius == double.PositiveInfinity || (a[0] == double.PositiveInfinity && a[1] == double.PositiveInfinity))
            {
                message = string.Format(TortaTixStringTable.MissingCurveValues, Name);
                return false;
            }

            // Both parameters missing is rejected above, so equal values here mean two equal
            // spirals.
            if (a[0] == a[1])
            {
                CPClothoid clotoide = new CPClothoid(a[0], radius);
                if (2 * clotoide.Theta >= (DeflectionAngle).Radian)
                {
                    message = string.Format(TortaTixStringTable.InvalidDeflection, Name);
                    return false;
                }
                IncomingTangent = OutgoingTangent = clotoide.X0 + (clotoide.Y0 * System.Math.Tan((DeflectionAngle).Radian / 2));
            }
            else
            {
                double dThetaIn = 0, dThetaOut = 0;
                // These defaults make a missing spiral act as a plain arc: X0 = 0 and Y0 = R, so
                // its offset is zero and its tangent term reduces to R·tan(Δ/2).
                double cax = 0, cay = radius;
                double cbx = 0, cby = radius;

                if (a[0] != double.PositiveInfinity)
                {
                    CPClothoid clotoideIn = new CPClothoid(a[0], radius);
                    cax = clotoideIn.X0;
                    cay = clotoideIn.Y0;
                    dThetaIn = clotoideIn.Theta;
                }
                if (a[1] != double.PositiveInfinity)
                {
                    CPClothoid clotoideOut = new CPClothoid(a[1], radius);
                    cbx = clotoideOut.X0;
                    cby = clotoideOut.Y0;
                    dThetaOut = clotoideOut.Theta;
                }

                double cmay = cay - radius;
                double cmby = cby - radius;
                // The tangents are corrected by the difference in Y0 − R offsets divided by sin Δ,
                // as in the two-spiral ECE case.
                double dMm = (cmby - cmay) / System.Math.Sin((DeflectionAngle).Radian);
                IncomingTangent = cax + (cay * System.Math.Tan((DeflectionAngle).Radian / 2)) + dMm;
                OutgoingTangent = cbx + (cby * System.Math.Tan((DeflectionAngle).Radian / 2)) - dMm;

                // The spiral angles are checked after the tangents have been written, so a
                // rejected point still keeps the tangents computed here.
                if (dThetaIn + dThetaOut >= (DeflectionAngle).Radian)
                {
                    message = string.Format(TortaTixStringTable.InvalidDeflection, Name);
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Puts every curve value into the not-set state of infinity.
        /// </summary>
        protected void InitilizeProperties()
        {
            R = double.PositiveInfinity;
            L = double.PositiveInfinity;
            A = double.PositiveInfinity;
            DeltaR = double.PositiveInfinity;
            DeltaR2 = double.PositiveInfinity;
            L2 = double.PositiveInfinity;
            A2 = double.PositiveInfinity;
        }

        /// <summary>
        /// Adds nothing to the base text.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Fails when none of R, L, A and DeltaR has a positive finite value, or when the outgoing
        /// side has none of L2, A2 and DeltaR2 set. L2 counts as set unless it is 0 or infinite.
        /// Otherwise the base checks decide.
        /// </summary>
        public override bool IsValid()
        {
            if (R <= 0 || R == double.PositiveInfinity)
            {
                if (L <= 0 || L == double.PositiveInfinity)
                {
                    if (A <= 0 || A == double.PositiveInfinity)
                    {
                        if (DeltaR <= 0 || DeltaR == double.PositiveInfinity)
                        {
                            return false;
                        }
                    }
                }
            }
            if (L2 == 0 || L2 == double.PositiveInfinity)
            {
                if (A2 <= 0 || A2 == double.PositiveInfinity)
                {
                    if (DeltaR2 <= 0 || DeltaR2 == double.PositiveInfinity)
                    {
                        return false;
                    }
                }
            }
            return base.IsValid();
        }

        /// <summary>
        /// Completes R, L and L2 from the clothoid relation A² = R·L. Returns false when a length
        /// can't be derived, and false with InvalidData when the two sides give different radii.
        /// </summary>
        public bool CalculateLengthValues(ref string errorMsg)
        {
            bool rValid = R != 0 && R!= double.PositiveInfinity;
            bool lValid = L != 0 && L != double.PositiveInfinity;
            bool aValid = A != 0 && A != double.PositiveInfinity;
            bool l2Valid = L2 != 0 && L2 != double.PositiveInfinity;
            bool a2Valid = A2 != 0 && A2 != double.PositiveInfinity;

            // For example, A = 100 with L = 50 gives 200, and A2 = 120 with L2 = 72 gives 14400/72
            // = 200. The two agree, so R = 200.
            if (rValid == false)
            {
                double r1 = double.PositiveInfinity;
                double r2 = double.PositiveInfinity;
                if (aValid)
                    if (lValid)
                        r1 = (A * A) / L;
                if (a2Valid)
                    if (l2Valid)
                        r2 = (A2 * A2) / L2;

                if (r1 != double.PositiveInfinity && r2 != double.PositiveInfinity)
                {
                    // Radii from the two sides must agree within 0.001; if they do, their mean is
                    // kept.
                    if (System.Math.Abs(r1 - r2) > 0.001)
                    {
                        errorMsg = TortaTixStringTable.InvalidData;
                        return false;
                    }

                    R = (r1 + r2) / 2;
                }
                else
                {
                    // When neither side yields a radius, IncompleteData is set but the method goes
                    // on. It fails below only if a length is also missing.
                    if (r1 != double.PositiveInfinity)
                        R = r1;
                    else if (r2 != double.PositiveInfinity)
                        R = r2;
                    else
                        errorMsg = TortaTixStringTable.IncompleteData;
                }
            }

            // In this block only infinity counts as missing; a length of 0 is kept as it is.
            if (!(L != double.PositiveInfinity && L2 != double.PositiveInfinity && R != double.PositiveInfinity))
            {
                if (L == double.PositiveInfinity)
                {
                    if (A != double.PositiveInfinity && R != double.PositiveInfinity)
                        L = A * A / R;
                    else
                        return false;
                }

                if (L2 == double.PositiveInfinity)
                {
                    if (A2 != double.PositiveInfinity && R != double.PositiveInfinity)
                        L2 = A2 * A2 / R;
                    else
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the seven values in exactly the order SerializeOut writes them. Changing either
        /// order breaks existing streams.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            R = binStream.ReadDouble();
            L = binStream.ReadDouble();
            A = binStream.ReadDouble();
            DeltaR = binStream.ReadDouble();
            L2 = binStream.ReadDouble();
            A2 = binStream.ReadDouble();
            DeltaR2 = binStream.ReadDouble();
        }
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(R);
            binStream.Write(L);
            binStream.Write(A);
            binStream.Write(DeltaR);
            binStream.Write(L2);
            binStream.Write(A2);
            binStream.Write(DeltaR2);
        }
    }
}

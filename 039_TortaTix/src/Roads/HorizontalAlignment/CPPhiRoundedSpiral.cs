/*
 * Models a point of intersection whose curve is a pair of circles. In the ECCE form each end may
 * have a spiral; in the CompoundRounded form a middle spiral joins the two circles. The code turns
 * this into a chain of horizontal curves. Inputs sit in paired properties for the first and second
 * circle, with PositiveInfinity meaning "not given"; InitilizeProperties sets that state, and
 * every constructor except the copy constructor runs it. Calculate reads the neighbouring phis'
 * positions, fills in missing radii, lengths, parameters and one central angle, solves both
 * tangent lengths, and emits the curves in travel order. The curve-based constructor works the
 * other way, rebuilding the inputs and the phi position from existing curves, and SerializeIn and
 * SerializeOut share one field order.
 */
using System;
using System.Linq;
using System.IO;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.General;

namespace TortaTix.Roads.HorizontalAlignment
{
    /// <summary>
    ///     Phi for ECCE and Compound Curve
    /// </summary>
    public class CPPhiRoundedSpiral : CPPhi
    {
        #region Properties
        /// <summary>
        ///     Radius of first Circular Curve
        /// </summary>
        public double Radius
        {
            // PositiveInfinity marks a value as not given; InitilizeProperties starts every
            // numeric input there, and Calculate also treats 0 as not given.
            get;
            set;
        }

        /// <summary>
        ///     Length of spiral connected on first Circular Curve
        /// </summary>
        public double Length
        {
            get;
            set;
        }

        /// <summary>
        ///     Parameter of exit spiral connected on first Circular Curve
        /// </summary>
        public double A
        {
            get;
            set;
        }

        /// <summary>
        ///     Tangent length of first Circular Curve
        /// </summary>
        public double Tangent
        {
            // The curve-based constructor never sets this, so it stays PositiveInfinity there; in
            // Calculate it is only passed on to the ECCE solver.
            get;
            set;
        }

        /// <summary>
        ///     Central angle of the first Circular Curve, in radians.
        /// </summary>
        public CPAngle CentralAngle
        {
            get;
            set;
        }
        
        /// <summary>
        ///     Radius of second Circular Curve
        /// </summary>
        public double Radius2
        {
            get;
            set;
        }

        /// <summary>
        ///     Length of spiral connected on second Circular Curve
        /// </summary>
        public double Length2
        {
            get;
            set;
        }

        /// <summary>
        ///     Parameter of entry spiral connected on second Circular Curve
        /// </summary>
        public double A2
        {
            get;
            set;
        }

        /// <summary>
        ///     Tangent length of Second Circular Curve
        /// </summary>
        public double Tangent2
        {
            get;
            set;
        }

        /// <summary>
        ///     Central angle of the second Circular Curve, in radians.
        /// </summary>
        public CPAngle CentralAngle2
        {
            get;
            set;
        }

        /// <summary>
        ///     Parameter of middle Cpmpound spiral
        /// </summary>
        public double Ai
        {
            // Required only for CompoundRounded; IsValid rejects it when it is not positive or is
            // PositiveInfinity, and Calculate rejects 0 or PositiveInfinity.
            get;
            set;
        }
        #endregion

        #region Constructors
        /// <summary>
        ///     Constructor for Phi discovered while executing the program.
        /// </summary>
        /// <param name="type">Phi type</param>
        /// <param name="alignment">Alignment</param>
        public CPPhiRoundedSpiral(PihType type, CPHAlignment alignment)
            : base(type, alignment)
        {
            // Only the two two-circle types are accepted; any other PihType throws before the
            // properties are initialised.
            if (type != TortaTix.PihType.CompoundRounded && type != TortaTix.PihType.ECCE)
            {
                throw new Exception("Invalid type.");
            }
            // Resets every input to the not-given state, so a new phi must be filled in before
            // Calculate can succeed.
            InitilizeProperties();
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="type">Phi type</param>
        /// <param name="position">Phi Position</param>
        /// <param name="alignment">Alignment</param>
        /// <param name="name">Phi name</param>
        public CPPhiRoundedSpiral(PihType type, TortaTix.Point.CPPoint3D position, CPHAlignment alignment, string name)
            : base(type, position, alignment, name)
        {
            if (type != TortaTix.PihType.CompoundRounded && type != TortaTix.PihType.ECCE)
            {
                throw new Exception("Invalid type.");
            }
            InitilizeProperties();
        }

        /// <summary>
        ///     Copy constructor
        /// </summary>
        /// <param name="phi">Phi to be copied</param>
        public CPPhiRoundedSpiral(CPPhiRoundedSpiral phi)
            :base(phi)
        {
            // Plain values are assigned directly; each angle goes through new CPAngle, so the copy
            // does not hold the same angle object as the source.
            this.Radius = phi.Radius;
            this.Length = phi.Length;
            this.A = phi.A;
            this.Tangent = phi.Tangent;
            this.CentralAngle = new CPAngle(phi.CentralAngle);
            this.Ai = phi.Ai;
            this.Radius2 = phi.Radius2;
            this.Length2 = phi.Length2;
            this.A2 = phi.A2;
            this.Tangent2 = phi.Tangent2;
            this.CentralAngle2 = new CPAngle(phi.CentralAngle2);
        }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="inSpiral">Incoming spiral</param>
        /// <param name="firstCircle">First Circular curve</param>
        /// <param name="middleSpiral">Middle spiral</param>
        /// <param name="secondCircle">Second Circular curve</param>
        /// <param name="outSpiral">Outgoing spiral</param>
        /// <param name="alignment">Alignment</param>
        public CPPhiRoundedSpiral(CPCurveHSpiral inSpiral, CPCurveHCircular firstCircle, CPCurveHSpiral middleSpiral, CPCurveHCircular secondCircle, CPCurveHSpiral outSpiral, CPHAlignment alignment)
            : this(middleSpiral == null ? TortaTix.PihType.ECCE : TortaTix.PihType.CompoundRounded, alignment)
        {
            // The body runs after this(type, alignment), so every input starts as not given, and a
            // null middleSpiral makes the phi ECCE. firstCircle and secondCircle are always
            // dereferenced, while either end spiral may be null.
            double intersectionX = 0;
            double intersectionY = 0;
            double x = 0;
            double y = 0;
            double x1 = 0;
            double y1 = 0;
            CPAzimuth iA = null;
            CPAzimuth oA = null;
            // Without an incoming spiral, the tangent line starts at the first circle's start
            // point, and A and Length stay PositiveInfinity, which Calculate reads as "no entry
            // spiral".
            if (inSpiral != null)
            {
                x = inSpiral.StartPoint.X;
                y = inSpiral.StartPoint.Y;
                iA = inSpiral.IncomingAzimuth;
                this.A = inSpiral.A;
                this.Length = inSpiral.Length;
            }
            else
            {
                x = firstCircle.StartPoint.X;
                y = firstCircle.StartPoint.Y;
                iA = firstCircle.IncomingAzimuth;
                this.A = double.PositiveInfinity;
                this.Length = double.PositiveInfinity;
            }

            // The exit end makes the same choice: the outgoing spiral's end point and azimuth, or
            // else the second circle's.
            if (outSpiral != null)
            {
                x1 = outSpiral.EndPoint.X;
                y1 = outSpiral.EndPoint.Y;
                oA = outSpiral.OutgoingAzimuth;
                this.A2 = outSpiral.A;
                this.Length2 = outSpiral.Length;
            }
            else
            {
                x1 = secondCircle.EndPoint.X;
                y1 = secondCircle.EndPoint.Y;
                oA = secondCircle.OutgoingAzimuth;
                this.A2 = double.PositiveInfinity;
                this.Length2 = double.PositiveInfinity;
            }
            

            // The phi position is where the incoming tangent line meets the exit tangent line
            // traced back from the end point, which is why the counter azimuth of the exit
            // direction is used.
            CPIntersections.LinexLineIntersection(x, y, iA.Radian,
                x1, y1, oA.CounterAzimuth().Radian,
                ref intersectionX, ref intersectionY);
            this.X = intersectionX;
            this.Y = intersectionY;
            this.Radius = firstCircle.Radius;
            this.CentralAngle = new CPAngle(firstCircle.CentralAngle.Radian);
            this.Radius2 = secondCircle.Radius;
            this.CentralAngle2 = new CPAngle(secondCircle.CentralAngle.Radian);
            if (middleSpiral != null)
            {
                this.Ai = middleSpiral.A;
            }
            this.CurveSense = firstCircle.CurveSense;

            // Deflection and both tangent lengths are measured from the rebuilt position to the
            // two line ends, so they match the given curves.
            CPPoint3D p1 = new CPPoint3D(x, y);
            CPPoint3D p2 = new CPPoint3D(x1, y1);
            this.DeflectionAngle = new CPAngle(this.CalculateDeflectionAngle(p1, p2));
            this.IncomingTangent = this.Position.GetDistance(p1);
            this.OutgoingTangent = this.Position.GetDistance(p2);
        }
        #endregion

        #region Methods
        /// <summary>
        ///     Calculate the curve according to this
        /// </summary>
        /// <param name="previousPhi">Phi before this</param>
        /// <param name="nextPhi">Phi after this</param>
        /// <param name="message">Message</param>
        /// <returns>The list o curves containing this pih</returns>
        public override CPCurveHCollection Calculate(CPPhi previousPhi, CPPhi nextPhi, ref string message)
        {
            // Deflection and sense come from the neighbouring phis, so both positions must be set
            // before Calculate runs; earlier values are overwritten.
            this.DeflectionAngle = new CPAngle(this.CalculateDeflectionAngle(previousPhi.Position, nextPhi.Position));
            this.CurveSense = this.CalculateCurveSense(previousPhi.Position, nextPhi.Position);
            // These are working copies in two-element arrays, with index 0 for the first circle
            // and 1 for the second. Turning 0 into PositiveInfinity lets both forms of "not given"
            // compare the same way below. Of this phi's own properties, Calculate writes only
            // deflection, sense and the two tangents.
            double[] centralAngle = new double[2]{ this.CentralAngle.Radian == 0 ? double.PositiveInfinity : this.CentralAngle.Radian, this.CentralAngle2.Radian == 0 ? double.PositiveInfinity : this.CentralAngle2.Radian};
            double[] radius = new double[2]{ this.Radius == 0 ? double.PositiveInfinity : this.Radius, this.Radius2 == 0 ? double.PositiveInfinity : this.Radius2};
            double[] rate = new double[2]{ this.A == 0 ? double.PositiveInfinity : this.A, this.A2 == 0 ? double.PositiveInfinity : this.A2};
            double[] Length = new double[2]{ this.Length == 0 ? double.PositiveInfinity : this.Length, this.Length2 == 0 ? double.PositiveInfinity : this.Length2};
            double[] internalTangent = new double[2]{ this.Tangent == 0 ? double.PositiveInfinity : this.Tangent, this.Tangent2 == 0 ? double.PositiveInfinity : this.Tangent2};

            #region Calculate missing values
            if (this.PihType == TortaTix.PihType.CompoundRounded)
            {
                // A compound needs the middle spiral parameter and at least one central angle,
                // because the other angle is solved later from the deflection.
                if (this.Ai == double.PositiveInfinity || this.Ai == 0)
                {
                    message = String.Format(TortaTix.TortaTixStringTable.MiddleSpiralMissingParameter, this.Name);
                    return null;
                }
                if (centralAngle[0] == double.PositiveInfinity && centralAngle[1] == double.PositiveInfinity)
                {
                    message = String.Format(TortaTix.TortaTixStringTable.OneCentralAngleMustBeInformed, this.Name);
                    return null;
                }
                #region Values for First Circular
                //Radius
                if (radius[0] == double.PositiveInfinity)
                {
                    // A missing radius comes from the end spiral through A² = R·L; for example A =
                    // 100 and L = 50 give R = 200. Without both values the calculation fails.
                    if (rate[0] != double.PositiveInfinity && Length[0] != double.PositiveInfinity)
                    {
                        radius[0] = rate[0] * rate[0] / Length[0];
                    }
                    else
                    {
                        message = String.Format(TortaTix.TortaTixStringTable.MissingFirstRadius, this.Name);
                        return null;
                    }
                    
                }
                #endregion
                #region Values for Second Circular
                //Radius
                if (radius[1] == double.PositiveInfinity)
                {
                    // The same derivation runs for the second circle from A2 and Length2.
                    if (rate[1] != double.PositiveInfinity && Length[1] != double.PositiveInfinity)
                    {
                        radius[1] = rate[1] * rate[1] / Length[1];
                    }
                    else
                    {
                        message = String.Format(TortaTix.TortaTixStringTable.MissingSecondRadius, this.Name);
                        return null;
                    }
                }
                #endregion

                // The compound form rejects two equal radii here, after both have been filled in.
                if (radius[0] == radius[1])
                {
                    message = String.Format(TortaTix.TortaTixStringTable.RadiiCannotBeEquals, this.Name);
                    return null;
                }
                #region Length and Rate of Entry Spiral
                // With the radius known, whichever of length and parameter is missing follows from
                // A² = R·L; for example R = 200 and L = 50 give A = 100. If both are missing, that
                // end has no spiral.
                if (Length[0] == double.PositiveInfinity && rate[0] != double.PositiveInfinity)
                {
                    Length[0] = rate[0] * rate[0] / radius[0];
                }
                else if (Length[0] != double.PositiveInfinity && rate[0] == double.PositiveInfinity)
                {
                    rate[0] = Math.Sqrt(Length[0] * radius[0]);
                }
                #endregion

                #region Length and Rate of Exit Spiral
                if (Length[1] == double.PositiveInfinity && rate[1] != double.PositiveInfinity)
                {
                    Length[1] = rate[1] * rate[1] / radius[1];
                }
                else if (Length[1] != double.PositiveInfinity && rate[1] == double.PositiveInfinity)
                {
                    rate[1] = Math.Sqrt(Length[1] * radius[1]);
                }
                #endregion
            }
            else
            {

                // ECCE needs both radii and both spiral lengths; the parameters are always derived
                // as sqrt(L·R), so any A or A2 entered is replaced.
                if (radius[0] == double.PositiveInfinity || radius[1] == double.PositiveInfinity)
                {
                    message = String.Format(TortaTix.TortaTixStringTable.BothRadiiRequired, this.Name);
                    return null;
                }
                if (Length[0] == double.PositiveInfinity || Length[1] == double.PositiveInfinity)
                {
                    message = String.Format(TortaTix.TortaTixStringTable.BothLengthRequired, this.Name);
                    return null;
                }
                rate[0] = Math.Sqrt(Length[0] * radius[0]);
                rate[1] = Math.Sqrt(Length[1] * radius[1]);
            }
            #endregion
            // Reorders the data so that index 0 holds the larger radius, and the solution below
            // works in that order. bSwap records the swap so the results can be turned back.
            bool bSwap = false;
            if (radius[0] < radius[1])
            {
                double doubleTemp;
                doubleTemp = rate[0];
                rate[0] = rate[1];
                rate[1] = doubleTemp;

                doubleTemp = Length[0];
                Length[0] = Length[1];
                Length[1] = doubleTemp;

                doubleTemp = radius[0];
                radius[0] = radius[1];
                radius[1] = doubleTemp;

                doubleTemp = centralAngle[0];
                centralAngle[0] = centralAngle[1];
                centralAngle[1] = doubleTemp;

                doubleTemp = internalTangent[0];
                internalTangent[0] = internalTangent[1];
                internalTangent[1] = doubleTemp;

                bSwap = true;
            }
            // For ECCE each end spiral is taken off the deflection by L/(2R); for example L = 50
            // and R = 250 remove 0.1 rad. The remaining angle AF goes to a temporary
            // compound-circular phi that holds the sorted values.
            if (this.PihType == TortaTix.PihType.ECCE)
            {
                double P1L = Length[0] / (2 * radius[0]);
                double P2L = Length[1] / (2 * radius[1]);
                CPAngle AF = new CPAngle(this.DeflectionAngle);

                AF -= (P1L + P2L);
                CPPhiCompoundCircular tempECCEPih = new CPPhiCompoundCircular(this.HAlignment);
                tempECCEPih.Radius = radius[0];
                tempECCEPih.Tangent = internalTangent[0];
                tempECCEPih.CentralAngle.Radian = centralAngle[0];
                tempECCEPih.Radius2 = radius[1];
                tempECCEPih.Tangent2 = internalTangent[1];
                tempECCEPih.CentralAngle2.Radian = centralAngle[1];

                // The arrays are passed along with AF; a false result makes Calculate return null
                // with whatever message that call left.
                if (!tempECCEPih.CalculateValues(AF, ref message, centralAngle, internalTangent, radius))
                {
                    return null;
                }

            }

            CPClothoid circleClone1 = null;

            double P1, X01, Y01;
            // Each end gets a clothoid built from its parameter and radius, whose Theta, X0 and Y0
            // feed the tangent solution. With no spiral, that end uses Theta 0, X0 0 and Y0 equal
            // to the radius.
            if (rate[0] != double.PositiveInfinity)
            {
                circleClone1 = new CPClothoid(rate[0], radius[0]);
                P1 = circleClone1.Theta;
                X01 = circleClone1.X0;
                Y01 = circleClone1.Y0;

            }
            else
            {
                P1 = 0;
                X01 = 0;
                Y01 = radius[0];
            }

            CPClothoid circleClone2 = null;

            double P2, X02, Y02;
            if (rate[1] != double.PositiveInfinity)
            {
                circleClone2 = new CPClothoid(rate[1], radius[1]);
                P2 = circleClone2.Theta;
                X02 = circleClone2.X0;
                Y02 = circleClone2.Y0;
            }
            else
            {
                P2 = 0;
                X02 = 0;
                Y02 = radius[1];
            }

            CPClothoid circleCloneMiddle = null;
            CPClothoid circleClone3 = null;
            double P3, X03, Y03, X04, Y04, P4;
            // The middle spiral is handled as two clothoids of parameter Ai, one on each radius,
            // and P3 − P4 is the part of the deflection it takes in the closure below.
            if (this.PihType == TortaTix.PihType.CompoundRounded)
            {
                circleCloneMiddle = new CPClothoid(this.Ai, radius[0]);
                P4 = circleCloneMiddle.Theta;
                X03 = circleCloneMiddle.X0;
                Y03 = circleCloneMiddle.Y0;

                circleClone3 = new CPClothoid(this.Ai, radius[1]);
                P3 = circleClone3.Theta;
                X04 = circleClone3.X0;
                Y04 = circleClone3.Y0;

                // The missing central angle closes the deflection: Δ = P1 + Δ1 + (P3 − P4) + Δ2 +
                // P2. For example Δ = 1.0, P1 = P2 = 0.1, P3 − P4 = 0.05 and Δ2 = 0.3 give Δ1 =
                // 0.45. A negative angle means the other parts already exceed the deflection.
                if (centralAngle[0] == double.PositiveInfinity)
                {
                    centralAngle[0] = this.DeflectionAngle.Radian - P1 - P2 - centralAngle[1] - (P3 - P4);
                }
                else if (centralAngle[1] == double.PositiveInfinity)
                {
                    centralAngle[1] = this.DeflectionAngle.Radian - P1 - P2 - centralAngle[0] - (P3 - P4);
                }
                if (centralAngle[0] < 0 || centralAngle[1] < 0)
                {
                    message = String.Format(TortaTix.TortaTixStringTable.InvalidData, this.Name);
                    return null;
                }
            }
            else
            {
                // ECCE has no middle spiral, so both circles keep plain offsets, with no turn and
                // Y0 equal to each radius.
                P4 = 0;
                Y03 = radius[0];
                X03 = 0;
                P3 = 0;
                Y04 = radius[1];
                X04 = 0;
            }

            // Y03 − Y04 is the divisor inside the Atan below, so equal values end the calculation
            // here.
            if (Y03 - Y04 == 0)
            {
                message = String.Format(TortaTix.TortaTixStringTable.InvalidData, this.Name);
                return null;
            }

            // zTemp is the distance between (X03, Y03) and (X04, Y04), and AWZ1 is the absolute
            // angle of that offset. ZCurveAngle is the deflection minus AWZ1 and minus P1 + Δ1 −
            // P4, and dDeltaX and dDeltaY are the offset's components along that direction.
            double zTemp = Math.Sqrt((X04 - X03) * (X04 - X03) + (Y03 - Y04) * (Y03 - Y04));
            double AWZ1 = Math.Abs(Math.Atan((X04 - X03) / (Y03 - Y04)));
            double H_ModuleAngle = P1 + centralAngle[0] - P4;
            double ZCurveAngle = this.DeflectionAngle.Radian - AWZ1 - H_ModuleAngle;
            double dDeltaX = zTemp * Math.Cos(ZCurveAngle);
            double dDeltaY = zTemp * Math.Sin(ZCurveAngle);

            // A zero here is rejected as an invalid deflection before the tangent angle is
            // computed.
            if (Y01 - Math.Cos(this.DeflectionAngle.Radian) == 0)
            {
                message = string.Format(TortaTixStringTable.InvalidDeflection, this.Name);
                return null;
            }

            // TABP_AWZ is the share of the deflection on the first side, found from Y01 and from
            // Y02 shifted by dDeltaX; AWZ is the rest.
            double TABP_AWZ = Math.Atan(((Y02 + dDeltaX) / Y01 - Math.Cos(this.DeflectionAngle.Radian)) / Math.Sin(this.DeflectionAngle.Radian));

            double AWZ = this.DeflectionAngle.Radian - TABP_AWZ;

            // Each tangent is the clothoid's X0 plus its shifted Y0 times the tangent of that
            // side's angle. For example Y01 = 200, TABP_AWZ = 0.5 and X01 = 50 give about 200 ·
            // 0.546 + 50 = 159.3. The outgoing side also subtracts dDeltaY.
            this.IncomingTangent = Y01 * Math.Tan(TABP_AWZ) + X01;
            this.OutgoingTangent = (Y02 + dDeltaX) * Math.Tan(AWZ) + X02 - dDeltaY;

            // A zero or negative tangent on either side rejects the data.
            if (this.IncomingTangent <= 0 || this.OutgoingTangent <= 0)
            {
                message = String.Format(TortaTix.TortaTixStringTable.InvalidData, this.Name);
                return null;
            }
            // Even when both central angles were given, the turns of all parts must add up to the
            // deflection within this fixed tolerance in radians.
            if (Math.Abs(P1 + centralAngle[0] + (P3 - P4) + centralAngle[1] + P2 - this.DeflectionAngle.Radian) > 4.848136995860841e-06)
            {
                message = String.Format(TortaTix.TortaTixStringTable.InvalidData, this.Name);
                return null;
            }

            // Puts the values back in first-circle, second-circle order. The tangents swap too,
            // because they were solved with the sides reversed.
            if (bSwap)
            {
                double doubleTemp;
                doubleTemp = rate[0];
                rate[0] = rate[1];
                rate[1] = doubleTemp;

                doubleTemp = Length[0];
                Length[0] = Length[1];
                Length[1] = doubleTemp;

                doubleTemp = radius[0];
                radius[0] = radius[1];
                radius[1] = doubleTemp;

                doubleTemp = centralAngle[0];
                centralAngle[0] = centralAngle[1];
                centralAngle[1] = doubleTemp;

                doubleTemp = this.IncomingTangent;
                this.IncomingTangent = this.OutgoingTangent;
                this.OutgoingTangent = doubleTemp;
            }

            #region Create Curves
            //Declare needed variables
            CPCurveHSpiral spiral;
            CPCurveHCircular simpleCurve;
            CurveHSense curveSense = this.CurveSense;
            // The curves are chained, each starting at the end point and outgoing azimuth of the
            // one before. The first starts IncomingTangent back from the phi, along the line from
            // the previous phi.
            CPCurveHCollection curveList = new CPCurveHCollection(this.HAlignment);
            CPAzimuth tempAzimuth = new CPAzimuth(previousPhi.Position, this.Position);
            CPPoint3D tempPoint = new CPPoint3D(this.Position, tempAzimuth.Radian, -this.IncomingTangent);

            //Incoming Spiral
            if (rate[0] != double.PositiveInfinity)
            {
                // The entry spiral is added only when its parameter exists, and Pih links each
                // curve back to this phi.
                spiral = new CPCurveHSpiral(CurveHType.IncomingSpiral, tempPoint, tempAzimuth, curveSense, radius[0], rate[0], this.HAlignment);
                tempPoint = spiral.EndPoint;
                tempAzimuth = spiral.OutgoingAzimuth;
                spiral.Pih = this;
                curveList.Add(spiral);
            }

            //First Circular
            simpleCurve = new CPCurveHCircular(tempPoint, tempAzimuth.Radian, curveSense, radius[0], centralAngle[0], this.HAlignment);
            simpleCurve.Pih = this;
            tempAzimuth = simpleCurve.OutgoingAzimuth;
            tempPoint = simpleCurve.EndPoint;
            curveList.Add(simpleCurve);

            if (this.PihType == TortaTix.PihType.CompoundRounded)
            {
                //Middle Spiral
                double middleTheta = circleCloneMiddle.L;
                // The middle spiral is built toward the smaller radius: Incoming with radius[1]
                // when the first circle is larger, otherwise Outgoing with radius[0]. middleTheta
                // is the L of the clothoid built on radius[0].
                if (radius[0] > radius[1])
                {
                    spiral = new CPCurveHSpiral(tempPoint, tempAzimuth, ClothoidType.Incoming, curveSense, radius[1], Ai, middleTheta, this.HAlignment);
                }
                else
                {
                    spiral = new CPCurveHSpiral(tempPoint, tempAzimuth, ClothoidType.Outgoing, curveSense, radius[0], Ai, middleTheta, this.HAlignment);   
                }
                spiral.Pih = this;
                tempAzimuth = spiral.OutgoingAzimuth;
                tempPoint = spiral.EndPoint;
                curveList.Add(spiral);
            }            

            //Second Circular
            simpleCurve = new CPCurveHCircular(tempPoint, tempAzimuth.Radian, curveSense, radius[1], centralAngle[1], this.HAlignment);
            // For a compound the second circle continues from the middle spiral's end; for ECCE it
            // continues straight from the first circle.
            simpleCurve.Pih = this;
            tempAzimuth = simpleCurve.OutgoingAzimuth;
            tempPoint = simpleCurve.EndPoint;
            curveList.Add(simpleCurve);

            //Outgoing Spiral
            if (rate[1] != double.PositiveInfinity)
            {
                // The exit spiral comes last and is present only when it has a parameter, so its
                // end point is not carried forward.
                spiral = new CPCurveHSpiral(CurveHType.OutgoingSpiral, tempPoint, tempAzimuth, curveSense, radius[1], rate[1], this.HAlignment);
                spiral.Pih = this;
                curveList.Add(spiral);
            }

            // The list is in travel order: optional entry spiral, first circle, middle spiral for
            // a compound, second circle, optional exit spiral.
            return curveList;
            #endregion
        }

        /// <summary>
        ///     Initializes the propeties
        /// </summary>
        protected void InitilizeProperties()
        {
            // Every numeric input starts at PositiveInfinity and each angle at a new CPAngle, the
            // state that Calculate and IsValid read as not given.
            this.Radius = double.PositiveInfinity;
            this.Length = double.PositiveInfinity;
            this.A = double.PositiveInfinity;
            this.Tangent = double.PositiveInfinity;
            this.CentralAngle = new CPAngle();
            this.Ai = double.PositiveInfinity;
            this.Radius2 = double.PositiveInfinity;
            this.Length2 = double.PositiveInfinity;
            this.A2 = double.PositiveInfinity;
            this.Tangent2 = double.PositiveInfinity;
            this.CentralAngle2 = new CPAngle();
        }

        /// <summary>
        ///     Checks if the data is valid
        /// </summary>
        /// <returns>True case data is valid</returns>
        public override bool IsValid()
        {
            // Each circle needs at least one of radius, length, parameter, tangent or central
            // angle to be positive and finite, or the data is invalid. Whether the given values
            // are enough is left to Calculate.
            if (this.Radius <= 0 || this.Radius == double.PositiveInfinity)
            {
                if (this.Length <= 0 || this.Length == double.PositiveInfinity)
                {
                    if (this.A <= 0 || this.A == double.PositiveInfinity)
                    {
                        if (this.Tangent <= 0 || this.Tangent == double.PositiveInfinity)
                        {
                            if (this.CentralAngle.Radian <= 0 || this.CentralAngle.Radian == double.PositiveInfinity)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            // The same rule applies to the second circle's five values.
            if (this.Radius2 <= 0 || this.Radius2 == double.PositiveInfinity)
            {
                if (this.Length2 <= 0 || this.Length2 == double.PositiveInfinity)
                {
                    if (this.A2 <= 0 || this.A2 == double.PositiveInfinity)
                    {
                        if (this.Tangent2 <= 0 || this.Tangent2 == double.PositiveInfinity)
                        {
                            if (this.CentralAngle2.Radian <= 0 || this.CentralAngle2.Radian == double.PositiveInfinity)
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            if (this.PihType == TortaTix.PihType.CompoundRounded)
            {
                if (this.Ai <= 0 || this.Ai == double.PositiveInfinity)
                {
                    return false;
                }
            }
            return base.IsValid();
        }

        /// <summary>
        ///     Calculate lenght if rate is registered
        /// </summary>
        /// <param name="errorMsg"></param>
        /// <returns></returns>
        public bool CalculateLengthValues(ref string errorMsg)
        {
            // If both lengths are present, nothing is done. Otherwise each missing length comes
            // from L = A²/R when A and R are both given; for example A = 100 and R = 200 give L =
            // 50.
            if (this.Length != double.PositiveInfinity && this.Length2 != double.PositiveInfinity)
            {
                return true;
            }
            if (Length == double.PositiveInfinity && this.A != double.PositiveInfinity && this.A != 0 && this.Radius != double.PositiveInfinity && this.Radius != 0)
            {
                this.Length = this.A * this.A / this.Radius;
            }
            if (Length2 == double.PositiveInfinity && this.A2 != double.PositiveInfinity && this.A2 != 0 && this.Radius2 != double.PositiveInfinity && this.Radius2 != 0)
            {
                this.Length2 = this.A2 * this.A2 / this.Radius2;
            }
            errorMsg = "";
            // This succeeds only when both lengths are known after the derivation; a side missing
            // A or R keeps PositiveInfinity and yields IncompleteData.
            if (this.Length != double.PositiveInfinity && this.Length2 != double.PositiveInfinity)
            {
                return true;
            }
            else
            {
                errorMsg = TortaTix.TortaTixStringTable.IncompleteData;
                return false;
            }
        }

        /// <summary>
        ///     Reads the data from a stream
        /// </summary>
        /// <param name="binStream">BinaryReader</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // Reads in the same order SerializeOut writes: base data, the first circle's values,
            // the second circle's, then Ai last. Changing one method without the other breaks
            // stored data.
            base.SerializeIn(binStream);
            this.Radius = binStream.ReadDouble();
            this.Length = binStream.ReadDouble();
            this.A = binStream.ReadDouble();
            this.Tangent = binStream.ReadDouble();
            this.CentralAngle.SerializeIn(binStream);
            this.Radius2 = binStream.ReadDouble();
            this.Length2 = binStream.ReadDouble();
            this.A2 = binStream.ReadDouble();
            this.Tangent2 = binStream.ReadDouble();
            this.CentralAngle2.SerializeIn(binStream);
            this.Ai = binStream.ReadDouble();
        }

        /// <summary>
        ///     Writes the data into a stream to be saved
        /// </summary>
        /// <param name="binStream">BinaryWriter</param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // The field order must mirror SerializeIn exactly.
            base.SerializeOut(binStream);
            binStream.Write(this.Radius);
            binStream.Write(this.Length);
            binStream.Write(this.A);
            binStream.Write(this.Tangent);
            this.CentralAngle.SerializeOut(binStream);
            binStream.Write(this.Radius2);
            binStream.Write(this.Length2);
            binStream.Write(this.A2);
            binStream.Write(this.Tangent2);
            this.CentralAngle2.SerializeOut(binStream);
            binStream.Write(this.Ai);
        }
        #endregion
    }
}

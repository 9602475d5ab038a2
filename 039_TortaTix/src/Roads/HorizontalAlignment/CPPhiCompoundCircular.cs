/*
 * Models an alignment vertex whose turn is made by two circular arcs of the same sense placed back
 * to back, each with its own radius, tangent length and central angle. An unknown input is held as
 * PositiveInfinity. CalculateValues takes whichever known values match one of its cases and solves
 * the rest from the compound-curve relations into working arrays. Calculate uses those arrays and
 * the neighbouring vertices to place the two CPCurveHCircular arcs. IsValid checks that a
 * supported combination of inputs is present, and SerializeIn/SerializeOut stream the six values
 * in a fixed order.
 */
namespace TortaTix.Roads.HorizontalAlignment
{
    using TortaTix.General;
    using TortaTix.Point;
    using System;
    using System.IO;

    public class CPPhiCompoundCircular : CPPhi
    {
        /// <summary>
        /// Radius, Tangent and CentralAngle describe the first arc and the members ending in 2
        /// describe the second; any of them may be PositiveInfinity, meaning not given.
        /// </summary>
        public double Radius { get; set; }
        public double Tangent { get; set; }
        public CPAngle CentralAngle { get; set; }
        public double Radius2 { get; set; }
        public double Tangent2 { get; set; }
        public CPAngle CentralAngle2 { get; set; }

        public CPPhiCompoundCircular(CPHAlignment alignment) :
            base(PihType.CompoundCircular, alignment)
        {
            InitializeProperties();
        }
        
        public CPPhiCompoundCircular(CPPoint3D position, CPHAlignment alignment, string name = "") :
            base(PihType.CompoundCircular, position, alignment, name)
        {
            InitializeProperties();
        }        
        
        /// <summary>
        /// Copies every value, and creates new CPAngle objects for the central angles instead of
        /// sharing the source's instances.
        /// </summary>
        public CPPhiCompoundCircular(CPPhiCompoundCircular phi) :
            base(phi)
        {
            Radius = phi.Radius;
            Tangent = phi.Tangent;
            CentralAngle = new CPAngle(phi.CentralAngle);
            Radius2 = phi.Radius2;
            Tangent2 = phi.Tangent2;
            CentralAngle2 = new CPAngle(phi.CentralAngle2);
        }

        /// <summary>
        /// Rebuilds a vertex from two existing arcs: it takes over their radii and central angles,
        /// and places the vertex where the first arc's incoming line meets the second arc's
        /// outgoing line; Tangent and Tangent2 stay at PositiveInfinity.
        /// </summary>
        public CPPhiCompoundCircular(CPCurveHCircular firstCurve, CPCurveHCircular secondCurve, CPHAlignment alignment) :
            this(alignment)
        {
            Radius = firstCurve.Radius;
            CentralAngle = new CPAngle(firstCurve.CentralAngle.Radian);

            Radius2 = secondCurve.Radius;
            CentralAngle2 = new CPAngle(secondCurve.CentralAngle.Radian);

            CurveSense = firstCurve.CurveSense;            
            // A compound curve turns through the sum of its two central angles.
            DeflectionAngle = new CPAngle(CentralAngle + CentralAngle2);

            double xNew = 0;
            double yNew = 0;

            // The second line is traced backwards from the second arc's end, which is why the
            // counter azimuth is used; the intersection is written into xNew and yNew.
            CPIntersections.LinexLineIntersection(firstCurve.StartPoint.X, firstCurve.StartPoint.Y, 
                firstCurve.IncomingAzimuth.Radian, secondCurve.EndPoint.X, secondCurve.EndPoint.Y,                 
                secondCurve.OutgoingAzimuth.CounterAzimuth().Radian, ref xNew, ref yNew);

            X = xNew;
            Y = yNew;

            // The tangent lengths are the distances from the new vertex to the first arc's start
            // and to the second arc's end.
            IncomingTangent = Position.GetDistance(firstCurve.StartPoint);
            OutgoingTangent = Position.GetDistance(secondCurve.EndPoint);
        }

        /// <summary>
        /// The central angles start at PositiveInfinity, like the other values. CalculateValues
        /// and IsValid test them against PositiveInfinity and IsValid() respectively.
        /// </summary>
        private void InitializeProperties()
        {
            Radius = Double.PositiveInfinity;
            Tangent = Double.PositiveInfinity;
            CentralAngle = new CPAngle(Double.PositiveInfinity);
            Radius2 = Double.PositiveInfinity;
            Tangent2 = Double.PositiveInfinity;
            CentralAngle2 = new CPAngle(Double.PositiveInfinity);
        }

        /// <summary>
        /// Lays out the two arcs between previousPhi and nextPhi; both must be non-null because
        /// their positions are read at once. Curve sense and deflection come from the neighbours,
        /// CalculateValues solves the missing values, and the arcs are then placed one after the
        /// other. Returns null with message set when the values cannot be solved or any result is
        /// negative.
        /// </summary>
        public override CPCurveHCollection Calculate(CPPhi previousPhi, CPPhi nextPhi, ref string message)
        {            
            CurveSense = CalculateCurveSense(previousPhi.Position, nextPhi.Position);
            DeflectionAngle = new CPAngle(CalculateDeflectionAngle(previousPhi.Position, nextPhi.Position));

            double[] dAC = new double[2];
            double[] dTg = new double[2];
            double[] dR = new double[2];

            if (!CalculateValues(DeflectionAngle, ref message, dAC, dTg, dR))
            {
                return null;
            }
            // A negative angle, tangent or radius means the inputs do not fit this deflection, so
            // no arcs are built.
            if (dAC[0] < 0 || dAC[1] < 0 || dTg[0] < 0 || dTg[1] < 0 || dR[0] < 0 || dR[1] < 0)
            {
	            message = String.Format(TortaTixStringTable.InvalidData, Name);                
                return null;
            }

            // CPPhiPoint.Calculate reads these lengths from its neighbours to end its straight
            // tangents.
            IncomingTangent = dTg[0];
            OutgoingTangent = dTg[1];

            CPAzimuth firstAzimuth = new CPAzimuth(previousPhi.Position, Position);
			// The distance is negated so that the first arc's start lies dTg[0] back from the
			// vertex, toward the previous one.
			CPPoint3D tangentPoint1 = new CPPoint3D(Position, firstAzimuth.Radian, -dTg[0]);
			CPCurveHCircular firstCurve = new CPCurveHCircular(tangentPoint1, firstAzimuth.Radian, CurveSense, dR[0], dAC[0], HAlignment);
            firstCurve.Pih = this;
            // Azimuth from the first arc's centre to its start; rotating it through the first
            // central angle gives the direction from the centre to the point where the two arcs
            // meet.
            CPAzimuth secondAzimuth = new CPAzimuth(firstCurve.Arc.Center, tangentPoint1);

            // For a right-hand turn both azimuths are increased by dAC[0], and for a left-hand
            // turn they are decreased; firstAzimuth then becomes the heading at the end of the
            // first arc, which the second arc must start with to stay tangent.
            if (CurveSense == CurveHSense.Right)
            {
                secondAzimuth += dAC[0];
                firstAzimuth += dAC[0];
            }
            else
            {
                secondAzimuth -= dAC[0];
                firstAzimuth -= dAC[0];
            }            
            // The meeting point lies on the first arc's circle, dR[0] from its centre along the
            // rotated azimuth.
            CPPoint3D tangentPoint2 = new CPPoint3D(firstCurve.Arc.Center, secondAzimuth.Radian, dR[0]);
            // The second arc starts at the meeting point with the first arc's end heading, the
            // same sense, and the second radius and angle.
            CPCurveHCircular secondCurve = new CPCurveHCircular(tangentPoint2, firstAzimuth.Radian, CurveSense, dR[1], dAC[1], HAlignment);
            secondCurve.Pih = this;

            return new CPCurveHCollection(HAlignment) { firstCurve, secondCurve };
        }

        /// <summary>
        /// Fills dAC (central angles), dTg (tangent lengths) and dR (radii) for the two arcs from
        /// the given inputs and deflectionAngle, and returns false with message set when the data
        /// cannot be solved. Inside each branch the arrays are kept in sorted order, by radius or
        /// by tangent length, so one set of formulas serves both arrangements; isChanged records
        /// when the first arc landed at index 1. If no branch matches, the arrays keep their
        /// incoming values and true is returned.
        /// </summary>
        public bool CalculateValues(CPAngle deflectionAngle, ref string message, double[] dAC, double[] dTg, double[] dR)
        {
            bool isChanged = false;

            // Both radii known: index 0 takes the smaller radius, and each other given value is
            // put at the index of the arc it belongs to.
            if (Radius != System.Double.PositiveInfinity && Radius2 != System.Double.PositiveInfinity)
            {
                if (Radius <= Radius2)
                {
                    dR[0] = Radius;
                    dR[1] = Radius2;
                }
                else
                {
                    dR[0] = Radius2;
                    dR[1] = Radius;
                    isChanged = true;
                }
                // dDelta, the difference between the radii, is not negative here because of that
                // ordering.
                double dDelta = dR[1] - dR[0];

                if (CentralAngle.Radian != System.Double.PositiveInfinity && CentralAngle2.Radian != System.Double.PositiveInfinity)
                {
                    if (Radius <= Radius2)
                    {
                        dAC[0] = CentralAngle.Radian;
                        dAC[1] = CentralAngle2.Radian;
                    }
                    else
                    {
                        dAC[0] = CentralAngle2.Radian;
                        dAC[1] = CentralAngle.Radian;
                    }
                }
                else if (CentralAngle.Radian != System.Double.PositiveInfinity && CentralAngle2.Radian == System.Double.PositiveInfinity)
                {
                    // Only CentralAngle given: it goes to the index of Radius, and the other angle
                    // is whatever remains of the deflection.
                    if (Radius <= Radius2)
                    {
                        dAC[0] = CentralAngle.Radian;
                        dAC[1] = deflectionAngle.Radian - dAC[0];
                    }
                    else
                    {
                        dAC[1] = CentralAngle.Radian;
                        dAC[0] = deflectionAngle.Radian - dAC[1];
                    }
                }
                else if (CentralAngle.Radian == System.Double.PositiveInfinity && CentralAngle2.Radian != System.Double.PositiveInfinity)
                {
                    if (Radius <= Radius2)
                    {
                        dAC[1] = CentralAngle2.Radian;
                        dAC[0] = deflectionAngle.Radian - dAC[1];
                    }
                    else
                    {
                        dAC[0] = CentralAngle2.Radian;
                        dAC[1] = deflectionAngle.Radian - dAC[0];
                    }
                }

                // Once the angles are fixed the tangents follow directly; if neither angle was
                // given, a tangent is used to find them instead.
                if (CentralAngle.Radian != System.Double.PositiveInfinity || CentralAngle2.Radian != System.Double.PositiveInfinity)
                {
                    // The two angles must add up to the deflection within a fixed tolerance of
                    // about 4.85e-6 radians; otherwise the data are inconsistent and
                    // InvalidDeflection is reported.
                    if (Math.Abs(deflectionAngle.Radian - dAC[0] - dAC[1]) > 4.848136995860841e-06)
                    {
                        message = String.Format(TortaTixStringTable.InvalidDeflection, Name);
                        return false;
                    }
                    // Worked example: deflection 90°, dR = {100, 200} and dAC = {45°, 45°} give
                    // dDelta = 100, vers 90° = 1, sin 90° = 1 and vers 45° ≈ 0.2929, so dTg[0] =
                    // 100 + 29.29 = 129.29 and dTg[1] = 200 − 29.29 = 170.71.
                    dTg[0] = (dR[0] * Vers(deflectionAngle.Radian) + dDelta * Vers(dAC[1])) / Math.Sin(deflectionAngle.Radian);
                    dTg[1] = (dR[1] * Vers(deflectionAngle.Radian) - dDelta * Vers(dAC[0])) / Math.Sin(deflectionAngle.Radian);
                }
                else if (Tangent != System.Double.PositiveInfinity)
                {
                    // Tangent given without angles: here the first arc is the sharper one, so
                    // Tangent belongs at index 0.
                    if (Radius <= Radius2)
                    {
                        dTg[0] = Tangent;
						// dAlpha2 is the cosine of the flatter arc's angle, found by solving the
						// dTg[0] formula for Vers(dAC[1]); with the worked example's numbers, 1 −
						// (129.29 − 100) / 100 = 0.7071, so dAC[1] = 45°.
						double dAlpha2 = 1 - (dTg[0] * Math.Sin(deflectionAngle.Radian) - dR[0] * Vers(deflectionAngle.Radian)) / dDelta;
                        // A value outside [-1, 1] means that no angle fits the given tangent, so
                        // Acos is not attempted.
                        if (Math.Abs(dAlpha2) > 1.0)
                        {
                            message = String.Format(TortaTixStringTable.InvalidData, Name);
                            return false;
                        }
                        dAC[1] = Math.Acos(dAlpha2);
                        dAC[0] = deflectionAngle.Radian - dAC[1];
                        dTg[1] = (dR[1] * Vers(deflectionAngle.Radian) - dDelta * Vers(dAC[0])) / Math.Sin(deflectionAngle.Radian);
                    }
                    else
                    {
                        // Here the first arc is the flatter one, so Tangent belongs at index 1 and
                        // the sharper arc's angle is recovered instead; this mirrors the branch
                        // above.
                        dTg[1] = Tangent;
                        double dAlpha1 = 1 - (dR[1] * Vers(deflectionAngle.Radian) - dTg[1] * Math.Sin(deflectionAngle.Radian)) / dDelta;
                        if (Math.Abs(dAlpha1) > 1.0)
                        {							
                            message = String.Format(TortaTixStringTable.InvalidData, Name);
                            return false;
                        }
                        dAC[0] = Math.Acos(dAlpha1);
                        dAC[1] = deflectionAngle.Radian - dAC[0];
                        dTg[0] = (dR[0] * Vers(deflectionAngle.Radian) + dDelta * Vers(dAC[1])) / Math.Sin(deflectionAngle.Radian);
                    }
                }
                else if (Tangent2 != System.Double.PositiveInfinity)
                {
                    // Tangent2 goes to the index of the second arc's radius: index 1 when that arc
                    // is the flatter one, index 0 otherwise.
                    if (Radius <= Radius2)
                    {
                        dTg[1] = Tangent2;
                        double dAlpha1 = 1 - (dR[1] * Vers(deflectionAngle.Radian) - dTg[1] * Math.Sin(deflectionAngle.Radian)) / dDelta;
                        if (Math.Abs(dAlpha1) > 1.0)
                        {
                            message = String.Format(TortaTixStringTable.InvalidData, Name);
                            return false;
                        }
                        dAC[0] = Math.Acos(dAlpha1);
                        dAC[1] = deflectionAngle.Radian - dAC[0];
                        dTg[0] = (dR[0] * Vers(deflectionAngle.Radian) + dDelta * Vers(dAC[1])) / Math.Sin(deflectionAngle.Radian);
                    }
                    else
                    {
                        dTg[0] = Tangent2;
                        double dAlpha2 = 1 - (dTg[0] * Math.Sin(deflectionAngle.Radian) - dR[0] * Vers(deflectionAngle.Radian)) / dDelta;
                        if (Math.Abs(dAlpha2) > 1.0)
                        {
                            message = String.Format(TortaTixStringTable.InvalidData, Name);
							return false;
                        }
                        dAC[1] = Math.Acos(dAlpha2);
                        dAC[0] = deflectionAngle.Radian - dAC[1];
                        dTg[1] = (dR[1] * Vers(deflectionAngle.Radian) - dDelta * Vers(dAC[0])) / Math.Sin(deflectionAngle.Radian);
                    }
                }
            }
            else if (Tangent != System.Double.PositiveInfinity && Tangent2 != System.Double.PositiveInfinity)
            {
                // With both tangents known, the working values are ordered by tangent length
                // instead: index 0 holds the shorter tangent, and isChanged records that the first
                // arc's values sit at index 1.
                if (Tangent <= Tangent2)
                {
                    dTg[0] = Tangent;
                    dTg[1] = Tangent2;
                }
                else
                {
                    dTg[0] = Tangent2;
                    dTg[1] = Tangent;
                    isChanged = true;
                }
                // A known radius is stored at the index of its own arc's tangent; the angles and
                // the other radius then follow from it.
                if (Radius != System.Double.PositiveInfinity)
                {                                        
                    if (Tangent <= Tangent2)
                    {
                        dR[0] = Radius;                        
                        // Example with deflection 90°, dTg = {129.29, 170.71} and dR[0] = 100:
                        // (129.29 − 100) / (170.71 + 0 − 100) = 0.4142 = tan 22.5°, so dAC[1] =
                        // 45°, dAC[0] = 45°, and the radius line below gives dR[1] = 100 + 29.29 /
                        // 0.2929 = 200.
                        dAC[1] = 2.0 * Math.Atan((dTg[0] * Math.Sin(deflectionAngle.Radian) - dR[0] * Vers(deflectionAngle.Radian)) / (dTg[1] + dTg[0] * Math.Cos(deflectionAngle.Radian) - dR[0] * Math.Sin(deflectionAngle.Radian)));
                        dAC[0] = deflectionAngle.Radian - dAC[1];
                        dR[1] = dR[0] + (dTg[0] * Math.Sin(deflectionAngle.Radian) - dR[0] * Vers(deflectionAngle.Radian)) / Vers(dAC[1]);
                    }
                    else
                    {
                        dR[1] = Radius;
                        dAC[0] = 2.0 * Math.Atan((dR[1] * Vers(deflectionAngle.Radian) - dTg[1] * Math.Sin(deflectionAngle.Radian)) / (dR[1] * Math.Sin(deflectionAngle.Radian) - dTg[1] * Math.Cos(deflectionAngle.Radian) - dTg[0]));                        
                        dAC[1] = deflectionAngle.Radian - dAC[0];
                        dR[0] = dR[1] - (dR[1] * Vers(deflectionAngle.Radian) - dTg[1] * Math.Sin(deflectionAngle.Radian)) / Vers(dAC[0]);
                    }
                }
                else if (Radius2 != System.Double.PositiveInfinity)
                {
                    if (Tangent <= Tangent2)
                    {
                        dR[1] = Radius2;
                        dAC[0] = 2.0 * Math.Atan((dR[1] * Vers(deflectionAngle.Radian) - dTg[1] * Math.Sin(deflectionAngle.Radian)) / (dR[1] * Math.Sin(deflectionAngle.Radian) - dTg[1] * Math.Cos(deflectionAngle.Radian) - dTg[0]));
                        dAC[1] = deflectionAngle.Radian - dAC[0];
                        dR[0] = dR[1] - (dR[1] * Vers(deflectionAngle.Radian) - dTg[1] * Math.Sin(deflectionAngle.Radian)) / Vers(dAC[0]);
                    }
                    else
                    {                        
                        dR[0] = Radius2;
                        dAC[1] = 2.0 * Math.Atan((dTg[0] * Math.Sin(deflectionAngle.Radian) - dR[0] * Vers(deflectionAngle.Radian)) / (dTg[1] + dTg[0] * Math.Cos(deflectionAngle.Radian) - dR[0] * Math.Sin(deflectionAngle.Radian)));
                        dAC[0] = deflectionAngle.Radian - dAC[1];
                        dR[1] = dR[0] + (dTg[0] * Math.Sin(deflectionAngle.Radian) - dR[0] * Vers(deflectionAngle.Radian)) / Vers(dAC[1]);
                    }
                }
                else
                {
                    // No radius given: the angles are settled as in the radius branch but ordered
                    // by tangent, and then both radii are solved from the two tangents.
                    if (CentralAngle.Radian != System.Double.PositiveInfinity && CentralAngle2.Radian != System.Double.PositiveInfinity)
                    {
                        if (Tangent <= Tangent2)
                        {
                            dAC[0] = CentralAngle.Radian;
                            dAC[1] = CentralAngle2.Radian;
                        }
                        else
                        {
                            dAC[0] = CentralAngle2.Radian;
                            dAC[1] = CentralAngle.Radian;
                        }
                    }
                    else if (CentralAngle.Radian != System.Double.PositiveInfinity && CentralAngle2.Radian == System.Double.PositiveInfinity)
                    {
                        if (Tangent <= Tangent2)
                        {
                            dAC[0] = CentralAngle.Radian;
                            dAC[1] = deflectionAngle.Radian - dAC[0];
                        }
                        else
                        {
                            dAC[1] = CentralAngle.Radian;
                            dAC[0] = deflectionAngle.Radian - dAC[1];
                        }
                    }
                    else if (CentralAngle.Radian == System.Double.PositiveInfinity && CentralAngle2.Radian != System.Double.PositiveInfinity)
                    {
                        if (Tangent <= Tangent2)
                        {
                            dAC[1] = CentralAngle2.Radian;
                            dAC[0] = deflectionAngle.Radian - dAC[1];
                        }
                        else
                        {
                            dAC[0] = CentralAngle2.Radian;
                            dAC[1] = deflectionAngle.Radian - dAC[0];
                        }
                    }

                    if (Math.Abs(deflectionAngle.Radian - dAC[0] - dAC[1]) > 4.848136995860841e-06)
                    {
                        message = String.Format(TortaTixStringTable.InvalidDeflection, Name);
                        return false;
                    }
                    // dEVal and dOVal solve the two tangent equations for both radii together; the
                    // two expressions share one denominator built from the versines of the
                    // deflection and of the two angles.
                    double dEVal = (dTg[0] * Math.Sin(deflectionAngle.Radian) * (Vers(deflectionAngle.Radian) - Vers(dAC[0])) - dTg[1] * Math.Sin(deflectionAngle.Radian) * Vers(dAC[1])) / (Vers(deflectionAngle.Radian) * (Vers(deflectionAngle.Radian) - Vers(dAC[0]) - Vers(dAC[1])));
                    double dOVal = (dTg[1] * Math.Sin(deflectionAngle.Radian) * (Vers(deflectionAngle.Radian) - Vers(dAC[1])) - dTg[0] * Math.Sin(deflectionAngle.Radian) * Vers(dAC[0])) / (Vers(deflectionAngle.Radian) * (Vers(deflectionAngle.Radian) - Vers(dAC[0]) - Vers(dAC[1])));
                    // The smaller result becomes dR[0], so the radii are ordered by size even
                    // though the tangents were ordered by length; the isChanged swap at the end
                    // still follows the tangent order.
                    if (dEVal < dOVal)
                    {
                        dR[0] = dEVal;
                        dR[1] = dOVal;
                    }
                    else
                    {
                        dR[0] = dOVal;
                        dR[1] = dEVal;
                    }
                }
            }
            else if (Radius != System.Double.PositiveInfinity && Tangent != System.Double.PositiveInfinity && CentralAngle.Radian != System.Double.PositiveInfinity)
            {
                // Radius, Tangent and CentralAngle all describe the first arc, so they go straight
                // into index 0 with no sorting and isChanged stays false; dR[1] is found first
                // because dDelta and then dTg[1] depend on it.
                dR[0] = Radius;
                dTg[0] = Tangent;
                dAC[0] = CentralAngle.Radian;
                dAC[1] = deflectionAngle.Radian - dAC[0];
                dR[1] = dR[0] + (dTg[0] * Math.Sin(deflectionAngle.Radian) - dR[0] * Vers(deflectionAngle.Radian)) / Vers(dAC[1]);
                double dDelta = dR[1] - dR[0];
                dTg[1] = (dR[1] * Vers(deflectionAngle.Radian) - dDelta * Vers(dAC[0])) / Math.Sin(deflectionAngle.Radian);
            }
            else if (Radius2 != System.Double.PositiveInfinity && Tangent2 != System.Double.PositiveInfinity && CentralAngle2.Radian != System.Double.PositiveInfinity)
            {
                // This is the mirror case for the second arc: its values fill index 1 directly,
                // and the first arc's radius is found before its tangent.
                dR[1] = Radius2;
                dTg[1] = Tangent2;
                dAC[1] = CentralAngle2.Radian;
                dAC[0] = deflectionAngle.Radian - dAC[1];
                dR[0] = dR[1] - (dR[1] * Vers(deflectionAngle.Radian) - dTg[1] * Math.Sin(deflectionAngle.Radian)) / Vers(dAC[0]);
                double dDelta = dR[1] - dR[0];
                dTg[0] = (dR[0] * Vers(deflectionAngle.Radian) + dDelta * Vers(dAC[1])) / Math.Sin(deflectionAngle.Radian);
            }

            // Undoes the sorting so that index 0 again refers to the first arc's values and index
            // 1 to the second's, which is the order in which Calculate builds the arcs.
            if (isChanged)
            {
                double dTempVal = dR[0];
                dR[0] = dR[1];
                dR[1] = dTempVal;
                dTempVal = dTg[0];
                dTg[0] = dTg[1];
                dTg[1] = dTempVal;
                dTempVal = dAC[0];
                dAC[0] = dAC[1];
                dAC[1] = dTempVal;
            }

            return true;
        }

        /// <summary>
        /// Versine, 1 − cos; for example Vers(π/2) = 1 and Vers(π/4) ≈ 0.2929.
        /// </summary>
        private double Vers(double angle)
        {
            return (1 - Math.Cos(angle));
        }

        /// <summary>
        /// Resets the six values to PositiveInfinity in place; unlike InitializeProperties it
        /// writes Radian on the existing angle objects, so both objects must already exist.
        /// </summary>
        protected void InitilizeProperties()
        {
            Radius = System.Double.PositiveInfinity;
            Tangent = System.Double.PositiveInfinity;
            CentralAngle.Radian = System.Double.PositiveInfinity;
            Radius2 = System.Double.PositiveInfinity;
            Tangent2 = System.Double.PositiveInfinity;
            CentralAngle2.Radian = System.Double.PositiveInfinity;
        }

        public override string ToString()
        {
            return base.ToString();
        }

        public override bool IsValid()
        {
            bool hasRadius = Radius != System.Double.PositiveInfinity;
            bool hasTangent = Tangent != System.Double.PositiveInfinity;
            bool hasRadius2 = Radius2 != System.Double.PositiveInfinity;
            bool hasTangent2 = Tangent2 != System.Double.PositiveInfinity;

            // Accepts ten combinations of three known values, matching the cases CalculateValues
            // handles, before deferring to the base checks.
            bool isDefined =
                (hasRadius && CentralAngle.IsValid() && hasRadius2) ||
                (hasRadius && hasRadius2 && CentralAngle2.IsValid()) ||
                (hasRadius && hasTangent && hasRadius2) ||
                (hasRadius && hasRadius2 && hasTangent2) ||
                (hasRadius && hasTangent && hasTangent2) ||
                (hasTangent && hasRadius2 && hasTangent2) ||
                (hasTangent && CentralAngle.IsValid() && hasTangent2) ||
                (hasTangent && hasTangent2 && CentralAngle2.IsValid()) ||
                (hasRadius && hasTangent && CentralAngle.IsValid()) ||
                (hasRadius2 && hasTangent2 && CentralAngle2.IsValid());

            if (!isDefined)
            {
                return false;
            }

            return base.IsValid();
        }

        /// <summary>
        /// Reads the fields in the same order SerializeOut writes them, after the base data.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            Radius = binStream.ReadDouble();
            Tangent = binStream.ReadDouble();
            // Angles are read into the existing CPAngle objects, which every constructor creates.
            CentralAngle.SerializeIn(binStream);

            Radius2 = binStream.ReadDouble();
            Tangent2 = binStream.ReadDouble();
            CentralAngle2.SerializeIn(binStream);
        }

        /// <summary>
        /// Any change to this order must also be made in SerializeIn, or stored data will be read
        /// into the wrong fields.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write(Radius);
            binStream.Write(Tangent);
			CentralAngle.SerializeOut(binStream);

            binStream.Write(Radius2);
            binStream.Write(Tangent2);
			CentralAngle2.SerializeOut(binStream);
        }
    }
}

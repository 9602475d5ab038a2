/*
 * Models a transition spiral placed in the plane by a start point, a start azimuth and a turning
 * sense, with its shape held in A, L and R, the trimming offsets L1 and L2, and a lateral offset
 * Delta. Constructors, DefineClothoid and DefClotInterativa turn parameter pairs or point layouts
 * into A, R and L, mostly keeping A·A = R·L, using truncated series plus step-and-bisect searches.
 * Derived properties and GetPointAt, GetAzimuthAt and GetCenterAt compute local coordinates with
 * CalculateXY and rotate them into world coordinates. Projection, tangent, intersection, trim,
 * break and divide operations are built on repeated point evaluations narrowed by bisection.
 * Static helpers size a spiral joining two circles, and SerializeIn/SerializeOut read and write
 * the fields in one fixed order. PositiveInfinity serves throughout as the "not defined" value,
 * and most members test for it before computing.
 */
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TortaTix.BasicObjects
{
    /// <summary>
    /// A clothoid geometry object registered as GeometricType.Clothoid. A new instance holds A, L
    /// and R at PositiveInfinity until a constructor or DefineClothoid solves them, so code that
    /// reads derived values must be prepared for that sentinel.
    /// </summary>
    public class CPClothoid : CPGeomObject
    {
        #region Class properties

        /// <summary>
        /// The constructors that compute a shape keep A·A equal to R·L; for example A 100 with R
        /// 200 gives L 50. Setting A, L or R directly through the property does not recompute the
        /// other two.
        /// </summary>
        public double A { get; set; }
        /// <summary>
        /// Length along the spiral from StartPoint. GetPointAt and GetAzimuthAt reject lengths
        /// beyond it after both are rounded by CPMath.Fix to three places, and Extent, TrimObject
        /// and BreakObject shorten or lengthen the piece by rewriting this value.
        /// </summary>
        public double L { get; set; }
        /// <summary>
        /// Used with L in Theta = L/(2R). Most derived members return PositiveInfinity, or a
        /// default angle or azimuth, while L or R still holds PositiveInfinity.
        /// </summary>
        public double R { get; set; }
        /// <summary>
        /// Length from StartPoint at which the used part begins. Trimming and breaking move this
        /// value instead of StartPoint, so the curve keeps the geometry of the full spiral while
        /// interval searches run over [L1, L - L2].
        /// </summary>
        public double L1 { get; set; }
        /// <summary>
        /// Length cut off at the far end; interval searches treat L - L2 as the last usable length.
        /// The default constructor and DefClotInterativa set it to zero.
        /// </summary>
        public double L2 { get; set; }
        /// <summary>
        /// Lateral offset passed by GetPointAt into CalculateXY, which moves each point along the
        /// local normal; ParallelLength scales L by 1 + Delta/(2R) for the same offset.
        /// </summary>
        public double Delta { get; set; }
        public ClothoidType ClothoidType { get; set; }
        /// <summary>
        /// Left makes GetPointAt place the side offset along Azimuth minus a quarter turn and makes
        /// GetAzimuthAt subtract the turned angle; Right does the opposite in both.
        /// </summary>
        public ClothoidSense ClothoidSense { get; set; }
        /// <summary>
        /// Direction of the tangent at StartPoint; CalculateXY's local x axis is laid along it in
        /// GetPointAt.
        /// </summary>
        public CPAzimuth Azimuth { get; set; }
        /// <summary>
        /// Origin of the local frame; with Delta zero it is also the point returned for length 0.
        /// </summary>
        public CPPoint3D StartPoint { get; set; }

        #endregion

        #region Derived Properties

        /// <summary>
        /// Angle turned by the tangent over the whole length, L/(2R); for L 50 and R 200 that is
        /// 0.125 rad. An undefined L or R, or a zero R, returns PositiveInfinity so callers can
        /// test for it.
        /// </summary>
        public double Theta
        {
            get
            {
                if (L == double.PositiveInfinity || R == double.PositiveInfinity || R == 0)
                    return double.PositiveInfinity;

                return L / (2 * R);
            }
        }

        /// <summary>
        /// Tangent angle at length L1, L1²/(2A²); with A 100 and L1 20 it is 400/20000 = 0.02 rad.
        /// Undefined or zero A gives PositiveInfinity.
        /// </summary>
        public double Theta1
        {
            get
            {
                if (L1 == double.PositiveInfinity || A == double.PositiveInfinity || A == 0)
                    return double.PositiveInfinity;

                return (L1 * L1) / (2 * A * A);
            }
        }

        /// <summary>
        /// Y0 minus R: the sideways position of the end curvature center measured from the start
        /// tangent, less the radius. Infinite whenever Y0 or R is.
        /// </summary>
        public double DeltaR
        {
            get
            {
                double Y0 = this.Y0;

                if (Y0 == double.PositiveInfinity || R == double.PositiveInfinity)
                    return double.PositiveInfinity;

                return Y0 - R;
            }
        }

        /// <summary>
        /// Deflection angle (  S( l ) ex: Spiral S E , R is the deflection angle S E )
        /// mathematically defined as arctan( y / x ) at endpoint, not necessarilly Theta
        /// </summary>
        public CPAngle DeflectionAngle
        {
            get
            {
                // A default CPAngle is returned for undefined input instead of throwing. The angle
                // is atan(y/x) of the end point from CalculateXY with zero offset, so it is the
                // chord's angle from the start tangent.
                CPAngle angle = new CPAngle();
                if (L == double.PositiveInfinity || A == double.PositiveInfinity)
                    return angle;
                double dX, dY;
                CalculateXY(L, A, 0.0, out dX, out dY);

                // A zero y means a zero turn; returning here also avoids the division y/x when
                // both coordinates are zero.
                if (dY == double.PositiveInfinity || dY == 0)
                    return angle;

                angle.Radian = Math.Atan(dY / dX);
                return angle;
            }
        }

        /// <summary>
        /// Theta minus DeflectionAngle, the angle between the chord and the end tangent. Since the
        /// series give y/x close to Theta/3 for small angles, the back angle is then close to two
        /// thirds of Theta.
        /// </summary>
        public CPAngle BackAngle
        {
            get
            {
                CPAngle angle = new CPAngle();
                if (L == double.PositiveInfinity || R == double.PositiveInfinity)
                    return angle;

                angle.Radian = Theta - DeflectionAngle.Radian;

                return angle;
            }
        }

        /// <summary>
        /// Tangent direction at the end: the start Azimuth turned by Theta, subtracted for Left and
        /// added for Right, the same rule GetAzimuthAt applies at length L. A default CPAzimuth
        /// comes back when the start azimuth or the shape is not defined.
        /// </summary>
        public CPAzimuth OutputAzimuth
        {
            get
            {
                CPAzimuth azimuth = new CPAzimuth();

                if (Azimuth.IsValid() && (L != double.PositiveInfinity && R != double.PositiveInfinity))
                {
                    if (ClothoidSense == ClothoidSense.Left)
                    {
                        azimuth.Radian = Azimuth.Radian - Theta;
                    }
                    else
                    {
                        azimuth.Radian = Azimuth.Radian + Theta;
                    }
                }
                return azimuth;
            }
        }

        /// <summary>
        /// Direction from the start to the end point, obtained by turning Azimuth by
        /// DeflectionAngle with the same sign rule as OutputAzimuth.
        /// </summary>
        public CPAzimuth ChordAzimuth
        {
            get
            {
                CPAzimuth azimuth = new CPAzimuth();

                if (Azimuth.IsValid() && (L != double.PositiveInfinity && R != double.PositiveInfinity))
                {
                    if (ClothoidSense == ClothoidSense.Left)
                    {
                        azimuth.Radian = Azimuth.Radian - DeflectionAngle.Radian;
                    }
                    else
                    {
                        azimuth.Radian = Azimuth.Radian + DeflectionAngle.Radian;
                    }
                }
                return azimuth;
            }
        }

        /// <summary>
        /// Radius Spiral at Point S (Initial Point of the spiral)
        /// </summary>
        public double StartRadius
        {
            // Radius of curvature at L1, A²/L1; e.g. A 100 and L1 25 give 400. An L1 of zero is
            // the straight end of the spiral and yields PositiveInfinity.
            get
            {
                double dStartRadius = double.PositiveInfinity;
                if (L == double.PositiveInfinity || R == double.PositiveInfinity || L1 == double.PositiveInfinity)
                    return dStartRadius;

                if (L1 == 0)
                    return dStartRadius;

                return (A * A) / L1;
            }
        }

        /// <summary>
        /// CPMath.Hypot of the local end coordinates from CalculateXY; it stays PositiveInfinity
        /// when the shape or either coordinate is undefined.
        /// </summary>
        public double ChordLength
        {
            get
            {
                double dChord = double.PositiveInfinity;
                if (L != double.PositiveInfinity && R != double.PositiveInfinity)
                {
                    double dX, dY;
                    CalculateXY(L, A, 0.0, out dX, out dY);
                    if (dX != double.PositiveInfinity && dY != double.PositiveInfinity)
                        dChord = CPMath.Hypot(dX, dY);
                }
                return dChord;
            }
        }

        /// <summary>
        /// Function to calculate Tangent Long (long tangent)
        /// </summary>
        /// <remarks>
        /// Tangent Long (longo) is the far segment that goes from entrance spiral to the intersection point.
        /// </remarks>
        public double LongTangent
        {
            // Distance along the start tangent from StartPoint to where the end tangent crosses
            // it: the end rises y above the start tangent, so the crossing lies y/tan(Theta) back
            // from x. Theta of zero makes the tangent zero and the division infinite.
            get
            {
                double dLongTangent = double.PositiveInfinity;
                if (L != double.PositiveInfinity && R != double.PositiveInfinity)
                {
                    double dX, dY;
                    CalculateXY(L, A, 0.0, out dX, out dY);
                    if (dX != double.PositiveInfinity && dY != double.PositiveInfinity)
                        dLongTangent = dX - (dY / Math.Tan(Theta));
                }
                return dLongTangent;
            }
        }

        /// <summary>
        /// Function to calculate Tangent Short (short tangent)
        /// </summary>
        /// <remarks>
        /// Tangent Short is the near segment that goes from entrance spiral to the intersection point.
        /// </remarks>
        public double ShortTangent
        {
            // Distance from the end point back to the tangent crossing along the end tangent: the
            // hypotenuse whose side opposite Theta is the end's offset y, hence y/sin(Theta).
            get
            {
                double dShortTangent = double.PositiveInfinity;
                if (L != double.PositiveInfinity && R != double.PositiveInfinity)
                {
                    double dX, dY;
                    CalculateXY(L, A, 0.0, out dX, out dY);
                    if (dX != double.PositiveInfinity && dY != double.PositiveInfinity)
                        dShortTangent = dY / Math.Sin(Theta);
                }
                return dShortTangent;
            }
        }

        /// <summary>
        /// Function to calculate coordinate X
        /// </summary>
        /// <remarks>
        /// X coordinate on the clothoid.
        /// </remarks>
        public double X
        {
            // Local x of the end point through CalculateX without offset; X0 and Y0 build on this
            // and Y, so they inherit the PositiveInfinity result of an undefined shape.
            get
            {
                if (L != double.PositiveInfinity && R != double.PositiveInfinity)
                    return CalculateX(L, A, 0.0);
                return double.PositiveInfinity;
            }
        }

        /// <summary>
        /// Function to calculate coordinate Y
        /// </summary>
        /// <remarks>
        /// Y coordinate on the clothoid.
        /// </remarks>
        public double Y
        {
            // Local y of the end point through CalculateY without offset. CalculateY also returns
            // PositiveInfinity for a zero length.
            get
            {
                if (L != double.PositiveInfinity && R != double.PositiveInfinity)
                    return CalculateY(L, A, 0.0);
                return double.PositiveInfinity;
            }
        }

        /// <summary>
        /// Function to calculate coordinate X0
        /// </summary>
        /// <remarks>
        /// X coordinate on center of curvature.
        /// </remarks>
        public double X0
        {
            // Moves from the end point back along the end radius: X minus R·sin(Theta) is the x of
            // the end curvature center in the local frame.
            get
            {
                double dX0 = this.X;
                if (dX0 != double.PositiveInfinity)
                    return dX0 - R * Math.Sin(Theta);
                return double.PositiveInfinity;
            }
        }

        /// <summary>
        /// Function to calculate coordinate Y0
        /// </summary>
        /// <remarks>
        /// Y coordinate on center of curvature.
        /// </remarks>
        public double Y0
        {
            // Y plus R·cos(Theta) gives the center's sideways position; DeltaR and Backing
            // subtract R from it.
            get
            {
                double dY0 = Y;
                if (dY0 != double.PositiveInfinity)
                    return dY0 + R * Math.Cos(Theta);
                return double.PositiveInfinity;
            }
        }

        /// <summary>
        /// Cothoid curvature
        /// </summary>
        public double K
        {
            // Depends on A only: 1/(6A²) divided by a fixed constant. There is no infinity test,
            // so an undefined A (PositiveInfinity) makes the result zero.
            get
            {
                return (1.0 / (6.0 * A * A)) / 0.0174532925199433;
            }
        }

        /// <summary>
        /// Spiral total length (parallel)
        /// </summary>
        public double ParallelLength
        {
            // The offset line is longer by the factor 1 + Delta/(2R); for L 50, R 200 and Delta 4
            // that is 50 × 1.01 = 50.5. An undefined shape returns 0.0 here rather than
            // PositiveInfinity.
            get
            {
                if (L != double.PositiveInfinity && R != double.PositiveInfinity)
                {
                    if (Delta != 0)
                        return L * (1 + (Delta / (R + R)));
                    return L;
                }
                else
                    return 0.0;
            }
        }

        /// <summary>
        /// Function to calculate point at the end of Spiral
        /// </summary>
        public CPPoint3D EndPoint
        {
            // Evaluated at the full L, not at L - L2; it is null whenever GetPointAt rejects the
            // placement or shape.
            get { return GetPointAt(L); }
        }

        /// <summary>
        /// Same formula as StartRadius, but only L1 is tested, so an undefined A still flows into
        /// the division.
        /// </summary>
        public double RadiusAtL1
        {
            get
            {
                if (L1 == 0 || L1 == double.PositiveInfinity)
                    return double.PositiveInfinity;
                return (A * A) / L1;
            }
        }

        /// <summary>
        /// With no start trim this returns the StartPoint object itself rather than a new point.
        /// </summary>
        public CPPoint3D PointAtL1
        {
            get
            {
                if (L1 == 0 || L1 == double.PositiveInfinity)
                    return StartPoint;
                return GetPointAt(L1);
            }
        }

        /// <summary>
        /// Center of the circle at the end of the spiral: from EndPoint it steps R along
        /// OutputAzimuth shifted by CPConstants.MPI, minus for Left and plus for Right. GetCenterAt
        /// reads this to learn on which side the centers lie.
        /// </summary>
        public CPPoint3D Center
        {
            get
            {
                CPAzimuth azi;
                if (ClothoidSense == ClothoidSense.Left)
                    azi = new CPAzimuth(OutputAzimuth - CPConstants.MPI);
                else
                    azi = new CPAzimuth(OutputAzimuth + CPConstants.MPI);

                return new CPPoint3D(EndPoint, (double)azi, R);
            }
        }

        /// <summary>
        /// Same value as DeltaR but computed without its infinity checks.
        /// </summary>
        public double Backing
        {
            get
            {
                return Y0 - R;
            }
        }

        /// <summary>
        /// deflexAngLimit is the largest chord deflection the point-based constructor accepts for a
        /// non-outgoing spiral. term1..term3 are the coefficients of the odd series 3φ + term1·φ³ +
        /// term2·φ⁵ + term3·φ⁷ that turns a chord deflection φ into a first estimate of Theta.
        /// </summary>
        private double deflexAngLimit = 0.785398163395;
        private double term1 = 8.0 / 35.0;
        private double term2 = 1376.0 / 13475.0;
        private double term3 = 207488.0 / 3678675.0;

        #endregion

        #region Constructors

        /// <summary>
        /// Builds an undefined spiral: A, L and R at PositiveInfinity, no trim or offset, start at
        /// the origin heading azimuth 0, Incoming and Left. Most other constructors chain here and
        /// then overwrite what they manage to compute.
        /// </summary>
        public CPClothoid()
            : base(GeometricType.Clothoid, 1)
        {
            A = L = R = double.PositiveInfinity;
            L1 = L2 = 0.0;
            Delta = 0.0;
            ClothoidType = ClothoidType.Incoming;
            ClothoidSense = ClothoidSense.Left;
            StartPoint = new CPPoint3D(0, 0, 0);
            Azimuth = new CPAzimuth(0.0);
        }

        /// <summary>
        /// Takes A and the radius and derives L = A²/R, so A 100 with R 200 gives L 50.
        /// Non-positive or infinite input leaves the spiral undefined rather than throwing.
        /// </summary>
        public CPClothoid(double a, double radius)
            : this()
        {
            if (a != double.PositiveInfinity && radius != double.PositiveInfinity && a > 0 && radius > 0)
            {
                A = a;
                R = radius;
                L = A * A / R;
            }
        }

        /// <summary>
        /// Copies every field; StartPoint and Azimuth are built as new objects from the source's
        /// values instead of sharing its references, so Copy, TrimObject and BreakObject can edit
        /// the clone's placement and lengths independently.
        /// </summary>
        public CPClothoid(CPClothoid cloth)
            : base(cloth)
        {
            A = cloth.A;
            R = cloth.R;
            L = cloth.L;
            L1 = cloth.L1;
            L2 = cloth.L2;
            Delta = cloth.Delta;
            ClothoidType = cloth.ClothoidType;
            ClothoidSense = cloth.ClothoidSense;
            StartPoint = new CPPoint3D(cloth.StartPoint);
            Azimuth = new CPAzimuth(cloth.Azimuth);
        }

        /// <summary>
        /// Shape only: DefineClothoid solves A, R and L from the two parameters, and the placement
        /// keeps the defaults of the parameterless constructor.
        /// </summary>
        public CPClothoid(CPClothoidParam theParam1, CPClothoidParam theParam2)
            : this()
        {
            DefineClothoid(theParam1, theParam2);
        }

        /// <summary>
        /// The parameter constructor runs first and solves the shape; the placement, offset, sense
        /// and type set here then replace the defaults that chain left in place.
        /// </summary>
        public CPClothoid(CPPoint3D ptTS, CPAzimuth azimuth, CPClothoidParam param1, CPClothoidParam param2, ClothoidType type, ClothoidSense sense, double delta = 0)
            : this(param1, param2)
        {
            StartPoint = new CPPoint3D(ptTS);
            Azimuth = new CPAzimuth(azimuth);
            Delta = delta;
            ClothoidSense = sense;
            ClothoidType = type;
        }

        /// <summary>
        /// Fits a spiral with the given R and L whose chord leaves startPoint toward endPoint;
        /// endPoint supplies only the direction. A is sqrt(R·L), and the start azimuth is the chord
        /// azimuth turned back by the chord deflection atan(y/x) from Tscheby, added for Left and
        /// subtracted for Right, because GetPointAt places Left points on the minus side of the
        /// tangent.
        /// </summary>
        public CPClothoid(CPPoint3D startPoint, CPPoint3D endPoint, double R, double L, ClothoidSense sense)
            : this()
        {
            this.R = R;
            this.L = L;
            A = Math.Sqrt(R * L);
            StartPoint = new CPPoint3D(startPoint);
            ClothoidType = ClothoidType.Incoming;
            ClothoidSense = sense;
            CPAzimuth azi = new CPAzimuth(startPoint, endPoint);
            double x, y;
            Tscheby(L, A, 0.0, out x, out y);
            double deflectionAngle = Math.Atan(y / x);
            if (sense == ClothoidSense.Left)
                Azimuth = new CPAzimuth(azi + deflectionAngle);
            else
                Azimuth = new CPAzimuth(azi - deflectionAngle);
        }

        /// <summary>
        /// Builds a spiral starting at startPt tangent to the line toward lineEndPt and passing
        /// through endPt. The chord's deflection from the tangent sets the sense and, through the
        /// term1..term3 series refined by CorrectTheta, the angle Theta; L then averages the
        /// lengths implied by the chord's two components and R = L/(2·Theta). For Outgoing the
        /// points swap and the problem is solved from the far end. Rejected or degenerate cases
        /// return with R, L and A at PositiveInfinity.
        /// </summary>
        public CPClothoid(CPPoint3D startPt, CPPoint3D lineEndPt, CPPoint3D endPt, ClothoidType type, double radius)
            : base(GeometricType.Undefined, 1)
        {
            double dA = double.PositiveInfinity;
            double dR;
            double dL;
            double dTheta = double.PositiveInfinity;
            CPAzimuth lineAngle = new CPAzimuth(startPt, lineEndPt);
            CPAzimuth targetAngle = new CPAzimuth(startPt, endPt);
            double distPoints = startPt.GetDistance(endPt);
            // The side of endPt relative to the start line chooses the sense: a point reported
            // Right gives Left, any other result Right. sense is then +1 for Left and -1 for Right
            // and signs the later azimuth turns.
            PointPosition Position = CPMath.Side(startPt.X, startPt.Y, lineEndPt.X, lineEndPt.Y, endPt.X, endPt.Y);
            double deflectionAngle = double.PositiveInfinity;
            double theta = double.PositiveInfinity;
            this.ClothoidSense = (Position == PointPosition.Right ? ClothoidSense.Left : ClothoidSense.Right);
            double sense = (this.ClothoidSense == ClothoidSense.Left ? 1 : -1);
            StartPoint = new CPPoint3D(startPt);
            Azimuth = new CPAzimuth(lineAngle.Radian);
            bool constRadius = (type == ClothoidType.Outgoing && radius != double.PositiveInfinity);
            // Absolute azimuth difference folded into 0..PI; e.g. azimuths 0.1 and 6.2 differ by
            // 6.1, which folds to 2π - 6.1 ≈ 0.18.
            deflectionAngle = Math.Abs(lineAngle.Radian - targetAngle.Radian);
            if (deflectionAngle > CPConstants.PI)
                deflectionAngle = (2 * CPConstants.PI) - deflectionAngle;
            if (deflectionAngle == CPConstants.MPI || CPMath.Fix(deflectionAngle, 7) == 0)
                R = L = A = double.PositiveInfinity;

            // For an outgoing spiral the whole deflection becomes theta, the back angle, half of
            // it becomes the chord deflection seen from endPt, the sign factor flips, the chord is
            // reversed and the two points swap, so the remaining steps solve the spiral from endPt
            // toward startPt.
            if (type == ClothoidType.Outgoing)
            {
                double dAz;
                CPPoint3D pPtAux;
                // A deflection above CPConstants.MPI is measured again from the line turned by
                // sense·CPConstants.MPI against the reversed chord direction, and folded into
                // 0..PI as before.
                if (deflectionAngle > CPConstants.MPI)
                {
                    dAz = lineAngle.Radian + sense * CPConstants.MPI;
                    deflectionAngle = Math.Abs(dAz - targetAngle.CounterAzimuth().Radian);
                    if (deflectionAngle > CPConstants.PI)
                        deflectionAngle = 2 * CPConstants.PI - deflectionAngle;
                }
                theta = deflectionAngle;
                if (theta == CPConstants.MPI || CPMath.Fix(deflectionAngle, 7) == 0)
                {
                    R = L = A = double.PositiveInfinity;
                    return;
                }

                // Halving gives the first estimate of the chord deflection from the far end;
                // CorrectTheta later uses theta to solve the exact Theta.
                deflectionAngle = deflectionAngle / 2;
                sense = -1 * sense;
                this.ClothoidSense = (this.ClothoidSense == ClothoidSense.Left ? ClothoidSense.Left : ClothoidSense.Right);
                targetAngle = targetAngle.CounterAzimuth();
                lineAngle = new CPAzimuth(targetAngle.Radian - sense * deflectionAngle);
                pPtAux = new CPPoint3D(endPt);
                endPt = new CPPoint3D(startPt);
                startPt = new CPPoint3D(pPtAux);
                StartPoint = new CPPoint3D(startPt);
            }
            // Non-outgoing spirals whose chord deflection exceeds deflexAngLimit are rejected
            // before any series is evaluated.
            if (type != ClothoidType.Outgoing && deflectionAngle > deflexAngLimit)
            {
                R = L = A = double.PositiveInfinity;
                return;
            }
            // Without a fixed radius, Theta starts from the odd series: a deflection of 0.1 gives
            // 0.3 + 0.000229 + 0.000001 ≈ 0.30023. CorrectTheta then moves it until
            // CalculetErrorInDeflexAngle is within 1e-8.
            if (!constRadius)
            {
                double x2 = (deflectionAngle * deflectionAngle);
                double x3 = deflectionAngle * x2;
                double x5 = x3 * x2;
                dTheta = 3.0 * deflectionAngle + term1 * (x3) + term2 * (x5) + term3 * (x5 * x2);
                double dErroOrg = CalculetErrorInDeflexAngle(dTheta, deflectionAngle, theta, type == ClothoidType.Outgoing);
                bool bOk = CorrectTheta(dErroOrg, theta, ref dTheta, deflectionAngle, type == ClothoidType.Outgoing);
                if (!bOk)
                {
                    R = L = A = double.PositiveInfinity;
                    return;
                }
                dTheta = Math.Abs(dTheta);
                // In the outgoing case the chord deflection used by the length fit below becomes
                // Theta minus the back angle theta.
                if (type == ClothoidType.Outgoing)
                {
                    deflectionAngle = (dTheta - theta);
                }
            }
            // Fixed-radius outgoing case: the straight distance between the points is taken as L
            // and Theta follows as L/(2R); the chord is not fitted to the series.
            if (constRadius)
            {
                dR = radius;
                dL = distPoints;
                dTheta = dL / (dR + dR);
            }
            else
            {
                // x and y are the end coordinates of a unit-length spiral turned by Theta, from
                // the same kind of series as FresnelDevelopment.
                double x2 = dTheta * dTheta;
                double x4 = x2 * x2;
                double x6 = x4 * x2;
                double x8 = x6 * x2;
                double x10 = x8 * x2;
                double x12 = x6 * x6;

                double x = 1.0 - x2 / 10.0 + x4 / 216.0 - x6 / 9360.0 + x8 / 685440.0 - x10 / 76204800.0 + x12 / 25.0 * 2.08767569878681E-09;
                double y = (dTheta / 3.0) * (1.0 - x2 / 14.0 + x4 / 440.0 - x6 / 25200.0 + x8 / 2298240.0 - x10 / 279417600.0 + x12 / 25.0 * 4.817713151046484E-10);
                // Dividing the chord's components along and across the tangent by the unit
                // coordinates gives two length estimates. For chord 50, deflection 0.1 and Theta ≈
                // 0.30023: x ≈ 0.99102 and y ≈ 0.09943, and both estimates come out near 50.20, so
                // L ≈ 50.2 and R ≈ 50.2/0.6005 ≈ 83.6.
                double dxLine = distPoints * Math.Cos(deflectionAngle) / x;
                double dyLine = distPoints * Math.Sin(deflectionAngle) / y;
                dL = (dxLine + dyLine) / 2.0;
                dR = dL / (2.0 * dTheta);
            }
            // Outgoing placement: with a fixed radius the azimuth is the line angle computed
            // during the swap; otherwise it is the reversed chord turned by the final chord
            // deflection, so the spiral is laid from the swapped start point.
            if (type == ClothoidType.Outgoing)
            {
                if (radius != double.PositiveInfinity)
                {
                    Azimuth = lineAngle;
                }
                else
                {
                    Azimuth = new CPAzimuth(targetAngle.Radian - sense * deflectionAngle);
                }
            }
            // The absolute value keeps the square root real when R is negative; R and L are
            // written only here, at the end, so the early returns leave the PositiveInfinity
            // markers in place.
            dA = Math.Sqrt(Math.Abs(dR) * dL);
            R = dR;
            L = dL;
            A = dA;
            ClothoidType = type;
        }

        /// <summary>
        /// Error of a trial Theta: atan(y/x) of the unit end point is the chord deflection Theta
        /// would produce. Incoming spirals compare it with the wanted deflection; outgoing ones
        /// compare it with Theta minus the back angle. CorrectTheta relies on the sign of the
        /// result to bracket the root.
        /// </summary>
        private double CalculetErrorInDeflexAngle(double dTheta, double dDeflexAng, double dBackwardAng, bool outGoing)
        {
            double x2 = (dTheta * dTheta);
            double x4 = x2 * x2;
            double x6 = x4 * x2;
            double x8 = x6 * x2;
            double x10 = x8 * x2;

            double x = 1.0 - x2 / 10.0 + x4 / 216.0 - x6 / 9360.0 + x8 / 685440.0 - x10 / 76204800.0;
            double y = (dTheta / 3.0) * (1.0 - x2 / 14.0 + x4 / 440.0 - x6 / 25200.0 + x8 / 2298240.0 - x10 / 279417600.0);

            // The series here stop at the tenth power, one term shorter than in the constructor's
            // length fit, so the error is measured at slightly lower order.
            double dErroTheta = Math.Atan(y / x);
            double erroDef;
            if (!outGoing)
                erroDef = dErroTheta - dDeflexAng;
            else
                erroDef = dErroTheta + dBackwardAng - dTheta;

            return erroDef;
        }

        /// <summary>
        /// Refines dTheta in place until CalculetErrorInDeflexAngle is within 1e-8. It walks by
        /// 0.005, downward for outgoing and upward otherwise, until the error turns positive to get
        /// an upper bound, then bisects between the original guess and that bound. Returns false if
        /// a bisection step gives exactly the previous error, meaning the midpoint no longer moves.
        /// </summary>
        private bool CorrectTheta(double dErroOrg, double dBackwardAng, ref double dTheta, double dDeflexAng, bool outGoing)
        {
            double dThetaInf = dTheta;
            double dThetaSup;

            dThetaSup = dThetaInf;
            double dThetaSup_ = dThetaInf;

            double dErro = dErroOrg;
            double dErroOld;
            // A guess already within tolerance is accepted without any search and dTheta is left
            // unchanged.
            if (Math.Abs(dErroOrg) <= 1e-08)
            {
                return true;
            }
            double change = (outGoing ? -0.005 : 0.005);
            while (dErro <= 0)
            {
                dThetaSup_ = dThetaSup_ + change;
                dErro = CalculetErrorInDeflexAngle(dThetaSup_, dDeflexAng, dBackwardAng, outGoing);
            }
            dThetaSup = dThetaSup_;
            dErro = dErroOrg;
            // The bisection keeps a positive error at the upper end and a non-positive one at the
            // lower end, halving the bracket each pass.
            while ((Math.Abs(dErro) > 1e-08))
            {
                dErroOld = dErro;
                dTheta = (dThetaSup + dThetaInf) / 2.0;
                dErro = CalculetErrorInDeflexAngle(dTheta, dDeflexAng, dBackwardAng, outGoing);
                // An identical error means the midpoint no longer changes at double precision;
                // failing here prevents an endless loop.
                if (dErro == dErroOld)
                    return false;
                if (dErro > 0)
                    dThetaSup = dTheta;
                else
                    dThetaInf = dTheta;
            }
            return true;
        }

        /// <summary>
        /// Sorts the pair by the integer value of ParamType so each combination has one branch,
        /// sets the given value and solves the other two. Unlisted combinations, including the same
        /// type twice, throw ParameterCombinationNotAllowed, while a PositiveInfinity value returns
        /// quietly and leaves the spiral as it was.
        /// </summary>
        private void DefineClothoid(CPClothoidParam param1, CPClothoidParam param2)
        {
            if (param1.Value == double.PositiveInfinity || param2.Value == double.PositiveInfinity)
                return;

            if ((int)param1.ParamType > (int)param2.ParamType)
            {
                CPClothoidParam pTemp = param1;
                param1 = param2;
                param2 = pTemp;
            }

            double dR = double.PositiveInfinity;
            double dA = double.PositiveInfinity;

            switch (param1.ParamType)
            {
                case ClothoidParamType.A:
                    {
                        A = param1.Value;
                        switch (param2.ParamType)
                        {
                            case ClothoidParamType.R:
                                R = param2.Value;
                                L = A * A / R;
                                return;
                            case ClothoidParamType.L:
                                L = param2.Value;
                                R = A * A / L;
                                return;
                            case ClothoidParamType.DeltaR:
                                R = CalculateRadiusByParamAndDeltaR(A, param2.Value);
                                L = A * A / R;
                                return;
                            // From Theta = L²/(2A²): L = A·sqrt(2θ) and R = A/sqrt(2θ). With A 100
                            // and θ 0.125 the root is 0.5, giving L 50 and R 200.
                            case ClothoidParamType.Theta:
                                dR = Math.Sqrt(2 * param2.Value);
                                R = A / dR;
                                L = A * dR;
                                return;
                            default:
                                throw new Exception(TortaTixStringTable.ParameterCombinationNotAllowed);
                        }
                    }
                case ClothoidParamType.R:
                    {
                        R = param1.Value;
                        switch (param2.ParamType)
                        {
                            case ClothoidParamType.L:
                                L = param2.Value;
                                A = Math.Sqrt(R * L);
                                return;
                            // The numeric solver returns the turned angle θ for this radius and
                            // shift, so L = 2θR follows from θ = L/(2R).
                            case ClothoidParamType.DeltaR:
                                dA = CalculateThetaByRadiusAndDeltaR(R, param2.Value);
                                L = (dA + dA) * R;
                                A = Math.Sqrt(R * L);
                                return;
                            // L = 2θR; e.g. R 200 and θ 0.125 give L 50 and A = sqrt(200·50) =
                            // 100.
                            case ClothoidParamType.Theta:
                                L = 2 * param2.Value * R;
                                A = Math.Sqrt(R * L);
                                return;
                            default:
                                throw new Exception(TortaTixStringTable.ParameterCombinationNotAllowed);
                        }
                    }
                case ClothoidParamType.L:
                    {
                        L = param1.Value;
                        switch (param2.ParamType)
                        {
                            case ClothoidParamType.DeltaR:
                                R = CalculateRadiusByLengthAndDeltaR(L, param2.Value);
                                A = Math.Sqrt(R * L);
                                return;
                            // R = L/(2θ) inverts the same relation, then A = sqrt(R·L).
                            case ClothoidParamType.Theta:
                                R = L / (2 * param2.Value);
                                A = Math.Sqrt(R * L);
                                return;
                            default:
                                throw new Exception(TortaTixStringTable.ParameterCombinationNotAllowed);
                        }
                    }
                case ClothoidParamType.DeltaR:
                    {
                        double dS = param1.Value;
                        switch (param2.ParamType)
                        {
                            case ClothoidParamType.Theta:
                                // The radius comes from the numeric solver with θ held fixed; L
                                // and A follow in closed form from it.
                                R = CalculateRadiusByThetaAndDeltaR(param2.Value, dS);
                                L = 2.0 * param2.Value * R;
                                A = Math.Sqrt(R * L);
                                return;
                            default:
                                throw new Exception(TortaTixStringTable.ParameterCombinationNotAllowed);
                        }
                    }
                default:
                    throw new Exception(TortaTixStringTable.ParameterCombinationNotAllowed);
            }
        }

        /// <summary>
        /// Calculates the theta error in the radius by Sr equation using Newton-Raphson
        /// </summary>
        /// <param name="theta"> Deflexion angle in radians </param>
        /// <param name="radius"> Circular arc radius </param>
        /// <param name="givenDeltaR"> Given dShifting </param>
        /// <returns>  Difffence between the given and calculated dShifting </returns>
        /// <remarks>
        /// Precision order: 9
        /// </remarks>
        private static double CalculateDeltaRError(double theta, double radius, double givenDeltaR)
        {
            double dA = 2.0 * theta * radius;
            double dX = 0, dY = 0;
            CPClothoid.FresnelDevelopment(theta, dA, ref dX, ref dY);
            double dDeltaRError;
            dDeltaRError = givenDeltaR - (dY + radius * Math.Cos(theta) - radius);
            return dDeltaRError;
        }

        /// <summary>
        /// Calculates the radius based on Sr equation and a child parameter based on Newton-Raphson. 
        /// </summary>
        /// <param name="a"> Clothoid parameter </param>
        /// <param name="deltaR"> Given dShifting </param>
        /// <returns>  Calculated circular arc radius. 
        ///            NegativeInfinity in case of error on curve congruence, that is, when the circular arc shifting is greater than clothoid chord tangent. </returns>
        /// <remarks>
        /// Precision order: 9
        /// </remarks>
        private double CalculateRadiusByParamAndDeltaR(double a, double deltaR)
        {
            double dError = 0.000000001;
            double dThetaSquared = a * a;
            double dCubeRoot = dThetaSquared / (24.0 * deltaR);
            dCubeRoot = dCubeRoot * dThetaSquared;
            double dRadius = Math.Pow(dCubeRoot, 1.0 / 3.0);
            double dRadiusSquared = dRadius * dRadius;
            // Each trial radius uses θ = A²/(2R²), i.e. L/(2R) with L = A²/R.
            double dTheta = dThetaSquared / (dRadiusSquared + dRadiusSquared);
            double dErro = CalculateDeltaRError(dTheta, dRadius, deltaR);
            if (Math.Abs(dErro) < dError)
                return dRadius;
            double h = 0.01;
            double dRadiusSup = dRadius + h;
            double dRadiusSupSquared = dRadiusSup * dRadiusSup;
            double dNewTheta = dThetaSquared / (dRadiusSupSquared + dRadiusSupSquared);
            double dNewErro = CalculateDeltaRError(dNewTheta, dRadiusSup, deltaR);
            // erroIncreases records whether a larger radius raises the residual; the walk uses it
            // to head toward the sign change and the bisection to decide which end to replace.
            bool erroIncreases = dNewErro > dErro;
            double dTempErr = dNewErro;
            // If one 0.01 step already crosses zero the bracket is [R, R + 0.01]; otherwise the
            // walk keeps stepping, leaving in dRadius the last radius before the sign flips.
            if ((dErro < 0 && dNewErro > 0) || (dErro > 0 && dNewErro < 0))
                dRadiusSup = dRadius + h;
            else
            {
                dRadiusSup = dRadius;
                if (dTempErr > 0)
                {
                    while (dTempErr >= 0)
                    {
                        dRadius = dRadiusSup;
                        dRadiusSup = erroIncreases ? (dRadiusSup - h) : (dRadiusSup + h);
                        dRadiusSupSquared = dRadiusSup * dRadiusSup;
                        dNewTheta = dThetaSquared / (dRadiusSupSquared + dRadiusSupSquared);
                        dTempErr = CalculateDeltaRError(dNewTheta, dRadiusSup, deltaR);
                    }
                }
                else
                {
                    while (dTempErr <= 0)
                    {
                        dRadius = dRadiusSup;
                        dRadiusSup = erroIncreases ? (dRadiusSup + h) : (dRadiusSup - h);
                        dRadiusSupSquared = dRadiusSup * dRadiusSup;
                        dNewTheta = dThetaSquared / (dRadiusSupSquared + dRadiusSupSquared);
                        dTempErr = CalculateDeltaRError(dNewTheta, dRadiusSup, deltaR);
                    }
                }
            }
            double dTmp;
            // Puts the bracket in order so dRadius is its lower and dRadiusSup its upper end.
            if (dRadiusSup < dRadius)
            {
                dTmp = dRadius;
                dRadius = dRadiusSup;
                dRadiusSup = dTmp;
            }

            double dRadiusInf = dRadius;

            double dLastErr = 1.0;
            int cicles = -1;
            // The loop tests the residual of the newest midpoint; the first test uses the initial
            // guess's residual, which is known to be outside tolerance here.
            while (Math.Abs(dErro) > dError)
            {
                cicles++;
                dLastErr = dErro;
                dRadiusInf = (dRadiusSup + dRadius) / 2.0;
                double dTemp = dRadiusInf * dRadiusInf;
                dNewTheta = dThetaSquared / (dTemp + dTemp);
                dErro = CalculateDeltaRError(dNewTheta, dRadiusInf, deltaR);
                if (dErro == dLastErr)
                    return double.NegativeInfinity;
                if (dErro > 0)
                    if (erroIncreases)
                        dRadiusSup = dRadiusInf;
                    else
                        dRadius = dRadiusInf;
                else if (erroIncreases)
                    dRadius = dRadiusInf;
                else
                    dRadiusSup = dRadiusInf;
                // Iteration cap; like the repeated-residual check it reports failure as
                // NegativeInfinity.
                if (cicles > 100000)
                    return double.NegativeInfinity;
            }
            return dRadiusInf;
        }

        /// <summary>
        /// Calculates the radius based on Sr equation and a child parameter theta based on Newton-Raphson. 
        /// </summary>
        /// <param name="theta"> Clothoid deflexion angle in radians </param>
        /// <param name="deltaR"> Given dShifting </param>
        /// <returns>  Calculated circular arc radius. 
        ///            NegativeInfinity in case of error on curve congruence, that is, when the circular arc shifting is greater than clothoid chord tangent. </returns>
        /// <remarks>
        /// Precision order: 9
        /// </remarks>
        private double CalculateRadiusByThetaAndDeltaR(double theta, double deltaR)
        {
            double dError = 0.000000001;
            double dD = 2.0 * theta * theta;
            double dC = -(12.0 * deltaR);
            double dShiftingSquared = deltaR * deltaR;
            double dB = 3.0 * dShiftingSquared;

            double dSqrt1 = 0, dSqrt2 = 0;
            byte _nRoots = CPMath.Baschara(dD, dC, dB, ref dSqrt1, ref dSqrt2);

            double dRadius;
            if (_nRoots == 0)
                return double.PositiveInfinity;
            dRadius = dSqrt1;
            if (_nRoots == 2)
            {
                dRadius = (dSqrt1 > dSqrt2 ? dSqrt1 : dSqrt2);
            }

            double dErro = CalculateDeltaRError(theta, dRadius, deltaR);
            if (Math.Abs(dErro) < dError)
                return dRadius;
            double h = 0.01;
            double dRadiusSup = dRadius + h;
            double dNewErro = CalculateDeltaRError(theta, dRadiusSup, deltaR);
            bool erroIncreases = dNewErro > dErro;
            double dTempErr = dNewErro;
            if ((dErro < 0 && dNewErro > 0) || (dErro > 0 && dNewErro < 0))
                dRadiusSup = dRadius + h;
            else
            {
                dRadiusSup = dRadius;
                if (dTempErr > 0)
                {
                    while (dTempErr >= 0)
                    {
                        dRadius = dRadiusSup;
                        dRadiusSup = erroIncreases ? (dRadiusSup - h) : (dRadiusSup + h);
                        dTempErr = CalculateDeltaRError(theta, dRadiusSup, deltaR);
                    }
                }
                else
                {
                    while (dTempErr <= 0)
                    {
                        dRadius = dRadiusSup;
                        dRadiusSup = erroIncreases ? (dRadiusSup + h) : (dRadiusSup - h);
                        dTempErr = CalculateDeltaRError(theta, dRadiusSup, deltaR);
                    }
                }
            }
            double dTmp;
            if (dRadiusSup < dRadius)
            {
                dTmp = dRadius;
                dRadius = dRadiusSup;
                dRadiusSup = dTmp;
            }

            double dRadiusInf = dRadius;

            double dLastErr = 1.0;
            int cicles = -1;
            while (Math.Abs(dErro) > dError)
            {
                cicles++;
                dLastErr = dErro;
                dRadiusInf = (dRadiusSup + dRadius) / 2.0;
                dErro = CalculateDeltaRError(theta, dRadiusInf, deltaR);
                if (dErro == dLastErr)
                    return double.NegativeInfinity;
                if (dErro > 0)
                    if (erroIncreases)
                        dRadiusSup = dRadiusInf;
                    else
                        dRadius = dRadiusInf;
                else if (erroIncreases)
                    dRadius = dRadiusInf;
                else
                    dRadiusSup = dRadiusInf;
                if (cicles > 100000)
                    return double.NegativeInfinity;
            }
            return dRadiusInf;
        }

        /// <summary>
        /// Calculates the radius based on Sr equation and a child parameter teta based on Newton-Raphson. 
        /// </summary>
        /// <param name="radius"> Circular arc radius </param>
        /// <param name="dShifting"> Given dShifting </param>
        /// <returns>  Calculated circular arc radius. 
        ///            NegativeInfinity in case of error on curve congruence, that is, when the circular arc shifting is greater than clothoid chord tangent. </returns>
        /// <remarks>
        /// Precision order: 10
        /// </remarks>
        public static double CalculateThetaByRadiusAndDeltaR(double radius, double dShifting)
        {
            double dError = 0.0000000001;
            double dTeta = Math.Sqrt((24.0 * radius + 6 * dShifting) * dShifting) / (radius + radius);
            double dErro = CalculateDeltaRError(dTeta, radius, dShifting);
            if (Math.Abs(dErro) < dError)
                return dTeta;
            double h = 0.005;
            double dTetaSup = dTeta + h;
            double dNewErro = CalculateDeltaRError(dTetaSup, radius, dShifting);
            bool erroIncreases = dNewErro > dErro;
            double dTempErr = dNewErro;
            double dTetaOld;
            if ((dErro < 0 && dNewErro > 0) || (dErro > 0 && dNewErro < 0))
                dTetaSup = (dTeta + h);
            else
            {
                dTetaSup = dTeta;
                dTetaOld = dTeta;
                if (dTempErr > 0)
                {
                    while (dTempErr >= 0)
                    {
                        // The walk gives up with PositiveInfinity once it has moved a full turn
                        // away from the starting angle without a sign change.
                        if (Math.Abs(dTetaSup - dTetaOld) >= (2.0 * CPConstants.PI - double.Epsilon))
                            return double.PositiveInfinity;
                        dTeta = dTetaSup;
                        dTetaSup = erroIncreases ? (dTetaSup - h) : (dTetaSup + h);
                        dTempErr = CalculateDeltaRError(dTetaSup, radius, dShifting);
                    }
                }
                else
                {
                    while (dTempErr <= 0)
                    {
                        if (Math.Abs(dTetaSup - dTetaOld) >= (2.0 * CPConstants.PI - double.Epsilon))
                            return double.PositiveInfinity;
                        dTeta = dTetaSup;
                        dTetaSup = erroIncreases ? (dTetaSup + h) : (dTetaSup - h);
                        dTempErr = CalculateDeltaRError(dTetaSup, radius, dShifting);
                    }
                }
            }
            double dTmp;
            if (dTetaSup < dTeta)
            {
                dTmp = dTeta;
                dTeta = dTetaSup;
                dTetaSup = dTmp;
            }

            double dTetaInf = dTeta;

            double dLastErr = 1.0;
            int cicles = -1;
            while (Math.Abs(dErro) > dError)
            {
                cicles++;
                dLastErr = dErro;
                dTetaInf = (dTetaSup + dTeta) / 2.0;
                dErro = CalculateDeltaRError(dTetaInf, radius, dShifting);
                if (dErro == dLastErr)
                    return double.NegativeInfinity;
                if (dErro > 0)
                    if (erroIncreases)
                        dTetaSup = dTetaInf;
                    else
                        dTeta = dTetaInf;
                else if (erroIncreases)
                    dTeta = dTetaInf;
                else
                    dTetaSup = dTetaInf;
                if (cicles > 100000)
                    return double.NegativeInfinity;
            }
            return dTetaInf;
        }

        /// <summary>
        /// Calculates the radius based on Sr equation and a child parameter based on Newton-Raphson. 
        /// </summary>
        /// <param name="dLength"> Circular arc length </param>
        /// <param name="dShifting"> Given dShifting </param>
        /// <returns>  Calculated circular arc radius. 
        ///            NegativeInfinity in case of error on curve congruence, that is, when the circular arc shifting is greater than clothoid chord tangent. </returns>
        /// <remarks>
        /// Precision order: 9
        /// </remarks>
        private double CalculateRadiusByLengthAndDeltaR(double dLength, double dShifting)
        {
            double dError = 0.000000001;
            double dLengthSquared = dLength * dLength;
            double dShiftingSquared = dShifting * dShifting;
            double dRadius = (dLengthSquared - 6.0 * dShiftingSquared) / (24.0 * dShifting);
            double dTheta = dLength / (dRadius + dRadius);
            double dErro = CalculateDeltaRError(dTheta, dRadius, dShifting);
            if (Math.Abs(dErro) < dError)
                return dRadius;
            double h = 0.01;
            double dRadiusSup = dRadius + h;
            double dNewTheta = dLength / (dRadiusSup + dRadiusSup);
            double dNewErro = CalculateDeltaRError(dNewTheta, dRadiusSup, dShifting);
            bool erroIncreases = dNewErro > dErro;
            double dTempErr = dNewErro;
            if ((dErro < 0 && dNewErro > 0) || (dErro > 0 && dNewErro < 0))
                dRadiusSup = dRadius + h;
            else
            {
                dRadiusSup = dRadius;
                if (dTempErr > 0)
                {
                    while (dTempErr >= 0)
                    {
                        dRadius = dRadiusSup;
                        dRadiusSup = erroIncreases ? (dRadiusSup - h) : (dRadiusSup + h);
                        dNewTheta = dLength / (dRadiusSup + dRadiusSup);
                        dTempErr = CalculateDeltaRError(dNewTheta, dRadiusSup, dShifting);
                    }
                }
                else
                {
                    while (dTempErr <= 0)
                    {
                        dRadius = dRadiusSup;
                        dRadiusSup = erroIncreases ? (dRadiusSup + h) : (dRadiusSup - h);
                        dNewTheta = dLength / (dRadiusSup + dRadiusSup);
                        dTempErr = CalculateDeltaRError(dNewTheta, dRadiusSup, dShifting);
                    }
                }
            }
            double dTmp;
            if (dRadiusSup < dRadius)
            {
                dTmp = dRadius;
                dRadius = dRadiusSup;
                dRadiusSup = dTmp;
            }

            double dRadiusInf = dRadius;

            double dLastErr = 1;

            int cicles = -1;
            while (Math.Abs(dErro) > dError)
            {
                cicles++;
                dLastErr = dErro;
                dRadiusInf = (dRadiusSup + dRadius) / 2;
                dTheta = dLength / (dRadiusInf + dRadiusInf);
                dErro = CalculateDeltaRError(dTheta, dRadiusInf, dShifting);
                if (dErro == dLastErr)
                    return double.NegativeInfinity;
                if (dErro > 0)
                    if (erroIncreases)
                        dRadiusSup = dRadiusInf;
                    else
                        dRadius = dRadiusInf;
                else
                    if (erroIncreases)
                        dRadius = dRadiusInf;
                    else
                        dRadiusSup = dRadiusInf;
                if (cicles > 100000)
                    return double.NegativeInfinity;
            }
            return dRadiusInf;
        }

        /// <summary>
        /// Builds an outgoing spiral of parameters A and R placed from initialPoint and
        /// incomingAzimuth. L = A²/R, the sense is the opposite of the one given, and the start
        /// azimuth is the incoming azimuth turned by Theta (minus for a Left request, plus for
        /// Right) and then by PI.
        /// </summary>
        public static CPClothoid CreateOutgoingClothoid(CPPoint3D initialPoint, CPAzimuth incomingAzimuth, ClothoidSense sense, double R, double A)
        {
            CPClothoid outClot = new CPClothoid();
            outClot.ClothoidType = ClothoidType.Outgoing;
            outClot.A = A;
            outClot.R = R;
            outClot.L = A * A / R;
            outClot.L1 = 0;
            outClot.L2 = 0;
            outClot.Delta = 0;
            if (sense == ClothoidSense.Left)
            {
                outClot.ClothoidSense = ClothoidSense.Right;
                outClot.Azimuth = new CPAzimuth(incomingAzimuth - outClot.Theta + CPConstants.PI);
            }
            else
            {
                outClot.ClothoidSense = ClothoidSense.Left;
                outClot.Azimuth = new CPAzimuth(incomingAzimuth + outClot.Theta + CPConstants.PI);
            }
            double x, y;
            // The end offsets of the full spiral are reused to step from initialPoint back to the
            // start point.
            CalculateXY(outClot.L, outClot.A, 0.0, out x, out y);
            // The start point is reached from the joint by going back x along the reversed
            // azimuth, and then y sideways away from the side the spiral bends to.
            outClot.StartPoint = new CPPoint3D(initialPoint, outClot.Azimuth.Radian + CPConstants.PI, x);
            if (outClot.ClothoidSense == ClothoidSense.Left)
                outClot.StartPoint = new CPPoint3D(outClot.StartPoint, outClot.Azimuth.Radian + CPConstants.MPI, y);
            else
                outClot.StartPoint = new CPPoint3D(outClot.StartPoint, outClot.Azimuth.Radian - CPConstants.MPI, y);
            return outClot;
        }

        /// <summary>
        /// Outgoing: the outgoing spiral with L1 recording the trimmed start. Otherwise an
        /// auxiliary outgoing spiral is built on the reversed azimuth with radius A²/L1, the radius
        /// at length L1; its start point and azimuth become the placement of a new incoming spiral
        /// of radius R whose used part begins at L1.
        /// </summary>
        public static CPClothoid CreateMiddleClothoid(CPPoint3D initialPoint, CPAzimuth incomingAzimuth, ClothoidType type, ClothoidSense sense, double R, double A, double L1)
        {
            CPClothoid cloth;
            if (type == ClothoidType.Outgoing)
            {
                cloth = CreateOutgoingClothoid(initialPoint, incomingAzimuth, sense, R, A);
                cloth.L1 = L1;
            }
            else
            {
                // Radius at length L1 on a spiral of parameter A; L1 zero would divide by zero
                // here.
                double dR1 = A * A / L1;
                CPClothoid outClot = CreateOutgoingClothoid(initialPoint, incomingAzimuth + CPConstants.PI, (ClothoidSense)(sense == ClothoidSense.Left ? 0 : 1), dR1, A);
                outClot.ClothoidType = ClothoidType.Incoming;
                cloth = new CPClothoid();
                cloth.ClothoidType = ClothoidType.Incoming;
                cloth.R = R;
                cloth.A = A;
                cloth.L = A * A / R;
                cloth.L1 = L1;
                cloth.StartPoint = new CPPoint3D(outClot.StartPoint);
                cloth.Azimuth = new CPAzimuth(outClot.Azimuth);
                cloth.ClothoidSense = sense;
            }
            return cloth;
        }

        /// <summary>
        /// Local coordinates at length L on a spiral of parameter A: θ = L²/(2A²) and
        /// FresnelDevelopment gives x along the start tangent and y across it. For L 50 and A 100,
        /// θ is 0.125, x ≈ 49.92 and y ≈ 2.08. Both outputs stay PositiveInfinity when L or A is
        /// infinite or A is zero.
        /// </summary>
        public static void CalculateXY(double L, double A, double delta, out double dx, out double dy)
        {
            dx = dy = double.PositiveInfinity;
            if (L == double.PositiveInfinity || A == 0 || A == double.PositiveInfinity)
                return;

            double theta = L * L / (2.0 * A * A);
            FresnelDevelopment(theta, L, ref dx, ref dy);

            // A nonzero finite offset moves the point along the local normal at angle θ: x grows
            // by delta·sin θ and y shrinks by delta·cos θ.
            if (delta != 0 && delta != double.PositiveInfinity)
            {
                dx = dx + delta * Math.Sin(theta);
                dy = dy - delta * Math.Cos(theta);
            }
        }

        /// <summary>
        /// This method calculates the said fresnels based on arc length and theta base parameters
        /// </summary>
        /// <param name="theta"> Theta in radian </param>
        /// <param name="L"> Clothoid arc length </param>
        /// <param name="x"> Output fresnel X coordinate </param>
        /// <param name="y"> Output fresnel Y coordinate </param>
        /// <remarks>
        /// Precision order: 6
        /// </remarks>
        private static void FresnelDevelopment(double theta, double L, ref double x, ref double y)
        {
            double x2 = theta * theta;
            double x4 = x2 * x2;
            double x6 = x4 * x2;
            double x8 = x6 * x2;
            double x10 = x8 * x2;
            double x12 = x10 * x2;

            x = L * (1.0 - x2 / 10.0 + x4 / 216.0 - x6 / 9360.0 + x8 / 685440.0 - x10 / 76204800.0 + x12 / 1.197504E+10);
            y = L * theta * (1.0 / 3.0 - x2 / 42 + x4 / 1320 - x6 / 75600 + x8 / 6894720 - x10 / 918086400 + x12 / 1.6812956160000E+11);
        }

        /// <summary>
        /// Function to calculate coordinate X
        /// </summary>
        /// <remarks>
        /// X coordinate on the clothoid.
        /// </remarks>
        private static double CalculateX(double l, double a, double delta)
        {
            if (l == double.PositiveInfinity || a == 0 || a == double.PositiveInfinity)
                return double.PositiveInfinity;
            if (l == 0)
                return 0;

            double x2 = l * l / (2.0 * a * a);
            double x4 = x2 * x2;
            double x8 = x4 * x4;
            double x12 = x8 * x4;
            double x16 = x12 * x4;
            double x20 = x16 * x4;
            double x24 = x20 * x4;

            double x = l * (1.0 - x4 / 1.0E+01 + x8 / 2.16E+02 - x12 / 9.36E+03 + x16 / 6.8544E+05 - x20 / 7.62048E+07 + x24 / 1.197504E+10);

            if (delta != 0 && delta != double.PositiveInfinity)
                x += delta * Math.Sin(x2);

            return x;
        }

        /// <summary>
        /// Function to calculate coordinate Y
        /// </summary>
        /// <remarks>
        /// Y coordinate on the cothoid.
        /// </remarks>
        private static double CalculateY(double l, double a, double delta)
        {
            if (l == 0 || l == double.PositiveInfinity || a == 0 || a == double.PositiveInfinity)
                return double.PositiveInfinity;

            if (l == 0)
                return 0;

            double x2 = l * l / (2.0 * a * a);
            double x4 = x2 * x2;
            double x8 = x4 * x4;
            double x12 = x8 * x4;
            double x16 = x12 * x4;
            double x20 = x16 * x4;
            double x24 = x20 * x4;

            double y = l * x2 * (1.0 / 3.0 - x4 / 4.2E+01 + x8 / 1.32E+03 - x12 / 7.56E+04 + x16 / 6894720.0 - x20 / 918086400.0 + x24 / 1.6812956160000E+11);

            if (delta != 0 && delta != double.PositiveInfinity)
                y -= delta * Math.Cos(x2);
            return y;
        }

        /// <summary>
        /// Function to calculate Point in a given spiral length
        /// </summary>
        /// <param name="l"> Spiral length to calculate point </param>
        /// <returns> Point calculated </returns>
        public CPPoint3D GetPointAt(double l)
        {
            if (l == double.PositiveInfinity)
                return new CPPoint3D();

            // Both lengths pass through CPMath.Fix with three places before the comparison, so the
            // upper bound is checked at that precision only.
            double fixL = CPMath.Fix(l, 3);
            double fixLength = CPMath.Fix(L, 3);

            if (fixL > fixLength || l < 0 || L == double.PositiveInfinity || A == double.PositiveInfinity || !StartPoint.IsValid() || !Azimuth.IsValid())
                return null;

            // Zero length with no offset returns a new point at StartPoint without evaluating the
            // series.
            if (l == 0 && (Delta == 0))
                return new CPPoint3D(StartPoint);

            double x, y;
            CalculateXY(l, A, Delta, out x, out y);
            CPPoint3D pi = new CPPoint3D(StartPoint, Azimuth.Radian, x);

            if (ClothoidSense == ClothoidSense.Left)
                pi = new CPPoint3D(pi, Azimuth.Radian - Math.PI / 2, y);
            else
                pi = new CPPoint3D(pi, Azimuth.Radian + Math.PI / 2, y);

            return pi;
        }

        /// <summary>
        /// Curvature center at a given length in world coordinates. With Rc = A²/length and θ =
        /// length/(2Rc), the center lies x - Rc·sin θ along the start tangent and y + Rc·cos θ
        /// across it; length 50 and A 100 give about 24.99 and 200.52. Zero length sends the
        /// sideways offset to MaxValue.
        /// </summary>
        public CPPoint3D GetCenterAt(double length)
        {
            double dx = double.PositiveInfinity, dy = double.PositiveInfinity, dRc = double.PositiveInfinity, dYC = double.PositiveInfinity, dXC = double.PositiveInfinity;
            double dTheta = 0;
            if (length == 0)
            {
                dx = dYC = 0;
                dy = dXC = double.MaxValue;
                dRc = double.MaxValue;
                dTheta = 0;
            }
            else
            {
                CalculateXY(length, A, 0.0, out dx, out dy);
                dRc = (A * A) / length;
                dTheta = length / (2.0 * dRc);
                dYC = dx - dRc * Math.Sin(dTheta);
                dXC = dy + dRc * Math.Cos(dTheta);
            }
            // The center is built in two steps: first along the start tangent, then sideways from
            // that point.
            CPPoint3D coord = new CPPoint3D(StartPoint, (double)Azimuth, dYC);
            CPPoint3D pAux = new CPPoint3D(StartPoint, (double)Azimuth, 10000.0);

            // The side of Center relative to the start tangent, tested with a point 10000 units
            // ahead, chooses the sideways direction; Center is recomputed from the full spiral on
            // every call.
            PointPosition sidePoint = CPMath.Side(coord.X, coord.Y, pAux.X, pAux.Y, Center.X, Center.Y);
            CPAzimuth azCentro;
            if (sidePoint == PointPosition.Left)
                azCentro = new CPAzimuth(Azimuth - CPConstants.MPI);
            else
                azCentro = new CPAzimuth(Azimuth + CPConstants.MPI);
            return new CPPoint3D(coord, (double)azCentro, dXC);
        }

        /// <summary>
        /// Tangent direction at length l: Azimuth turned by l²/(2A²), written as l/(2·A²/l),
        /// subtracted for Left and added for Right. The bounds and null rules match GetPointAt, and
        /// l zero returns a copy of Azimuth before the division by l.
        /// </summary>
        public CPAzimuth GetAzimuthAt(double l)
        {
            l = CPMath.Fix(l, 3);
            double fixLen = CPMath.Fix(L, 3);
            if ((l > fixLen) || (l < 0.0) || (L == double.PositiveInfinity) || (A == double.PositiveInfinity) || !StartPoint.IsValid() || !Azimuth.IsValid())
                return null;
            if (l == 0.0)
                return new CPAzimuth(Azimuth);
            double dRadius = (A * A) / l;
            double dTheta = l / (2.0 * dRadius);
            if (ClothoidSense == ClothoidSense.Left)
                return new CPAzimuth(Azimuth - dTheta);
            return new CPAzimuth(Azimuth + dTheta);
        }

        /// <summary>
        /// Sign of the cross product of the vectors from oPto2 to oPto1 and to oPto3: a positive
        /// value gives Right, and negative or exactly zero gives Left.
        /// </summary>
        private ClothoidSense CalculateSense(bool bSaida, CPPoint3D oPto1, CPPoint3D oPto2, CPPoint3D oPto3)
        {
            ClothoidSense sense = ClothoidSense.Left;
            double dSeno = (oPto1.X - oPto2.X) * (oPto3.Y - oPto2.Y) - (oPto3.X - oPto2.X) * (oPto1.Y - oPto2.Y);
            if (dSeno > 0)
                sense = ClothoidSense.Right;
            else if (dSeno < 0)
                sense = ClothoidSense.Left;
            return sense;
        }

        /// <summary>
        /// Applies the point-based construction to this instance and reports success: oPto1 is the
        /// start, oAzi the start tangent and oPto3 the point to pass through; bSaida selects the
        /// outgoing variant, bCorrige whether CorrectTheta refines Theta, and dRaioFixo fixes R in
        /// the outgoing case. For outgoing input the X and Y of oPto1 and oPto3 are exchanged on
        /// the objects themselves, so the caller sees the swap.
        /// </summary>
        public bool DefClotInterativa(bool bSaida, CPPoint3D oPto1, CPPoint3D oPto2, ref CPPoint3D oPto3, CPAzimuth oAzi, bool bCorrige, out ClothoidSense sense, double dRaioFixo = double.PositiveInfinity)
        {
            sense = CalculateSense(bSaida, oPto1, oPto2, oPto3);

            int nSentido = 0;
            switch (sense)
            {
                case ClothoidSense.Left: nSentido = -1; break;
                case ClothoidSense.Right: nSentido = 1; break;
            }
            double dDeflexAng;
            double dInitialAz = oAzi.Radian;
            // Brings the start azimuth into [0, 2PI) with one correction each way, enough for
            // input within one turn of that range.
            if (dInitialAz >= 2 * CPConstants.PI)
                dInitialAz -= (2 * CPConstants.PI);
            if (dInitialAz < 0)
                dInitialAz += (2 * CPConstants.PI);

            // The chord runs from oPto1 to oPto3; its azimuth and length drive both the deflection
            // and the length fit.
            double dx = oPto3.X - oPto1.X;
            double dy = oPto3.Y - oPto1.Y;
            double dLinAz = new CPAzimuth(dx, dy).Radian;

            dDeflexAng = Math.Abs(dLinAz - dInitialAz);
            if (dDeflexAng > CPConstants.PI)
                dDeflexAng = 2.0 * CPConstants.PI - dDeflexAng;

            // A zero deflection or one equal to CPConstants.MPI cannot define a spiral; false is
            // returned before any field changes.
            if (dDeflexAng == CPConstants.MPI || CPMath.Fix(dDeflexAng, 7) == 0)
            {
                return false;
            }

            double dBackwardAng = 0;
            if (bSaida)
            {
                if (dDeflexAng > CPConstants.MPI)
                {
                    dInitialAz += ((nSentido * CPConstants.PI) / 2.0);
                    oPto2 = new CPPoint3D(oPto1, dInitialAz, 100.0);
                    dInitialAz = new CPAzimuth(oPto2.X - oPto1.X, oPto2.Y - oPto1.Y).Radian;
                    dDeflexAng = Math.Abs(dLinAz - dInitialAz);
                    if (dDeflexAng > CPConstants.PI)
                        dDeflexAng = 2.0 * CPConstants.PI - dDeflexAng;
                }
                // The full deflection is kept as the back angle before halving; this zero test
                // uses nine places rather than seven.
                dBackwardAng = dDeflexAng;
                if (dDeflexAng == CPConstants.MPI || CPMath.Fix(dDeflexAng, 9) == 0)
                {
                    return false;
                }
                // Half the back angle is the first chord deflection, the sign flips and the chord
                // direction reverses, so the solution runs from oPto3 toward oPto1.
                dDeflexAng /= 2.0;
                nSentido *= -1;
                dLinAz += CPConstants.PI;
                dInitialAz = dLinAz - (nSentido * dDeflexAng);

                double dTemp;
                dTemp = oPto3.X;
                oPto3.X = oPto1.X;
                oPto1.X = dTemp;

                dTemp = oPto3.Y;
                oPto3.Y = oPto1.Y;
                oPto1.Y = dTemp;
            }
            StartPoint = new CPPoint3D(oPto1.X, oPto1.Y);
            // A deflection of CPConstants.MPI or more is mirrored: the sign flips, the start
            // azimuth reverses and the angle becomes PI minus itself.
            if (dDeflexAng >= CPConstants.MPI)
            {
                nSentido *= -1;
                dInitialAz += CPConstants.PI;
                dDeflexAng = CPConstants.PI - dDeflexAng;
            }

            // Non-outgoing input whose deflection exceeds PI/4 is rejected.
            double dAngLimit = CPConstants.PI / 4;
            if (!bSaida && dDeflexAng > dAngLimit)
                return false;

            double x2 = (dDeflexAng * dDeflexAng);
            double x3 = dDeflexAng * x2;
            double x5 = x3 * x2;

            // First estimate of Theta from the odd series in the deflection, the same as in the
            // point-based constructor.
            double dTheta = 3.0 * dDeflexAng + term1 * (x3) + term2 * (x5) + term3 * (x5 * x2);
            double dComp = CPMath.Hypot(dx, dy);

            // Without bCorrige the series estimate is used as it stands; with it, a failed
            // refinement returns false with the fields still unchanged.
            if (bCorrige)
            {
                double dErroOrg = CalculetErrorInDeflexAngle(dTheta, dDeflexAng, dBackwardAng, bSaida);
                if (!CorrectTheta(dErroOrg, dBackwardAng, ref dTheta, dDeflexAng, bSaida))
                {
                    return false;
                }
            }
            // Trims and offset are cleared before the new shape is written, so earlier trimming
            // does not carry over.
            L1 = L2 = Delta = 0.0;
            if (bSaida)
                dDeflexAng = (dTheta - dBackwardAng);

            // Fixed radius: L = 2|θ|R directly, so the chord through oPto3 is not fitted.
            if (bSaida && dRaioFixo != double.PositiveInfinity)
            {
                R = dRaioFixo;
                L = 2.0 * Math.Abs(dTheta) * R;
            }
            else
            {
                // Same length fit as the constructor: each chord component divided by the unit end
                // coordinate gives a length estimate, and their mean is L.
                double t2 = dTheta * dTheta;
                double t4 = t2 * t2;
                double t6 = t4 * t2;
                double t8 = t6 * t2;
                double t10 = t8 * t2;
                double t12 = t6 * t6;

                double x = 1.0 - t2 / 10.0 + t4 / 216.0 - t6 / 9360.0 + t8 / 685440.0 - t10 / 76204800.0 + t12 / 25.0 * 2.08767569878681E-09;
                double y = (dTheta / 3.0) * (1.0 - t2 / 14.0 + t4 / 440.0 - t6 / 25200.0 + t8 / 2298240.0 - t10 / 279417600.0 + t12 / 25.0 * 4.817713151046484E-10);

                double dxLine = dComp * Math.Cos(dDeflexAng) / x;
                double dyLine = dComp * Math.Sin(dDeflexAng) / y;
                L = (dxLine + dyLine) / 2.0;
                R = L / (2.0 * dTheta);
            }
            // The absolute value keeps the square root real when Theta, and so R, is negative.
            A = Math.Sqrt(Math.Abs(R) * L);

            return true;
        }

        /// <summary>
        /// Local coordinates from a second series in u = l/a with fitted coefficients: powers of u²
        /// times u³ for y and times u for x. With l 50 and a 100, u is 0.5 and the result scales
        /// back to x ≈ 49.92 and y ≈ 2.08, matching CalculateXY. The offset then uses the turned
        /// angle u²/2.
        /// </summary>
        public static void Tscheby(double l, double a, double delta, out double x, out double y)
        {
            double[] parameters = new double[9];
            // The length is normalised by a so the coefficients apply to every spiral; a zero a
            // would divide by zero here.
            l = l / a;
            double x2 = l * l;
            parameters[0] = x2 * l;

            for (int count = 1; count < 9; count++)
            {
                parameters[count] = (parameters[count - 1]) * x2;
            }

            // Fresnel's development in series, divided by a
            x = l - (0.0249999238800) * parameters[1] + (0.0002893107967) * parameters[3] - (0.000001662174983) * parameters[5] + (5.193130327E-09) * parameters[7];
            y = (0.1666666666666666666) * parameters[0] - (0.002976171949) * parameters[2] + (0.00002366817123) * parameters[4] - (0.0000001026650462) * parameters[6] + (2.520317142 / 10000000000.0) * parameters[8];
            //multiplies by a
            x = x * a;
            y = y * a;
            // sum of referent values at delta, according to the Csc notation.
            double dd2 = (x2 / 2.0);
            // u²/2 equals l²/(2a²), the tangent angle at l, so the offset shifts the point along
            // the local normal as CalculateXY does.
            x = x + delta * Math.Sin(dd2);
            y = y - delta * Math.Cos(dd2);
        }

        /// <summary>
        /// Distance from the cursor to its projection on the spiral; PositiveInfinity when the
        /// projected point is not valid.
        /// </summary>
        public double GetInteractiveDelta(CPPoint3D ptCursor)
        {
            CPPoint3D coordProj = PointProjection(ptCursor);

            if (!coordProj.IsValid())
                return double.PositiveInfinity;

            return ptCursor.GetDistance(coordProj);
        }

        /// <summary>
        /// GetInteractiveLength finds the length whose normal passes through pt and GetPointAt
        /// evaluates it; a point outside the range yields PositiveInfinity and so a default point.
        /// </summary>
        public CPPoint3D PointProjection(CPPoint3D pt)
        {
            double dLength = GetInteractiveLength(pt);
            return GetPointAt(dLength);
        }

        /// <summary>
        /// Projects a point (e.g. the cursor) onto the spiral.
        /// </summary>
        /// <param name="pt"> Point to project </param>
        /// <param name="projectedPoint"> Projected point </param>
        /// <param name="lengthAt"> Spiral length at the projected point </param>
        public void PointProjection(CPPoint3D pt, out CPPoint3D projectedPoint, out double lengthAt)
        {
            // Same search as the single-result overload, also returning the length so the caller
            // need not search twice.
            lengthAt = GetInteractiveLength(pt);
            projectedPoint = GetPointAt(lengthAt);
        }

        /// <summary>
        /// This method searches for the lenght nearer from the specified point.
        /// </summary>
        /// <param name="pt"> Point </param>
        /// <returns> This method returns the lenght nearer from the specified point, or PositiveInfinity when the point lies outside the spiral. </returns>
        public double GetInteractiveLength(CPPoint3D pt)
        {
            CPPoint3D _tempResult = GetPointAt(L1);
            double dDistance = _tempResult.GetDistance(pt);
            // 0.00015 is the snap distance for treating two points as the same; TrimObject,
            // BreakObject and ExtentIntersection use the same value.
            if (dDistance < 0.00015) //first of all.
                return L1;

            _tempResult = GetPointAt(L - L2);
            dDistance = _tempResult.GetDistance(pt);
            if (dDistance < 0.00015) //last piece
                return L;

            //Verify points between limits
            double dLength, dResult, dInterval;
            CPPoint3D coordCenter;
            CPAzimuth angR, angP;
            PointPosition objSide;

            CPPoint3D _tempResult2 = GetPointAt(L - L2);

            coordCenter = GetCenterAt(L - L2);
            angR = new CPAzimuth(_tempResult2.X - coordCenter.X, _tempResult2.Y - coordCenter.Y);
            angP = new CPAzimuth(pt.X - _tempResult2.X, pt.Y - _tempResult2.Y);

            objSide = angR.CompareWith(angP, 5);
            if (objSide == PointPosition.Aligned)
                return (L - L2);

            //Verifies the side of the point at the start of the spiral.
            if (L1 == 0) //its not an arc in the start
            {
                // With no start trim there is no circle at L1, so the reference is the start
                // normal: Azimuth turned by CPConstants.MPI toward the spiral's side.
                angR = new CPAzimuth(Azimuth.Radian - (ClothoidSense == ClothoidSense.Left ? CPConstants.MPI : -1 * CPConstants.MPI));
                angP = new CPAzimuth(StartPoint, pt);
            }
            else //is an arc
            {
                _tempResult2 = GetPointAt(L1);
                coordCenter = GetCenterAt(L1);
                angR = new CPAzimuth(_tempResult2, coordCenter);
                angP = new CPAzimuth(_tempResult2, pt);
            }
            objSide = angR.CompareWith(angP, 5);
            if (objSide == PointPosition.Aligned)
                return L1;

            // A point behind the start normal cannot project onto the spiral, so it is rejected
            // here rather than pulled to L1.
            if ((ClothoidSense == ClothoidSense.Left && objSide == PointPosition.Left) ||
                (ClothoidSense == ClothoidSense.Right && objSide == PointPosition.Right))
                return double.PositiveInfinity;

            dLength = L1; //first limit L1
            dResult = L - L2; //second limit L - L2
            double distPrecision = 0.00000001;
            while (dResult - dLength > distPrecision)
            {
                dInterval = (dResult + dLength) / 2.0; //middle of the interval
                _tempResult2 = GetPointAt(dInterval);
                coordCenter = GetCenterAt(dInterval);
                angR = new CPAzimuth(_tempResult2, coordCenter);
                angP = new CPAzimuth(_tempResult2, pt);
                objSide = angR.CompareWith(angP, 5);
                if (objSide == PointPosition.Aligned)
                    return dInterval;
                // Right of the radial direction moves the lower bound up for Left and the upper
                // bound down for Right; Left of it does the reverse.
                if (objSide == PointPosition.Right)
                {
                    if (ClothoidSense == ClothoidSense.Left)
                        dLength = dInterval;
                    else
                        dResult = dInterval;
                }
                else
                {
                    if (ClothoidSense == ClothoidSense.Left)
                        dResult = dInterval;
                    else
                        dLength = dInterval;
                }
            }
            return (dResult + dLength) / 2.0;
        }

        /// <summary>
        /// Checks L and R only; A, the placement and the trims are not examined. GetGeomStatus
        /// reports through this test.
        /// </summary>
        public bool IsValid()
        {
            if (L != 0 && L != double.PositiveInfinity && R != 0 && R != double.PositiveInfinity)
                return true;
            return false;
        }

        /// <summary>
        /// Returns two tangent lines
        /// </summary>
        /// <param name="point"> Point on tangent lines </param>
        /// <param name="tangentLines"> List of Tangent Lines </param>
        /// <remarks>
        /// One from StartPoint to point and the seconde one from EndPoint to point
        /// </remarks>
        public void TangentLine(CPPoint3D point, ref List<CPLine> tangentLines)
        {
            tangentLines = new List<CPLine>();
            CPAzimuth incomingAzimuth = Azimuth;
            CPAzimuth outComingAzimuth = OutputAzimuth.CounterAzimuth();
            // fraco is the crossing of the start and end tangents, found by stepping LongTangent
            // along the start azimuth.
            CPPoint3D fraco = new CPPoint3D(StartPoint, (double)incomingAzimuth, LongTangent);
            double errorFix = CPConstants.MPI;
            ArcSense sense = ArcSense.Clockwise;

            if (ClothoidSense == ClothoidSense.Left)
            {
                errorFix *= -1;
                sense = ArcSense.CounterClockwise;
            }
            if (point.InsidePlane(StartPoint, incomingAzimuth + errorFix, incomingAzimuth - CPConstants.PI, sense))
                return;
            if (PointInside(point))
                return;
            errorFix = CPConstants.MPI;
            sense = ArcSense.Clockwise;
            if (ClothoidSense == ClothoidSense.Left)
            {
                errorFix *= -1;
                sense = ArcSense.CounterClockwise;
            }
            if (point.InsidePlane(EndPoint, outComingAzimuth + CPConstants.PI, outComingAzimuth - errorFix, sense))
                return;

            // The sector between the two tangents at their crossing yields no tangent line, so the
            // method stops there.
            sense = (ClothoidSense == ClothoidSense.Left) ? ArcSense.Clockwise : ArcSense.CounterClockwise;
            if (point.InsidePlane(fraco, incomingAzimuth, outComingAzimuth, sense))
                return;

            sense = (ClothoidSense == ClothoidSense.Left) ? ArcSense.CounterClockwise : ArcSense.Clockwise;
            int lastCondition = 2;
            if (point.InsidePlane(fraco, incomingAzimuth - CPConstants.PI, outComingAzimuth, sense)
                || point.InsidePlane(fraco, incomingAzimuth, outComingAzimuth - CPConstants.PI, sense))
                lastCondition = 1;

            CPLine line1 = null;
            CPLine line2 = null;
            // Splitting at the projected length lets each half hold one tangent point; if the
            // projection lies at or before L1, only one search over the whole range is made.
            if (lastCondition == 2)
            {
                CPPoint3D pAux = PointProjection(point);
                double dAuxLength = GetInteractiveLength(pAux);
                if (L1 < dAuxLength)
                {
                    line1 = FindTangent(point, L1, dAuxLength);
                    line2 = FindTangent(point, dAuxLength, L);
                }
                else
                {
                    line1 = FindTangent(point, L1, L);
                }
            }
            else line1 = FindTangent(point, L1, L);

            if (line1 != null)
                tangentLines.Add(line1);
            if (line2 != null)
                tangentLines.Add(line2);
        }

        /// <summary>
        /// Inside means closer to the curvature center at the projected length than that length's
        /// radius A²/length. A null projection counts as inside, which keeps TangentLine from
        /// searching.
        /// </summary>
        public bool PointInside(CPPoint3D point)
        {
            CPPoint3D _local = PointProjection(point);
            if (_local == null)
                return true;

            double dLength = GetInteractiveLength(_local);
            double radius = (A * A) / dLength;

            CPPoint3D center = GetCenterAt(dLength);
            double distance = center.GetDistance(point);
            return distance < radius;
        }

        /// <summary>
        /// Function to find the tangent line of a spiral that intercepts a given point
        /// </summary>
        /// <param name="givenPoint"> Given point </param>
        /// <param name="initialLength"> Initial length for search </param>
        /// <param name="finalLength"> Final length for search </param>
        /// <returns> The tangent line from the spiral to the given point, or null if none was found </returns>
        public CPLine FindTangent(CPPoint3D givenPoint, double initialLength, double finalLength)
        {
            CPPoint3D pLinToClot = null;
            CPPoint3D pCentro = null;
            CPAzimuth angR = null, angP = null;
            CPLine tangent = null;
            double sentido = (ClothoidSense == ClothoidSense.Left ? 1 : -1);

            double theta = 0;
            while (finalLength - initialLength > 0.000001)
            {
                theta = (finalLength + initialLength) / 2.0;
                pLinToClot = GetPointAt(theta);
                pCentro = GetCenterAt(theta);
                // Azimuths with the center and the actual position.
                angR = new CPAzimuth(pLinToClot.X - pCentro.X, pLinToClot.Y - pCentro.Y);
                angP = new CPAzimuth(givenPoint.X - pLinToClot.X, givenPoint.Y - pLinToClot.Y);
                int objSideA = angR.SignedCompareWith(angP, 5);

                angR += sentido * CPConstants.MPI;
                int objSideB = angR.SignedCompareWith(angP, 5);
                // Exact alignment of the tangent with the direction to givenPoint ends the search
                // with a line from the curve point.
                if (objSideB == 0)
                {
                    tangent = new CPLine(pLinToClot, givenPoint);
                    break;
                }
                else if (objSideB * objSideA == 1)
                    initialLength = theta;
                else
                    finalLength = theta;
            }
            return tangent;
        }

        /// <summary>
        /// Lists the base object's text and then each field on its own line, separated by CR LF.
        /// </summary>
        public override string ToString()
        {
            string sClotoid = "\r\n";

            string sInfo = "Base ";
            sInfo += base.ToString() + sClotoid;

            sInfo += "Class: CPClothoid " + sClotoid;
            sInfo += "A: " + A.ToString() + sClotoid;
            sInfo += "R: " + R.ToString() + sClotoid;
            sInfo += "L: " + L.ToString() + sClotoid;
            sInfo += "L1: " + L1.ToString() + sClotoid;
            sInfo += "L2: " + L2.ToString() + sClotoid;
            sInfo += "Start Point:  " + StartPoint.ToString() + sClotoid;
            sInfo += "Input Azimuth:  " + Azimuth.ToString() + sClotoid;
            sInfo += "Delta: " + Delta.ToString() + sClotoid;
            sInfo += "Type: " + ClothoidType.ToString() + sClotoid;
            sInfo += "Sense: " + ClothoidSense.ToString();

            return sInfo;
        }

        /// <summary>
        /// Maps IsValid onto the status values used by the geometry framework.
        /// </summary>
        public override GeometricObjectStatus GetGeomStatus()
        {
            if (this.IsValid())
                return GeometricObjectStatus.ObjectOk;

            return GeometricObjectStatus.InvalidInfo;
        }

        /// <summary>
        /// Returns a new spiral built by the copy constructor.
        /// </summary>
        public override CPGeomObject Copy()
        {
            return new CPClothoid(this);
        }

        /// <summary>
        /// FindIntersection()
        /// </summary>
        /// <param name="poly"> polyline </param>
        /// <param name="intersections"> List of intersections </param>
        public void Intersection(CPPolyline poly, Collection<CPPoint3D> intersections)
        {
            for (int j = 0; j < poly.Points.Count - 1; j++)
            {
                Intersection(poly.GetLineAt(j), intersections);
            }
        }

        /// <summary>
        /// FindIntersection()
        /// </summary>
        /// <param name="spl"> spline </param>
        /// <param name="intersections"> List of intersections </param>
        public void Intersection(CPSpline spl, Collection<CPPoint3D> intersections)
        {
            for (int j = 0; j < spl.SplinePoints.Count - 1; j++)
            {
                Intersection(spl.GetLineAt(j), intersections);
            }
        }

        /// <summary>
        /// FindIntersection()
        /// </summary>
        /// <param name="line"> line </param>
        /// <param name="intersections"> List of intersections </param>
        /// <returns> Number of points in the list of intersections </returns>
        public byte Intersection(CPLine line, Collection<CPPoint3D> intersections)
        {
            CPPoint3D ptIntersec1, ptIntersec2;
            ptIntersec1 = new CPPoint3D();
            ptIntersec2 = new CPPoint3D();
            byte _nIntersec = Intersection(line, ref ptIntersec1, ref ptIntersec2);
            ptIntersec1.Z = ptIntersec2.Z = 0;

            if (_nIntersec > 0 && line.CheckPointIsOverSegment(ptIntersec1))
                intersections.Add(ptIntersec1);
            if (_nIntersec > 1 && line.CheckPointIsOverSegment(ptIntersec2))
                intersections.Add(ptIntersec2);

            return (byte)(intersections.Count);
        }

        /// <summary>
        /// FindIntersection()
        /// </summary>
        /// <param name="line"> line </param>
        /// <param name="ptIntersec1"> Point 1 Intersection </param>
        /// <param name="ptIntersec2"> Point 2 Intersection </param>
        /// <returns> Number of intercepted points, between 0 and 2 </returns>
        public byte Intersection(CPLine line, ref CPPoint3D ptIntersec1, ref CPPoint3D ptIntersec2)
        {
            ptIntersec1 = new CPPoint3D();
            ptIntersec2 = new CPPoint3D();

            double dlTam = L - (L1 + L2);
            int nDivs = (int)dlTam;
            double dlInt = dlTam / nDivs;

            if (dlTam < dlInt)
                dlInt = dlTam / 2.0;
            double _distTemp = L1, _result = _distTemp + dlTam;

            CPPoint3D ptTemp1 = GetPointAt(_distTemp);
            List<double> _listTemp = new List<double>();
            int nCard = 0;

            // Each chord runs from the previous point to the next step, so crossings are recorded
            // by the chord's far end.
            do
            {//Looks for the intervals where Clothoid and Line have collinear.
                //Initially adds the size of the step. It doesn't analise the initial step between the first point and the pointAt.
                _distTemp += dlInt;
                CPPoint3D pt2 = GetPointAt(_distTemp);
                CPLine lineClothoid = new CPLine(ptTemp1, pt2);

                if (line.Intercept(lineClothoid))
                {
                    nCard++;
                    _listTemp.Add(_distTemp);
                    if (nCard == 2)
                        break;
                }
                ptTemp1 = pt2;
            } while (_distTemp < _result);

            if (_listTemp.Count == 0)
                return 0;

            //Verify if the segment intercepts the line.
            if (_listTemp[0] > L)
                _listTemp[0] = L;
            // The crossing end is clamped to L, and refinement runs over the chord just before it.
            FindIntersection(line, _listTemp[0] - dlInt, _listTemp[0], ref ptIntersec1);

            if (_listTemp.Count == 2)
            {
                if (_listTemp[1] > L)
                    _listTemp[1] = L;
                FindIntersection(line, _listTemp[1] - dlInt, _listTemp[1], ref ptIntersec2);
            }

            return (byte)_listTemp.Count;
        }

        /// <summary>
        /// FindIntersection()
        /// </summary>
        /// <param name="line"> Line </param>
        /// <param name="Li"> Initial lenght </param>
        /// <param name="Lf"> Final lenght </param>
        /// <param name="ptIntersec"> Point of intersection between clothoid and line limited by the intial and final lenght </param>
        public void FindIntersection(CPLine line, double Li, double Lf, ref CPPoint3D ptIntersec)
        {
            CPPoint3D _tempPt = GetPointAt(Li);
            int nSideIni = CPMath.SignedSide(line.StartPoint.X, line.StartPoint.Y, line.EndPoint.X, line.EndPoint.Y, _tempPt.X, _tempPt.Y);
            _tempPt = GetPointAt(Lf);
            int nSideFim = CPMath.SignedSide(line.StartPoint.X, line.StartPoint.Y, line.EndPoint.X, line.EndPoint.Y, _tempPt.X, _tempPt.Y);

            double dMid = 0.0;
            double _precision = 0.000005;
            while (Lf - Li > _precision) //general accuracy 
            {
                dMid = (Lf + Li) / 2.0;
                _tempPt = GetPointAt(dMid);
                int _tempresult3 = CPMath.SignedSide(line.StartPoint.X, line.StartPoint.Y, line.EndPoint.X, line.EndPoint.Y, _tempPt.X, _tempPt.Y);
                // The end whose side matches the midpoint is replaced, keeping the crossing inside
                // the interval.
                if (_tempresult3 == nSideIni)
                    Li = dMid;
                else if (_tempresult3 == nSideFim)
                    Lf = dMid;
                else break;
            }
            ptIntersec = GetPointAt(dMid);
        }

        /// <summary>
        /// FindIntersection()
        /// </summary>
        /// <param name="arc"> arc </param>
        /// <param name="ptIntersec1"> Point 1 Intersection </param>
        /// <param name="ptIntersec2"> Point 2 Intersection </param>
        /// <returns> Number of intercepted points, between 0 and 2 </returns>
        public byte Intersection(CPArc arc, ref CPPoint3D ptIntersec1, ref CPPoint3D ptIntersec2)
        {
            ptIntersec1 = new CPPoint3D();
            ptIntersec2 = new CPPoint3D();

            double dlTam = L - (L1 + L2);//length of the spiral to intersect
            int nDivs = (int)dlTam; // divisions in metters
            double dlInt = dlTam / nDivs;    //each division in metters
            //setup the new interval. a circle with small radius will not intercept the entire clothoid
            if (dlTam < dlInt) dlInt = dlTam / 2.0;  //case it is a part of a meter
            double _distTemp = L1, _result = dlTam;
            int x;

            if (arc.Radius < dlInt)
            {
                x = (int)(dlTam / arc.Radius / 2.0);
                dlInt = dlTam / (x + 1);
            }
            CPPoint3D pt1 = GetPointAt(_distTemp), pt2;
            List<double> _listTemp = new List<double>();
            int nCard = 0;
            do
            {//Looks for the intervals where Clothoid and arc intercept.
                //Initially adds the size of the step. It doesn't analise the initial step between the first point and the pointAt.
                _distTemp += dlInt;
                pt2 = GetPointAt(_distTemp);
                CPLine lineClothoid = new CPLine(pt1, pt2);

                if (arc.Intercept(lineClothoid))
                {
                    nCard++;
                    _listTemp.Add(_distTemp);
                    if (nCard == 2)
                        break;
                }
                pt1 = pt2;
            } while (_distTemp < _result);

            // Crossings are refined only when their chord end lies strictly between 0 and L; a
            // skipped one still counts in the return value while its point stays at the default.
            if (_listTemp.Count == 0)
                return 0;
            //Verify if the segment intercepts the arc.
            if (_listTemp[0] > 0 && _listTemp[0] < L)
                FindIntersection(arc, _listTemp[0] - dlInt, _listTemp[0], ref ptIntersec1);
            if (_listTemp.Count == 2 && _listTemp[1] > 0 && _listTemp[1] < L)
                FindIntersection(arc, _listTemp[1] - dlInt, _listTemp[1], ref ptIntersec2);

            return (byte)_listTemp.Count;
        }


        /// <summary>
        /// FindIntersection()
        /// </summary>
        /// <param name="arc"> arc </param>
        /// <param name="intersections"> List of intersections </param>
        public byte Intersection(CPArc arc, Collection<CPPoint3D> intersections)
        {
            CPPoint3D ptIntersec1, ptIntersec2;
            ptIntersec1 = new CPPoint3D();
            ptIntersec2 = new CPPoint3D();
            byte _nIntersec = Intersection(arc, ref ptIntersec1, ref ptIntersec2);
            ptIntersec1.Z = ptIntersec2.Z = 0;

            if (_nIntersec > 0 && arc.CheckPointInArcLimit(ptIntersec1, 15))
                intersections.Add(ptIntersec1);
            if (_nIntersec > 1 && arc.CheckPointInArcLimit(ptIntersec2, 15))
                intersections.Add(ptIntersec2);

            return (byte)(intersections.Count);
        }

        public void FindIntersection(CPArc arc, double Li, double Lf, ref CPPoint3D ptIntersec)
        {
            CPPoint3D _tempPt = GetPointAt(Li);
            // Side is -1 outside the arc's circle and +1 on or inside it, measured from the
            // center.
            int nSideIni = arc.Center.GetDistance(_tempPt) > arc.Radius ? -1 : 1;
            _tempPt = GetPointAt(Lf);
            int nSideFim = arc.Center.GetDistance(_tempPt) > arc.Radius ? -1 : 1;

            double dMid = 0.0;
            ptIntersec = new CPPoint3D();
            double epsilon = 0.00000005;

            double _dC = arc.Radius;
            _dC = CPMath.Fix(_dC, 5);
            while (Lf - Li > epsilon) //general accuracy   
            {
                // Ends on the same side mean no crossing in this interval; the default point set
                // above is returned.
                if (nSideIni * nSideFim == 1)
                    return;

                dMid = (Lf + Li) / 2.0;
                _tempPt = GetPointAt(dMid);
                double _tempResult = arc.Center.GetDistance(_tempPt);
                // A distance equal to the radius at five places is accepted at once.
                if (_dC == CPMath.Fix(_tempResult, 5))
                    break;

                int _tempresult = _tempResult > arc.Radius ? -1 : 1;
                if (_tempresult == nSideIni)
                    Li = dMid;
                else
                    Lf = dMid;
            }
            ptIntersec = GetPointAt(dMid);
        }

        /// <summary>
        /// Function to find the intersection points of this spiral with a spiral
        /// who intercepts it
        /// </summary>
        /// <param name="clot2"> Second Cothoid </param>
        /// <param name="pi1"> Intersection point 1 between spirals </param>
        /// <param name="pi2"> Intersection point 2 between spirals </param>
        /// <returns> Number of intersection points. Can be 0, 1 or 2 </returns>
        public byte Intersection(CPClothoid clot2, ref CPPoint3D pi1, ref CPPoint3D pi2)
        {
            Collection<CPPoint3D> intersections = new Collection<CPPoint3D>();
            byte nPontos = Intersection(clot2, intersections);
            if (nPontos > 0)
                pi1 = intersections[0];

            if (nPontos > 1)
                pi2 = intersections[1];
            return nPontos;
        }

        /// <summary>
        /// Nested coarse search: every roughly one-unit chord of this spiral is tested against each
        /// chord of clot2, and each crossing pair is refined by the two-spiral FindIntersection.
        /// The search stops after two hits and returns their count.
        /// </summary>
        public byte Intersection(CPClothoid clot2, Collection<CPPoint3D> intersections)
        {
            double dlTam1 = L - (L1 + L2);
            int nDivs1 = (int)dlTam1;
            double dlInt1 = dlTam1 / nDivs1;

            if (dlTam1 < dlInt1)
                dlInt1 = dlTam1 / 2.0;

            double dlTam2 = clot2.L - (clot2.L1 + clot2.L2);
            int nDivs2 = (int)(dlTam2);
            double dlInt2 = dlTam2 / nDivs2;

            if (dlTam2 < dlInt2)
                dlInt2 = dlTam2 / 2.0;

            int nCard = 0;

            double _dTemp1 = L1;

            // Isn't verified the initial interval. The sum is made before the main test
            CPPoint3D pt1 = GetPointAt(_dTemp1);

            // The first step is added before the loop, so each chord runs from the previous point
            // to the current length.
            _dTemp1 += dlInt1;
            // Looks for the intervals where both clothoids may intercept.
            while (_dTemp1 < dlTam1)
            {
                CPPoint3D pt2 = GetPointAt(_dTemp1);
                CPLine _line1 = new CPLine(pt1, pt2);

                double _dTemp2 = clot2.L1;
                CPPoint3D pt4 = clot2.GetPointAt(_dTemp2);
                _dTemp2 += dlInt2;
                while (_dTemp2 < dlTam2)
                {
                    CPPoint3D pt3 = clot2.GetPointAt(_dTemp2);
                    CPLine _line2 = new CPLine(pt4, pt3);
                    if (_line1.Intercept(_line2))
                    {
                        //refines the intersection inside the intervals found
                        nCard++;
                        CPPoint3D ptInter = FindIntersection(clot2, _dTemp1 - dlInt1, _dTemp1, _dTemp2 - dlInt2, _dTemp2);
                        intersections.Add(ptInter);
                        if (nCard == 2)
                            break;
                    }
                    _dTemp2 += dlInt2;
                    pt4 = pt3;
                }
                if (nCard == 2) break;
                _dTemp1 += dlInt1;
                pt1 = pt2;
            }

            return (byte)(nCard);
        }

        /// <summary>
        /// Refines one crossing between two chord windows. Both windows are widened to the same
        /// span, then scanned with a step of a tenth of that span; each crossing shrinks the
        /// windows to the crossing chords and cuts the step tenfold. Once the step is 1e-5 or less,
        /// the crossing chords' line intersection is returned with Z zeroed.
        /// </summary>
        public CPPoint3D FindIntersection(CPClothoid clot2,
            double dL1i, double dL1f,
            double dL2i, double dL2f)
        {
            double dPrecision = 0.00001;
            double dDist1 = dL1f - dL1i;
            double dDist2 = dL2f - dL2i;

            double dAdv = 0.00000001;
            double dAdv1 = 0.0; // step along both clothoids
            if (dDist1 > dDist2)
            {
                dAdv1 = dDist1;
                double tempmp = (dDist1 - dDist2) / 2.0;
                // Widening both sides would push the start below zero, so the whole extra length
                // goes on the end instead.
                if (dL2i >= tempmp)
                {
                    dL2i -= tempmp;
                    dL2f += tempmp;
                }
                else
                {
                    dL2f += (tempmp + tempmp);
                }
            }
            else
            {
                dAdv1 = dDist2;
                double tempmp = (dDist2 - dDist1) / 2.0;
                if (dL1i >= tempmp)
                {
                    dL1i -= tempmp;
                    dL1f += tempmp;
                }
                else
                {
                    dL1f += (tempmp + tempmp);
                }
            }
            CPPoint3D ptRes = new CPPoint3D();

            // Subtracting dAdv keeps ten steps just inside the window even with rounding, so the
            // last chord is still scanned.
            dAdv1 /= 10.0;
            dAdv1 -= dAdv;

            bool res = false;
            do
            {
                double dL1 = dL1i;
                CPPoint3D pt1 = GetPointAt(dL1);
                dL1 += dAdv1;
                while (dL1 <= dL1f)
                { // scrolls sequentially all the area where it can have intersection. 
                    CPPoint3D pt2 = GetPointAt(dL1);
                    CPLine lin1 = new CPLine(pt1, pt2);
                    double dL2 = dL2i;
                    CPPoint3D pt3 = clot2.GetPointAt(dL2);
                    dL2 += dAdv1;
                    bool bLoop = false;
                    while (dL2 <= dL2f)
                    {
                        CPPoint3D pt4 = clot2.GetPointAt(dL2);
                        CPLine lin2 = new CPLine(pt3, pt4);
                        if (lin1.Intercept(lin2))
                        {
                            // At the finest step the chord intersection is taken as the answer
                            // instead of narrowing again.
                            if (dAdv1 <= dPrecision)
                            {
                                ptRes = lin1.Intersection(lin2);
                                ptRes.Z = 0.0;
                                res = true;
                                break;
                            }
                            else
                            {
                                // The windows become the two crossing chords and the step drops
                                // tenfold for the next pass.
                                dL1i = dL1 - dAdv1;
                                dL1f = dL1;
                                dL2i = dL2 - dAdv1;
                                dL2f = dL2;
                                dAdv1 /= 10.0;
                                dAdv1 -= dAdv;

                                bLoop = true;
                                break;
                            }
                        }
                        pt3 = pt4;
                        dL2 += dAdv1;
                    }
                    if (bLoop || res == true)
                        break;
                    pt1 = pt2;
                    dL1 += dAdv1;
                }
            } while (!res);

            return ptRes;
        }

        /// <summary>
        /// FindIntersection()
        /// </summary>
        /// <param name="obj"> Extended object </param>
        /// <param name="pi1"> Intersection point 1 between extended object and spiral </param>
        /// <param name="pi2"> Intersection point 2 between extended object and spiral </param>
        /// <returns> Number of intersection points: 0, 1 or 2 </returns>
        public byte ExtentIntersection(CPGeomObject obj, ref CPPoint3D pi1, ref CPPoint3D pi2)
        {
            CPClothoid cloth = GetFullyExtendedClothoid();

            Collection<CPPoint3D> intersectionsWithNormal = new Collection<CPPoint3D>();
            Collection<CPPoint3D> intersectionsWithExtendedBase = new Collection<CPPoint3D>();
            if (obj.GeometricType == GeometricType.Polyline)
            {
                CPPolyline _poly = (CPPolyline)obj;
                Intersection(_poly, intersectionsWithNormal);
                cloth.Intersection(_poly, intersectionsWithExtendedBase);
            }
            else if (obj.GeometricType == GeometricType.Arc)
            {
                CPArc _arc = (CPArc)obj;

                //Need of the complete circle
                CPArc extendedArc = new CPArc(_arc.Center, 0, 2 * CPConstants.PI, _arc.Radius, ArcSense.CounterClockwise, true);
                // The arc is replaced by its full circle so that hits beyond its limits still
                // count.
                Intersection(extendedArc, intersectionsWithNormal);
                cloth.Intersection(extendedArc, intersectionsWithExtendedBase);
            }
            if (intersectionsWithExtendedBase.Count == 0)
                return 0;

            // Iterating backwards keeps RemoveAt from shifting entries not yet visited.
            for (int i = intersectionsWithExtendedBase.Count - 1; i >= 0; i--)
            {
                CPPoint3D tempResult = intersectionsWithExtendedBase[i];
                foreach (CPPoint3D intersectWithNormal in intersectionsWithNormal)
                {
                    if (intersectWithNormal.GetDistance(tempResult) < 0.00015)
                    {
                        intersectionsWithExtendedBase.RemoveAt(i);
                        break;
                    }
                }
            }
            // The outputs are reset to null here, so the results of earlier calls do not remain
            // when fewer points are found.
            pi1 = null;
            pi2 = null;
            if (intersectionsWithExtendedBase.Count > 2)
            {
                pi1 = GetNearestPoint(intersectionsWithExtendedBase, StartPoint);
                pi2 = GetNearestPoint(intersectionsWithExtendedBase, EndPoint);
                pi1.Z = pi2.Z = 0;

                return 2;
            }
            else if (intersectionsWithExtendedBase.Count == 2)
            {
                pi1 = intersectionsWithExtendedBase[0];
                pi2 = intersectionsWithExtendedBase[1];
                pi1.Z = pi2.Z = 0;
                return 2;
            }
            else if (intersectionsWithExtendedBase.Count == 1)
            {
                pi1 = intersectionsWithExtendedBase[0];
                pi1.Z = 0;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Same A and placement with a longer reach: θ comes from the deflection series at
        /// CPConstants.MPI/2, and the A and R parameters give R = A/sqrt(2θ), so L = A·sqrt(2θ).
        /// The chained constructors reset L1 and L2 to zero.
        /// </summary>
        public CPClothoid GetFullyExtendedClothoid()
        {
            double dAngle = CPConstants.MPI / 2.0;
            double x1 = dAngle * dAngle * dAngle;
            double x2 = x1 * dAngle * dAngle;
            double x3 = x2 * dAngle * dAngle;

            // The same odd series as term1..term3, written with literal fractions.
            double dTheta = 3.0 * dAngle + (8.0 / 35.0) * x1 + (1376.0 / 13475.0) * x2 + (207488.0 / 3678675.0) * x3;
            double dNewA = A * Math.Sqrt(2.0 * dTheta);
            double dNewR = (A * A) / dNewA;
            CPClothoidParam newParamR = new CPClothoidParam(ClothoidParamType.R, dNewR);
            CPClothoidParam newParamA = new CPClothoidParam(ClothoidParamType.A, A);
            CPClothoid newEntrSprl = new CPClothoid(StartPoint, Azimuth, newParamR, newParamA, ClothoidType, ClothoidSense, Delta);
            return newEntrSprl;
        }

        /// <summary>
        /// FindIntersection()
        /// </summary>
        /// <param name="target"> Geomtric Object target </param>
        /// <param name="extendEnding"> Verifies if is a clothoid in its ending or beggining </param>
        /// <returns> Calculate point intersection and crop or extense the clothoid type. case complete extent return true else false </returns>
        public bool Extent(CPGeomObject target, bool extendEnding)
        {
            CPPoint3D pt1, pt2;
            pt1 = new CPPoint3D();
            pt2 = new CPPoint3D();
            byte nInt = 0;
            switch (target.GeometricType)
            {
                case GeometricType.Line:
                    nInt = Intersection((CPLine)target, ref pt1, ref pt2);
                    break;
                case GeometricType.Polyline:
                    nInt = ExtentIntersection((CPPolyline)target, ref pt1, ref pt2);
                    break;
                case GeometricType.Arc:
                    nInt = ExtentIntersection((CPArc)target, ref pt1, ref pt2);
                    break;
                case GeometricType.Clothoid:
                    nInt = Intersection((CPClothoid)target, ref pt1, ref pt2);
                    break;
            }

            if (nInt == 0)
                return false;

            CPPoint3D pOk = new CPPoint3D();
            if (nInt == 1)
            {
                pOk = pt1;
            }
            else if (!extendEnding)
            {
                if (StartPoint.GetDistance(pt1) < StartPoint.GetDistance(pt2))
                    pOk = pt1;
                else
                    pOk = pt2;
            }
            else
            {
                if (EndPoint.GetDistance(pt1) < EndPoint.GetDistance(pt2))
                    pOk = pt1;
                else
                    pOk = pt2;
            }

            // bInvertido is true when the chosen point lies nearer the end than the start.
            bool bInvertido = false;
            if (EndPoint.GetDistance(pOk) < StartPoint.GetDistance(pOk))
                bInvertido = true;

            if ((!extendEnding && bInvertido != false) || (extendEnding && bInvertido == false))
                return false;

            // Projection on the fully extended spiral is needed for points beyond L, where
            // GetInteractiveLength of this spiral cannot reach.
            double dComprimento = 0.0;
            if (target.GeometricType == GeometricType.Line)
                dComprimento = GetInteractiveLength(pOk);
            else
            {
                CPClothoid cloth = GetFullyExtendedClothoid();
                dComprimento = cloth.GetInteractiveLength(pOk);
            }

            if (extendEnding)
                L = dComprimento;
            else
                L1 = dComprimento;

            return true;
        }

        /// <summary>
        /// FindIntersection()
        /// </summary>
        /// <param name="geomBaseObjects"> geomBaseObjects </param>
        /// <param name="newObj"> newObj </param>
        /// <param name="ptCursor"> ptCursor </param>
        /// <returns> New spiral object </returns>
        public bool TrimObject(Collection<CPGeomObject> geomBaseObjects, ref CPGeomObject newObj, CPPoint3D ptCursor)
        {
            Collection<CPPoint3D> pontosInter = new Collection<CPPoint3D>();//supports tin intersections
            Collection<CPPoint3D> coordTemp;
            foreach (CPGeomObject obj in geomBaseObjects)
            {
                coordTemp = new Collection<CPPoint3D>();
                if (obj.GeometricType == GeometricType.Polyline)
                    Intersection((CPPolyline)obj, coordTemp);
                else if (obj.GeometricType == GeometricType.Arc)
                    Intersection((CPArc)obj, coordTemp);
                else if (obj.GeometricType == GeometricType.Clothoid)
                    ((CPClothoid)obj).Intersection(this, coordTemp);

                foreach (CPPoint3D ptIntersect in coordTemp)
                    pontosInter.Add(ptIntersect);
            }

            if (pontosInter.Count == 0)
                return false;

            // The cursor is replaced by its projection so its distance is measured along the
            // spiral's own points.
            ptCursor = PointProjection(ptCursor);

            //adds and dives the intersections.
            CPPoint3D pt1 = GetPointAt(L1);
            List<TrimmingPoint> _listTrimmingPoints = new List<TrimmingPoint>();
            _listTrimmingPoints.Add(new TrimmingPoint(pt1, 0, 1));

            CPPoint3D pt2 = GetPointAt(L - L2);
            _listTrimmingPoints.Add(new TrimmingPoint(pt2, 0, 1));

            int nIndexA, nIndexB;
            // Hits within 0.00015 of a point already listed are dropped to avoid zero-length
            // pieces.
            foreach (CPPoint3D ptIni in pontosInter)
            {
                bool repeated = false;
                foreach (TrimmingPoint _ptInicial in _listTrimmingPoints)
                {
                    if (_ptInicial.pi.GetDistance(ptIni) <= 0.00015)
                    {
                        repeated = true;
                        break;
                    }
                }
                if (!repeated)
                    _listTrimmingPoints.Add(new TrimmingPoint(ptIni, 0, 2));
            }
            _listTrimmingPoints.Add(new TrimmingPoint(ptCursor, 0, 3));
            int nIndex;
            // distFromBegin is the straight distance from the used start, which the sort below
            // orders by.
            for (nIndex = 0; nIndex < _listTrimmingPoints.Count; nIndex++)
            {
                TrimmingPoint pt = _listTrimmingPoints[nIndex];
                _listTrimmingPoints[nIndex].distFromBegin = pt1.GetDistance(pt.pi);
            }
            _listTrimmingPoints.Sort();

            //Calculate indexes
            nIndex = -1;
            nIndexA = -1;
            nIndexB = -1;
            // nIndexA becomes the first hit and nIndexB the last hit after it; with a single hit
            // nIndexB stays -1.
            for (int i = 0; i < _listTrimmingPoints.Count; i++)
            {
                if (_listTrimmingPoints[i].pointType == 3)
                    nIndex = i;
                if (nIndexA == -1 && _listTrimmingPoints[i].pointType == 2)
                    nIndexA = i;
                if (i > nIndexA && _listTrimmingPoints[i].pointType == 2)
                    nIndexB = i;
            }

            if (nIndexA == -1)
                return false;
            // The copy is taken before this spiral's lengths change, so it still describes the
            // full spiral.
            CPClothoid cloth2 = new CPClothoid(this);
            //Start and end indexes determine if pick extreme start or end, or should cut in the middle.  
            if (nIndex < nIndexA)
            {
                L1 = GetInteractiveLength(_listTrimmingPoints[nIndexA].pi);
            }
            else if (nIndexB == -1 || nIndex > nIndexB)
            {
                if (nIndexB == -1)
                    nIndexB = nIndexA;
                L = GetInteractiveLength(_listTrimmingPoints[nIndexB].pi);
            }
            else //Looking for a trunk
            {
                int nIndex1, nIndex2;
                nIndex1 = nIndex2 = -1;
                TrimmingPoint.GetTrimIndexes(_listTrimmingPoints, nIndex, ref nIndex1, ref nIndex2, 2);
                // The original L is kept so the copy can end where this spiral ended before being
                // shortened.
                double dCopyLastLenght = L;
                L = GetInteractiveLength(_listTrimmingPoints[nIndex1].pi);
                cloth2.L1 = cloth2.GetInteractiveLength(_listTrimmingPoints[nIndex2].pi);
                cloth2.L = dCopyLastLenght;
                newObj = cloth2;
            }

            return true;
        }

        /// <summary>
        /// Splits the spiral at the listed points around the cursor: this spiral keeps the part up
        /// to the chosen point and new clothoids copy the rest. With the cursor between two break
        /// points, the middle piece becomes newGeomObject1 and the tail newGeomObject2. Points
        /// within 0.00015 of ones already listed are ignored, and false is returned when
        /// GetTheIndices finds no break point.
        /// </summary>
        public bool BreakObject(Collection<CPPoint3D> listPi, ref CPGeomObject newGeomObject1, ref CPGeomObject newGeomObject2, CPPoint3D ptCursor)
        {
            ptCursor = PointProjection(ptCursor);
            List<TrimmingPoint> _listTrimmingPoints = new List<TrimmingPoint>();
            bool existe;

            CPPoint3D pt1 = GetPointAt(L1);
            _listTrimmingPoints.Add(new TrimmingPoint(pt1, 0, 1));
            CPPoint3D pt2 = GetPointAt(L - L2);
            // Unlike TrimObject, distances are set at insertion, the start at zero and the end at
            // its straight distance from the start.
            _listTrimmingPoints.Add(new TrimmingPoint(pt2, pt2.GetDistance(pt1), 1));

            foreach (CPPoint3D ptIni in listPi)
            {
                existe = false;
                foreach (TrimmingPoint _ptInicial in _listTrimmingPoints)
                {
                    if (_ptInicial.pi.GetDistance(ptIni) <= 0.00015)
                    {
                        existe = true;
                        break;
                    }
                }
                if (!existe)
                    _listTrimmingPoints.Add(new TrimmingPoint(ptIni, ptIni.GetDistance(pt1), 2));
            }
            _listTrimmingPoints.Add(new TrimmingPoint(ptCursor, ptCursor.GetDistance(pt1), 3));

            _listTrimmingPoints.Sort();

            int nIndex = -1, nIndexA = -1, nIndexB = -1;
            TrimmingPoint.GetTheIndices(_listTrimmingPoints, ref nIndexA, ref nIndexB, ref nIndex);

            if (nIndexA == -1)
                return false;

            // The original L is saved before this spiral is shortened, so each copy can keep the
            // old end.
            double _dCopyLength = L;
            if (nIndex < nIndexA || nIndexB == -1)
            {
                L = GetInteractiveLength(_listTrimmingPoints[nIndexA].pi);
                CPClothoid cloth = new CPClothoid(this);
                cloth.L1 = GetInteractiveLength(_listTrimmingPoints[nIndexA].pi);
                cloth.L = _dCopyLength;
                newGeomObject1 = cloth;
            }
            else if (nIndex > nIndexB)
            {
                L = GetInteractiveLength(_listTrimmingPoints[nIndexB].pi);
                CPClothoid cloth = new CPClothoid(this);
                cloth.L1 = GetInteractiveLength(_listTrimmingPoints[nIndexB].pi);
                cloth.L = _dCopyLength;
                newGeomObject1 = cloth;
            }
            else //It's the middle
            {
                CPClothoid cloth1 = new CPClothoid(this);
                CPClothoid cloth2 = new CPClothoid(this);
                int nIndex1 = -1, nIndex2 = -1;
                TrimmingPoint.GetTrimIndexes(_listTrimmingPoints, nIndex, ref nIndex1, ref nIndex2, 2);
                L = GetInteractiveLength(_listTrimmingPoints[nIndex1].pi);
                cloth1.L1 = cloth1.GetInteractiveLength(_listTrimmingPoints[nIndex1].pi);
                cloth1.L = cloth1.GetInteractiveLength(_listTrimmingPoints[nIndex2].pi);
                cloth2.L1 = cloth2.GetInteractiveLength(_listTrimmingPoints[nIndex2].pi);
                cloth2.L = _dCopyLength;

                newGeomObject1 = cloth1;
                newGeomObject2 = cloth2;
            }

            return true;
        }

        /// <summary>
        /// Picks the direction by which used end lies nearer startPoint, then divides from that
        /// end.
        /// </summary>
        public double Divide(CPPoint3D startPoint, double firstDist, double interval, Collection<CPPoint3D> divisionPoints)
        {
            CPPoint3D pt1 = GetPointAt(L1);
            CPPoint3D pt2 = GetPointAt(L - L2);

            bool invert = startPoint.GetDistance(pt2) < startPoint.GetDistance(pt1);
            return Divide(invert, firstDist, interval, divisionPoints);
        }

        /// <summary>
        /// Adds a point every interval, starting firstDist from the chosen end, and returns a
        /// remainder based on the last length placed. With L 10, no trims, firstDist 2 and interval
        /// 3, points fall at 2, 5 and 8, and the return is 10 - 8 = 2.
        /// </summary>
        public double Divide(bool bInverted, double firstDist, double interval, Collection<CPPoint3D> divisionPoints)
        {
            CPPoint3D auxPt = new CPPoint3D();
            double distAfterLast = 0.0;
            if (!bInverted)
            {
                double auxL = L1 + firstDist;
                auxPt = GetPointAt(auxL);
                distAfterLast = (L - (L2 + L1)) - auxL;
                while (true)
                {
                    // A point exactly at L1 is not added, so firstDist zero skips the start point
                    // itself.
                    if (auxL > L1)
                        divisionPoints.Add(auxPt);
                    distAfterLast = L - (L2 + L1) - auxL;

                    auxL += interval;
                    if (auxL > L - L2 - L1)
                        break;

                    auxPt = GetPointAt(auxL);
                }
            }
            else
            {
                double auxL = L - L2 - firstDist;
                auxPt = GetPointAt(auxL);
                distAfterLast = (L - (L2 + L1)) - auxL;
                while (true)
                {
                    // The reversed walk likewise skips a point exactly at the end of the used
                    // range.
                    if (auxL < L - L2)
                        divisionPoints.Add(auxPt);
                    distAfterLast = (L - (L2 + L1)) - auxL;

                    auxL -= interval;
                    if (auxL < L1)
                        break;

                    auxPt = GetPointAt(auxL);
                }

            }
            return distAfterLast;

        }

        /// <summary>
        /// True when the projected length of oPt, passed through CPMath.Fix at precision, lies in
        /// [L1, L] and oPt lies within 1.5/10^(precision - 1) of the curve point there; precision 7
        /// allows 1.5e-6.
        /// </summary>
        public bool CheckPointInClothoidLimit(CPPoint3D oPt, int precision = 15)// 1<=precision<=15
        {
            CPPoint3D pay = PointProjection(oPt);
            double length = GetInteractiveLength(pay);
            double dLength = CPMath.Fix(length, precision);
            CPPoint3D pplay = GetPointAt(dLength);

            if (dLength >= CPMath.Fix(L1, precision) && (dLength <= CPMath.Fix(L, precision)))
            {
                double dResult = oPt.GetDistance(pplay);
                int _returnvalue = precision;
                if (precision > 1)
                    _returnvalue--;
                double dError = 1.5 / System.Math.Pow(10.0, _returnvalue);
                return dResult < dError;
            }
            return false;
        }

        /// <summary>
        /// For a point on the spiral, at precision 7, the normal is the direction from the
        /// curvature center at that length to the point, and baseObject is set to the point itself.
        /// </summary>
        public bool Normal(CPPoint3D point, ref CPGeomObject baseObject, ref CPAzimuth normal)
        {
            normal = null;
            if (CheckPointInClothoidLimit(point, 7))
            {
                double len = GetInteractiveLength(point);
                CPPoint3D oPto = GetCenterAt(len);
                normal = new CPAzimuth(oPto, point);
                baseObject = point;
            }
            return normal != null;
        }

        /// <summary>
        /// Computes the clothoid parameter that connects two arcs.
        /// </summary>
        /// <param name="minorR"> Minor radius </param>
        /// <param name="majorR"> Major radius </param>
        /// <param name="space"> slope between arcs </param>
        /// <param name="type"> Type of connection   </param>
        /// <returns> returns a clothoid  type aproximation, or PositiveInfinity if it does not converge </returns>
        public static double ArcxArcClothoidParameter(double minorR,
            double majorR,
            double space,
            ContinuityType type)
        {
            double dPr1, initialError;
            dPr1 = double.PositiveInfinity;
            bool bOk = true;
            if (type == ContinuityType.Reverse)
            {
                CalculateInitialParameter(type, minorR, majorR, space, ref dPr1);
                // Reverse curves need the centers minorR + majorR + space apart.
                double dTarget = minorR + majorR + space;
                double error = CalculateError(dTarget, type, dPr1, minorR, majorR);
                bOk = ParameterCorrection(ref dPr1, dTarget, error, minorR, majorR, type);
            }
            else
            {
                // The oval case passes the radii to the helpers in swapped order, with target
                // majorR - (minorR + space).
                CalculateInitialParameter(type, majorR, minorR, space, ref dPr1);
                double dTarget = majorR - (minorR + space);
                initialError = CalculateError(dTarget, type, dPr1, majorR, minorR);
                bOk = ParameterCorrection(ref dPr1, dTarget, initialError, majorR, minorR, type);
            }
            if (!bOk)
                return double.PositiveInfinity;
            return dPr1;
        }

        /// <summary>
        /// Computes the parameter of a reverse clothoid.
        /// </summary>
        /// <param name="minorR"> Minor radius </param>
        /// <param name="majorR"> Major radius </param>
        /// <param name="space"> slope between arcs </param>
        /// <returns> returns a clothoid reverse type aproximation </returns>
        public static double ReverseClothoidParameter(double minorR,
            double majorR,
            double space)
        {
            // Reverse-curve form of ArcxArcClothoidParameter.
            return ArcxArcClothoidParameter(minorR, majorR, space, ContinuityType.Reverse);
        }

        /// <summary>
        /// Calculates the initial approximation of the clothoid parameter.
        /// </summary>
        /// <param name="continuityType"> Continuity Type </param>
        /// <param name="minorR"> Minor radius </param>
        /// <param name="majorR"> Major radius </param>
        /// <param name="space"> slope between arcs </param>
        /// <param name="approximateParameter"> Parameter approximation </param>
        public static void CalculateInitialParameter(ContinuityType continuityType,
            double minorR,
            double majorR,
            double space,
            ref double approximateParameter)
        {
            double dRe, dTheta, dX0, dY0, _dld, _dA, _tan, _aux;
            double dS = space * 0.5;
            _dA = minorR;
            _dld = majorR;

            // Equal radii get a 0.0001 nudge so the difference in the denominators is not zero.
            if (_dld == _dA)
                _dA += 0.0001;
            if (continuityType == ContinuityType.OvalShape)
            {
                dX0 = (2.0 * _dld * _dA) / (_dld + _dA);
                _aux = Math.Abs((_dA - _dld - dS) * dS / ((dX0 - _dld - dS) * (_dA - dX0 - dS)));
                _tan = Math.Sqrt(_aux);
            }
            else
            {
                dX0 = (2.0 * _dld * _dA) / (_dA - _dld);
                _aux = Math.Abs((_dA + _dld + dS) * dS / ((dX0 + _dA + dS) * (dX0 - _dld - dS)));
                _tan = Math.Sqrt(_aux);
            }

            dTheta = Math.Atan(_tan) * 2;
            dY0 = dTheta * dX0;
            dRe = dY0 * Math.Sqrt(3.0);

            if (continuityType == ContinuityType.OvalShape)
            {
                _aux = Math.Abs((dRe * _dld * _dA) / (_dA - _dld));
                approximateParameter = Math.Sqrt(_aux);
            }
            else
            {
                _aux = Math.Abs((dRe * _dld * _dA) / (_dA + _dld));
                approximateParameter = Math.Sqrt(_aux);
            }
        }

        /// <summary>
        /// Calculates the error of the distance between the arc centers for a given parameter.
        /// </summary>
        /// <param name="zValue"> current Z </param>
        /// <param name="wichOne"> Xsi point </param>
        /// <param name="approxParameter"> Aproximated Xsi point </param>
        /// <param name="minorR"> minor Radius </param>
        /// <param name="majorR"> major Radius </param>
        /// <returns> difference between the center distance and the target </returns>
        public static double CalculateError(double zValue, ContinuityType wichOne, double approxParameter, double minorR, double majorR)
        {

            double dd1, X, Y, dL1, dL2, dx1, dy1, dx2, dy2;
            double dParameter2 = approxParameter * approxParameter;

            double dTetaMenor = dParameter2 / minorR;
            double dTetaMaior = dParameter2 / majorR;
            double dAddend1 = dParameter2 / (2.0 * minorR * minorR);
            double dAddend2 = dParameter2 / (2.0 * majorR * majorR);

            Tscheby(dTetaMenor, approxParameter, 0.0, out dx1, out dy1);
            Tscheby(dTetaMaior, approxParameter, 0.0, out dx2, out dy2);
            dL1 = dx1 - minorR * Math.Sin(dAddend1);
            dL2 = dy1 + minorR * Math.Cos(dAddend1);

            X = dx2 - majorR * Math.Sin(dAddend2);
            Y = dy2 + majorR * Math.Cos(dAddend2);

            if (wichOne == ContinuityType.OvalShape)
            {
                dd1 = CPMath.Hypot(dL1 - X, Y - dL2);
            }
            else
                dd1 = CPMath.Hypot(dL1 + X, Y + dL2);

            return dd1 - Math.Abs(zValue);        //it returns the distance of the center to the target.
        }

        /// <summary>
        /// Corrects the clothoid parameter by bisection.
        /// </summary>
        /// <param name="parameter"> Parameter of clothoid </param>
        /// <param name="Z"> Z value </param>
        /// <param name="initialError"> initial erro value </param>
        /// <param name="minorR"> Minor Radius </param>
        /// <param name="majorR"> Major Radius </param>
        /// <param name="wichOne"> Xsi point </param>
        /// <returns> corrects the "value" result so it converges to the reverse spiral parameter direct. </returns>
        public static bool ParameterCorrection(ref double parameter, double Z, double initialError, double minorR, double majorR, ContinuityType wichOne)
        {
            double _precision = 0.0000000001; //expected precision
            if (Math.Abs(initialError) < _precision)
                return true;

            double dError;
            double paInf, paSup, dErroOrg;
            double dIncrement = 0.5;
            paSup = paInf = parameter;
            dErroOrg = initialError;

            double _dParametroAux2, error,
                _dParametroAux = parameter + dIncrement,
                errorTemp = initialError;

            double _dParametroAux3;
            //Determines whether the error grows or decreases with the parameter.
            error = CalculateError(Z, wichOne, _dParametroAux, minorR, majorR);

            // Whether the error grows with the parameter fixes both the walk direction and which
            // bracket end the bisection replaces.
            bool _errorInc = error > errorTemp;//Define the direction of growth.
            _dParametroAux2 = parameter;
            int fixError = -1;
            while (true) //searches for an interval that contains the root
            {
                if (_errorInc)
                {
                    if (initialError > 0)
                        _dParametroAux3 = _dParametroAux2 - dIncrement;
                    else
                        _dParametroAux3 = _dParametroAux2 + dIncrement;
                }
                else
                {
                    if (initialError > 0)
                        _dParametroAux3 = _dParametroAux2 + dIncrement;
                    else
                        _dParametroAux3 = _dParametroAux2 - dIncrement;
                }
                error = CalculateError(Z, wichOne, _dParametroAux3, minorR, majorR);
                if ((errorTemp < 0 && error > 0) || (errorTemp > 0 && error < 0))
                {
                    paInf = _dParametroAux2;
                    paSup = _dParametroAux3;
                    break;
                }
                // fixError stores the trend of the first step; a later step that reverses it means
                // the error is not monotone in this range, and the search gives up.
                int _intAux = error > errorTemp ? 1 : 0;
                if (fixError == -1)
                    fixError = _intAux;
                else if (_intAux != fixError)
                    return false;
                _dParametroAux2 = _dParametroAux3;
                errorTemp = error;
            }

            dError = initialError;
            // Orders the bracket, since the walk may have gone downward.
            if (paInf > paSup)//order the interval limits
            {
                _dParametroAux2 = paInf;
                paInf = paSup;
                paSup = _dParametroAux2;
            }

            while (Math.Abs(dError) > _precision) //The iteration ends when the error is within the precision.
            {
                _dParametroAux3 = dError;
                parameter = (paSup + paInf) / 2.0; //calculate the middle of the interval.
                dError = CalculateError(Z, wichOne, parameter, minorR, majorR);
                // An unchanged error means the midpoint no longer moves at double precision.
                if (dError == _dParametroAux3)
                {
                    return false;
                }
                if (_errorInc)
                {
                    if (dError > 0)
                        paSup = parameter;
                    else
                        paInf = parameter;
                }
                else
                {

                    if (dError > 0)
                        paInf = parameter;
                    else
                        paSup = parameter;
                }
            }
            return true;
        }

        /// <summary>
        /// Samples the chord angle atan(y/x) from Tscheby at L, 0.9L and so on toward zero. The
        /// first angle above PI/4 shows an error message to the user and returns false.
        /// </summary>
        public static bool CheckChordTangentAngle(double A, double L)
        {
            double x, y;
            double dIncrement = L;
            while (dIncrement > 0)
            {
                Tscheby(dIncrement, A, 0, out x, out y);
                double ang = Math.Abs(Math.Atan(y / x));
                if (ang > (CPConstants.PI / 4.0))
                {
                    CPUserMessage.ShowError(TortaTixStringTable.ChordTangentAngleGreaterThan45);
                    return false;
                }
                dIncrement -= (L / 10.0);
            }
            return true;
        }

        /// <summary>
        /// Oval-shape form of ArcxArcClothoidParameter.
        /// </summary>
        public static double ContinuityClothoidParameter(double minorR,
            double majorR,
            double space)
        {
            return ArcxArcClothoidParameter(minorR, majorR, space, ContinuityType.OvalShape);
        }

        #endregion

        #region File Operations

        /// <summary>
        /// Reads the fields only when the base reports version 1, in the order SerializeOut writes
        /// them, with both enums stored as Int32. Any other version leaves the current values in
        /// place.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (base.Version == 1)
            {
                StartPoint = new CPPoint3D();
                StartPoint.SerializeIn(binStream);
                Azimuth = new CPAzimuth();
                Azimuth.SerializeIn(binStream);

                A = binStream.ReadDouble();
                L = binStream.ReadDouble();
                R = binStream.ReadDouble();
                L1 = binStream.ReadDouble();
                L2 = binStream.ReadDouble();
                Delta = binStream.ReadDouble();
                ClothoidType = (ClothoidType)binStream.ReadInt32();
                ClothoidSense = (ClothoidSense)binStream.ReadInt32();
            }
        }

        /// <summary>
        /// The field order must match SerializeIn: base data, start point, azimuth, A, L, R, L1,
        /// L2, Delta, type, sense.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            StartPoint.SerializeOut(binStream);
            Azimuth.SerializeOut(binStream);

            binStream.Write(A);
            binStream.Write(L);
            binStream.Write(R);
            binStream.Write(L1);
            binStream.Write(L2);
            binStream.Write(Delta);
            binStream.Write((int)ClothoidType);
            binStream.Write((int)ClothoidSense);
        }

        #endregion
    }
}

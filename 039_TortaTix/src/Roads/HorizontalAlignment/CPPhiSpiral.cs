/*
 * Models a point of intersection whose whole deflection is taken by a single spiral, either
 * entering or leaving, described by any one of R, L or A, with PositiveInfinity meaning not given.
 * Calculate takes the deflection from the neighbouring phis, derives R and A from whichever value
 * is usable, and emits one CPCurveHSpiral starting IncomingTangent back from the phi. A
 * constructor rebuilds the phi from an existing spiral curve, and SerializeIn and SerializeOut
 * share one field order.
 */
using System;
using System.IO;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.General;

namespace TortaTix.Roads.HorizontalAlignment
{
    ///<summary>
    ///    Phi for simple spirals
    ///</summary>
    public class CPPhiSpiral:CPPhi
    {
        #region Properties
        /// <summary>
        /// R, L and A follow the relations used below for a spiral turning θ: L = 2θR and L =
        /// A·sqrt(2θ). InitilizeProperties starts all three at PositiveInfinity.
        /// </summary>
        public double R
        {
            get;
            set;
        }

        public double L
        {
            get;
            set;
        }

        public double A
        {
            get;
            set;
        }
        #endregion

        #region Constructors
        ///<summary>
        ///    Constructor for creating Phi on program execution
        ///</summary>
        ///<param name="type">Phi type</param>
        ///<param name="alignment">Alignment</param>
        public CPPhiSpiral(PihType type, CPHAlignment alignment)
            : base(type, alignment)
        {
            // Only the two single-spiral types are accepted; any other type throws.
            if (type != TortaTix.PihType.IncomingSpiral && type != TortaTix.PihType.OutgoingSpiral)
            {
                throw new Exception("Invalid type of CPPhiSpiral");
            }
            this.InitilizeProperties();
        }

        ///<summary>
        ///    Constructor
        ///</summary>
        ///<param name="type">Phi Type</param>
        ///<param name="position">Phi posotion</param>
        ///<param name="alignment">Alignment</param>
        ///<param name="name">Phi name</param>
        public CPPhiSpiral(PihType type, TortaTix.Point.CPPoint3D position, CPHAlignment alignment, string name)
            : base(type, position, alignment, name)
        {
            if (type != TortaTix.PihType.IncomingSpiral && type != TortaTix.PihType.OutgoingSpiral)
            {
                throw new Exception("Invalid type of CPPhiSpiral");
            }
            this.InitilizeProperties();
        }

        /// <summary>
        ///     Copy constructor
        /// </summary>
        /// <param name="spiral">Phi to be copied..</param>
        public CPPhiSpiral(CPPhiSpiral spiral)
            :base(spiral)
        {
            this.R = spiral.R;
            this.L = spiral.L;
            this.A = spiral.A;
        }

        public CPPhiSpiral(TortaTix.PihType type, CPCurveHSpiral spiral, CPHAlignment alignment)
            :this(type, alignment)
        {
            // The body runs after this(type, alignment), so the values copied here replace the
            // not-given defaults.
            this.A = spiral.A;
            this.R = spiral.R;
            this.L = spiral.Length;
            double intersectionX = 0;
            double intersectionY = 0;
            // If any value is missing or an azimuth is invalid, the phi sits at the spiral's start
            // point, or at (0, 0) when that point is invalid too. It then returns without setting
            // sense, deflection or tangents.
            if (this.A == double.PositiveInfinity || this.R == double.PositiveInfinity || this.L == double.PositiveInfinity ||
                !spiral.IncomingAzimuth.IsValid() || !spiral.OutgoingAzimuth.IsValid())
            {
                if (spiral.StartPoint.IsValid())
                {
                    this.X = spiral.StartPoint.X;
                    this.Y = spiral.StartPoint.Y;
                    return;
                }
                else
                {
                    this.X = intersectionX;
                    this.Y = intersectionY;
                    return;
                }
            }
            // Otherwise the phi is where the incoming tangent line meets the exit line traced back
            // from the end point, and the tangents are its distances to both ends.
            CPIntersections.LinexLineIntersection(spiral.StartPoint.X, spiral.StartPoint.Y, spiral.IncomingAzimuth.Radian,
                spiral.EndPoint.X, spiral.EndPoint.Y, spiral.OutgoingAzimuth.CounterAzimuth().Radian,
                ref intersectionX, ref intersectionY);

            this.X = intersectionX;
            this.Y = intersectionY;
            this.CurveSense = spiral.CurveSense;
            this.DeflectionAngle = new General.CPAngle(spiral.CentralAngle);
            this.IncomingTangent = this.Position.GetDistance(spiral.StartPoint);
            this.OutgoingTangent = this.Position.GetDistance(spiral.EndPoint);
        }
        #endregion

        #region Methods
        ///<summary>
        ///    Initializes the properties
        ///</summary>
        protected void InitilizeProperties()
        {
            this.R = double.PositiveInfinity;
            this.L = double.PositiveInfinity;
            this.A = double.PositiveInfinity;
        }

        ///<summary>
        ///     Calculate curve
        ///</summary>
        ///<param name="previousPhi">Prevoius Phi</param>
        ///<param name="nextPhi">Next phi</param>
        ///<param name="message">See reference parameters</param>
        ///<returns>The list of curves containing this phi</returns>
        public override CPCurveHCollection Calculate(CPPhi previousPhi, CPPhi nextPhi, ref string message)
        {
            this.CurveSense = this.CalculateCurveSense(previousPhi.Position, nextPhi.Position);
            this.DeflectionAngle = new CPAngle(this.CalculateDeflectionAngle(previousPhi.Position, nextPhi.Position));
            double dA;
            double dR;
            // The first nonzero finite value among A, R and L is used, in that order, and the
            // other two follow from the deflection θ. From A, R = A/sqrt(2θ); from R, A =
            // R·sqrt(2θ); from L, R = L/(2θ) and A = L/sqrt(2θ). For example θ = 0.5 with A = 100
            // gives R = 100, and L = 100 gives R = 100 and A = 100.
            if (this.A != double.PositiveInfinity && this.A != 0)
            {
                dA = this.A;
                dR = dA / Math.Sqrt(2 * this.DeflectionAngle.Radian);
            }
            else if (this.R != double.PositiveInfinity && this.R != 0)
            {
                dR = this.R;
                dA = dR * Math.Sqrt(2 * this.DeflectionAngle.Radian);
            }
            else if (this.L != double.PositiveInfinity && this.L != 0)
            {
                dR = this.L / (2 * this.DeflectionAngle.Radian);
                dA = this.L / Math.Sqrt(2 * this.DeflectionAngle.Radian);

            }
            else 
            {
                message = string.Format(TortaTixStringTable.MissingCurveValues, this.Name);
                return null;
            }
            CPCurveHCollection curveList = new CPCurveHCollection(this.HAlignment);
            CPClothoid curveTemp = new CPClothoid(dA, dR);
            // For an entry spiral the long tangent lies on the incoming side, and an exit spiral
            // swaps them. In both cases the start point is IncomingTangent back from the phi,
            // along the azimuth from the previous phi.
            if (this.PihType == TortaTix.PihType.IncomingSpiral)
            {
				this.IncomingTangent = curveTemp.LongTangent;
                this.OutgoingTangent = curveTemp.ShortTangent;
                CPAzimuth AZ2 = new CPAzimuth(previousPhi.Position, this.Position);
                CPPoint3D tempPoint = new CPPoint3D(this.Position, AZ2.Radian, -IncomingTangent);
                CPCurveHSpiral spiral = new CPCurveHSpiral(CurveHType.IncomingSpiral, tempPoint, AZ2, CurveSense, dR, dA, this.HAlignment);
                spiral.Pih = this;
                curveList.Add(spiral);
            }
            else
            {
                this.IncomingTangent = curveTemp.ShortTangent;
                this.OutgoingTangent = curveTemp.LongTangent;
                CPAzimuth AZ2 = new CPAzimuth(previousPhi.Position, this.Position);
                CPPoint3D tempPoint = new CPPoint3D(this.Position, AZ2.Radian, -IncomingTangent);
                CPCurveHSpiral spiral = new CPCurveHSpiral(CurveHType.OutgoingSpiral,tempPoint, AZ2, CurveSense, dR, dA, this.HAlignment);
                spiral.Pih = this;
                curveList.Add(spiral);
            }
            return curveList;
        }

        ///<summary>
        ///    Checks if the data is correct
        ///</summary>
        ///<returns>True if the data is valid</returns>
        public override bool IsValid()
        {
            // The data is valid when at least one of R, L and A is positive and finite, and then
            // the base rules also apply.
            if (this.R <= 0 || this.R == double.PositiveInfinity)
            {
                if (this.L <= 0 || this.L == double.PositiveInfinity)
                {
                    if (this.A <= 0 || this.A == double.PositiveInfinity)
                    {
                        return false;
                    }
                }
            } 
            return base.IsValid();
        }

        /// <summary>
        /// Keeps an L that is already set, or else fills it from the first usable source: L =
        /// A·sqrt(2θ) or L = 2θR. For example θ = 0.5 and R = 100 give L = 100.
        /// </summary>
        public bool CalculateLengthValues(double dThetaRadian, ref string errorMsg)
        {
            if (this.L != 0 && this.L != double.PositiveInfinity)
            {
                return true;
            }
            if (this.A != 0 && this.A != double.PositiveInfinity)
            {
                this.L = this.A * Math.Sqrt(2 * dThetaRadian);
                return true;
            }
            if (this.R != 0 && this.R != double.PositiveInfinity)
            {
                this.L = 2 * dThetaRadian * this.R;
                return true;
            }
            return true;
        }

        ///<summary>
        ///    Reads the data in a stream
        ///</summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            // The order must match SerializeOut: base data, then R, L and A.
            base.SerializeIn(binStream);            
            this.R = binStream.ReadDouble();
            this.L = binStream.ReadDouble();
            this.A = binStream.ReadDouble();
        }

        ///<summary>
        ///    Writes the data in a stream
        ///</summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(this.R);
            binStream.Write(this.L);
            binStream.Write(this.A);
        }
        #endregion
    }
}

/*
 * Base type for the vertices of a horizontal alignment. Each vertex keeps its position, curve
 * sense, deflection angle and two tangent lengths, which a subclass's Calculate fills in from the
 * previous and next vertex. It also keeps start and end progressive values, which CPPhiCollection
 * writes after laying out curves. The static Copy and CreatePIH map a PihType to the matching
 * subclass, and GetPhiNames maps each type to a display string. Construction runs
 * InitilizeProperties first, so every field has a default before the type and alignment are set.
 * SerializeIn and SerializeOut handle the fields in one fixed order; the two progressive values
 * are present only from Version 2 on.
 */
using System;
using System.IO;
using System.Collections.Generic;
using SysaNix;
using TortaTix.General;
using TortaTix.Point;
using TortaTix.BasicObjects;

namespace TortaTix.Roads.HorizontalAlignment
{
    public abstract class CPPhi : CPGeomNameableObject
    {
        #region Properties
        /// <summary>
        /// Stored as the base Parent. The getter casts, so a Parent that is not a CPHAlignment
        /// throws InvalidCastException.
        /// </summary>
        public CPHAlignment HAlignment { get { return (CPHAlignment)Parent; } set { Parent = value; } }
        public PihType PihType { get; protected set; }
        public CPPoint3D Position { get; set; }
        /// <summary>
        /// X and Y read and write through Position, so they need a non-null Position.
        /// InitilizeProperties sets one and every constructor either keeps it or replaces it.
        /// </summary>
        public double X { get { return Position.X; } set { Position.X = value; } }
        public double Y { get { return Position.Y; } set { Position.Y = value; } }
        public CurveHSense CurveSense { get; protected set; }
        public CPAngle DeflectionAngle { get; protected set; }
        public double IncomingTangent { get; protected set; }
        public double OutgoingTangent { get; protected set; }
        /// <summary>
        /// Positive infinity until a layout run assigns them; CPPhiCollection.CalculateCurves
        /// stores them rounded to three decimals.
        /// </summary>
        public double StartProgressive { get; set; }
        public double EndProgressive { get; set; }
        #endregion

        #region Methods
        #region Constructors & Destructor
        /// <summary>
        /// The empty string is passed as the name; the overload taking a point assigns the real
        /// name afterwards.
        /// </summary>
        protected CPPhi(PihType type, CPHAlignment alignment) : base(GeometricType.PHI, "")
        {
            this.InitilizeProperties();
            this.PihType = type;
            this.HAlignment = alignment;
            StartProgressive = double.PositiveInfinity;
            EndProgressive = double.PositiveInfinity;
        }
        protected CPPhi(PihType type, CPPoint3D point, CPHAlignment alignment, string name = "") : this(type, alignment)
        {
            Position = new CPPoint3D(point);
            Name = name;
        }
        /// <summary>
        /// Copies every computed value. InitilizeProperties runs after the base copy and assigns a
        /// new Guid, so the copy does not carry the source's Guid. Position and DeflectionAngle are
        /// new objects built from the source's.
        /// </summary>
        protected CPPhi(CPPhi phi) : base(phi)
        {
            this.InitilizeProperties();
            this.PihType = phi.PihType;
            Position = new CPPoint3D(phi.Position);
            CurveSense = phi.CurveSense;
            DeflectionAngle = new CPAngle(phi.DeflectionAngle);
            IncomingTangent = phi.IncomingTangent;
            OutgoingTangent = phi.OutgoingTangent;
            StartProgressive = phi.StartProgressive;
            EndProgressive = phi.EndProgressive;
        }
        /// <summary>
        /// Resets every computed field: a new Guid, a default point, aligned sense, a default
        /// angle, zero tangents and infinite progressive values.
        /// </summary>
        protected void InitilizeProperties()
        {
            this.Guid = System.Guid.NewGuid();
            Position = new CPPoint3D();
            CurveSense = CurveHSense.Aligned;
            DeflectionAngle = new CPAngle();
            IncomingTangent = 0.0;
            OutgoingTangent = 0.0;
            StartProgressive = double.PositiveInfinity;
            EndProgressive = double.PositiveInfinity;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Finds which side of the line from the previous point to the next point this point lies
        /// on. The road turns toward the other side: a point right of that line gives a left
        /// curve, and any result other than aligned or right gives a right curve.
        /// </summary>
        protected CurveHSense CalculateCurveSense(CPPoint3D previousPhi, CPPoint3D nextPhi)
        {
            PointPosition pPos = CPMath.Side(previousPhi.X, previousPhi.Y, nextPhi.X, nextPhi.Y, X, Y);
            switch (pPos)
            {
                case PointPosition.Aligned: return CurveHSense.Aligned;
                case PointPosition.Right: return CurveHSense.Left;
                default: return CurveHSense.Right;
            }
        }
        /// <summary>
        /// Takes the direction from the previous point into this one and the direction from this
        /// one to the next, and returns the absolute difference of their radian values. When that
        /// exceeds π it takes 2π minus it, so a turn across the zero direction is measured the
        /// short way. For example, directions of 0.5 and 6.0 differ by 5.5, which is above π,
        /// giving 2π − 5.5 ≈ 0.78.
        /// </summary>
        public double CalculateDeflectionAngle(CPPoint3D previousPhi, CPPoint3D nextPhi)
        {
            CPAzimuth dirToPrev3D = new CPAzimuth(previousPhi.X, previousPhi.Y, X, Y);
            CPAzimuth dirToNext3D = new CPAzimuth(X, Y, nextPhi.X, nextPhi.Y);
            double result = Math.Abs(dirToNext3D.Radian - dirToPrev3D.Radian);
            if (result > Math.PI) result = 2 * Math.PI - result;
            return result;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Clones through each subclass's copy constructor, so the cast expects the object's class
        /// to match its PihType. The three ECE kinds share one class, as do the two rounded kinds
        /// and the two spiral kinds. Any other type throws.
        /// </summary>
        public static CPPhi Copy(CPPhi phi)
        {
            switch (phi.PihType)
            {
                case PihType.Point: return new CPPhiPoint((CPPhiPoint)phi);
                case PihType.Circular: return new CPPhiCircular((CPPhiCircular)phi);
                case PihType.CompoundCircular: return new CPPhiCompoundCircular((CPPhiCompoundCircular)phi);
                case PihType.ECE:
                case PihType.ECEBacking:
                case PihType.ECEParameter: return new CPPhiTransition((CPPhiTransition)phi);
                case PihType.EE: return new CPPhiVertexSpiral((CPPhiVertexSpiral)phi);
                case PihType.ECCE:
                case PihType.CompoundRounded: return new CPPhiRoundedSpiral((CPPhiRoundedSpiral)phi);
                case PihType.IncomingSpiral:
                case PihType.OutgoingSpiral: return new CPPhiSpiral((CPPhiSpiral)phi);
                default: throw new Exception("CPPhi.Copy() Not implemented for this type.");
            }
        }
        /// <summary>
        /// Builds an empty vertex of the requested type for the given alignment. Classes shared by
        /// several kinds receive the type, so PihType keeps the exact kind. Unlisted types throw.
        /// </summary>
        public static CPPhi CreatePIH(PihType type, CPHAlignment hAlignment)
        {
            CPPhi phi = null;
            switch (type)
            {
                case PihType.Point:
                    phi = new CPPhiPoint(hAlignment);
                    break;
                case PihType.Circular:
                    phi = new CPPhiCircular(hAlignment);
                    break;
                case PihType.CompoundCircular:
                    phi = new CPPhiCompoundCircular(hAlignment);
                    break;
                case PihType.ECE:
                    phi = new CPPhiTransition(PihType.ECE, hAlignment);
                    break;
                case PihType.ECEBacking:
                    phi = new CPPhiTransition(PihType.ECEBacking, hAlignment);
                    break;
                case PihType.ECEParameter:
                    phi = new CPPhiTransition(PihType.ECEParameter, hAlignment);
                    break;
                case PihType.ECCE:
                    phi = new CPPhiRoundedSpiral(PihType.ECCE, hAlignment);
                    break;
                case PihType.EE:
                    phi = new CPPhiVertexSpiral(hAlignment);
                    break;
                case PihType.CompoundRounded:
                    phi = new CPPhiRoundedSpiral(PihType.CompoundRounded, hAlignment);
                    break;
                case PihType.IncomingSpiral:
                    phi = new CPPhiSpiral(PihType.IncomingSpiral, hAlignment);
                    break;
                case PihType.OutgoingSpiral:
                    phi = new CPPhiSpiral(PihType.OutgoingSpiral, hAlignment);
                    break;
                default:
                    throw new Exception("Invalid type");
            }
            return phi;
        }
        /// <summary>
        /// Builds a new map on each call. The count check against the enum throws whenever a
        /// PihType value has no entry, so a new enum member needs a line here. Adding the same key
        /// twice would make Dictionary.Add throw instead.
        /// </summary>
        public static Dictionary<PihType, string> GetPhiNames()
        {
            Dictionary<PihType, string> result = new Dictionary<PihType, string>();
            result.Add(PihType.Point, TortaTixStringTable.Point);
            result.Add(PihType.Circular, TortaTixStringTable.Circular);
            result.Add(PihType.CompoundCircular, TortaTixStringTable.CompoundCircular);
            result.Add(PihType.ECE, TortaTixStringTable.SpiralCircularSpiral);
            result.Add(PihType.ECEBacking, TortaTixStringTable.SpiralCircularSpiralBacking);
            result.Add(PihType.ECEParameter, TortaTixStringTable.SpiralCircularSpiralA);
            result.Add(PihType.EE, TortaTixStringTable.SpiralSpiral);
            result.Add(PihType.ECCE, TortaTixStringTable.SpiralCompoundCircularSpiral);
            result.Add(PihType.CompoundRounded, TortaTixStringTable.Oval);
            result.Add(PihType.IncomingSpiral, TortaTixStringTable.IncomingSpiral);
            result.Add(PihType.OutgoingSpiral, TortaTixStringTable.OutgoingSpiral);
            if (Enum.GetValues(typeof(PihType)).Length != result.Count)
            {
                throw new Exception("A string is missing in the dictionary");
            }
            return result;
        }
        /// <summary>
        /// The base check covers only the position; overrides such as CPPhiCircular's add their own
        /// parameter checks and then call this.
        /// </summary>
        public virtual bool IsValid()
        {
            if (!this.Position.IsValid()) return false;
            return true;
        }

        /// <summary>
        /// CPPhiCollection calls this with the two neighbouring vertices. It treats a null result
        /// as failure and prefixes message with the vertex's index and name.
        /// </summary>
        public abstract CPCurveHCollection Calculate(CPPhi previousPhi, CPPhi nextPhi, ref string message);

        public override string ToString()
        {
            return base.ToString() + Environment.NewLine +
                "Type: [" + PihType.ToString() + "]" + Environment.NewLine +
                "X: [" + X.ToString("0.0000") + "]" + Environment.NewLine +
                "Y: [" + Y.ToString("0.0000") + "]" + Environment.NewLine;
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Reads in exactly the order SerializeOut writes, with the Guid parsed back from its
        /// string form. Data below Version 2 lacks the progressive values, which then keep their
        /// current values (infinity on a newly built object).
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            this.PihType = (PihType)binStream.ReadInt32();
            this.Guid = new Guid(binStream.ReadString());
            this.Position.SerializeIn(binStream);
            this.CurveSense = (CurveHSense)binStream.ReadInt32();
            this.DeflectionAngle.SerializeIn(binStream);
            this.IncomingTangent = binStream.ReadDouble();
            this.OutgoingTangent = binStream.ReadDouble();
            if (this.Version >= 2)
            {
                this.StartProgressive = binStream.ReadDouble();
                this.EndProgressive = binStream.ReadDouble();
            }
        }
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Version is always set to 2, matching the unconditional write of both progressive
            // values at the end.
            this.Version = 2;
            base.SerializeOut(binStream);
            binStream.Write((int)this.PihType);
            binStream.Write(this.Guid.ToString());
            this.Position.SerializeOut(binStream);
            binStream.Write((int)this.CurveSense);
            this.DeflectionAngle.SerializeOut(binStream);
            binStream.Write(this.IncomingTangent);
            binStream.Write(this.OutgoingTangent);
            binStream.Write(this.StartProgressive);
            binStream.Write(this.EndProgressive);
        }
        #endregion
        #endregion
    }
}

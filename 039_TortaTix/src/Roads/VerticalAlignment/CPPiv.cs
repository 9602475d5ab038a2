/*
 * Abstract base for a point of vertical intersection in a profile. The station and elevation live
 * in one point, X for station and Y for elevation, and incoming and outgoing gradients start at
 * PositiveInfinity to mean unset. Subclasses turn a PIV and its neighbours into vertical curves
 * through Calculate. Static helpers copy or create the right subclass from a PivType and list
 * display names for every type.
 */
using TortaTix.Point;
using System;
using System.Collections.Generic;
using System.IO;

namespace TortaTix.Roads.VerticalAlignment
{
    public abstract class CPPiv : TortaTix.General.CPGeomNameableObject
    {
        /// <summary>
        /// Stored in the inherited Parent, so the alignment and Parent are always the same object.
        /// </summary>
        public CPVAlignment VAlignment
        {
            get
            {
                return (CPVAlignment)Parent;
            }
            set
            {
                Parent = value;
            }
        }
        public PivType PivType { get; private set; }

        public double Elevation
        {
            get { return position.Y; }
            set { position.Y = value; }
        }

        public double Station
        {
            get { return position.X; }
            set { position.X = value; }
        }

        public double IncomingGradient { get; protected set; }

        public double OutgoingGradient { get; protected set; }

        protected CPPoint3D position = new CPPoint3D();

        protected CPPiv(PivType type, CPVAlignment alignment)
            : base(TortaTix.General.GeometricType.PVI, "")
        {
            this.PivType = type;
            IncomingGradient = double.PositiveInfinity;
            OutgoingGradient = double.PositiveInfinity;
            VAlignment = alignment;
        }

        protected CPPiv(PivType type, double station, double elevation, CPVAlignment alignment)
            : this(type, alignment)
        {
            Station = station;
            Elevation = elevation;
        }

        /// <summary>
        /// Gets a new position point, so moving the copy does not move the source.
        /// </summary>
        protected CPPiv(CPPiv pvi)
            : base(pvi)
        {
            this.PivType = pvi.PivType;
            this.position = new CPPoint3D(pvi.position);
            this.IncomingGradient = pvi.IncomingGradient;
            this.OutgoingGradient = pvi.OutgoingGradient;
        }

        public abstract CPCurveVCollection Calculate(CPPiv previousPiv, CPPiv nextPiv,
            ref string errorMsg);

        /// <summary>
        /// Parabola and ParabolaOverPoint both map to CPPivParabola; any other type throws.
        /// </summary>
        public static CPPiv Copy(CPPiv piv)
        {
            switch (piv.PivType)
            {
                case PivType.Point:
                    return new CPPivPoint((CPPivPoint)piv);
                case PivType.Parabola:
                case PivType.ParabolaOverPoint:
                    return new CPPivParabola((CPPivParabola)piv);
                case PivType.CompoundParabola:
                    return new CPPivCompParabola((CPPivCompParabola)piv);
                case PivType.Circular:
                    return new CPPivCircular((CPPivCircular)piv);
                default:
                    throw new Exception("CPPiv.Copy() Not implemented for this type.");
            }
        }

        /// <summary>
        /// Creates an empty PIV of the given type bound to the alignment; an unknown type throws.
        /// </summary>
        public static CPPiv CreatePIV(PivType type, CPVAlignment vAlignment)
        {
            CPPiv newPiv = null;
            switch (type)
            {
                case PivType.Point:
                    newPiv = new CPPivPoint(vAlignment);
                    break;
                case PivType.Circular:
                    newPiv = new CPPivCircular(vAlignment);
                    break;
                case PivType.CompoundParabola:
                    newPiv = new CPPivCompParabola(vAlignment);
                    break;
                case PivType.Parabola:
                case PivType.ParabolaOverPoint:
                    newPiv = new CPPivParabola(type, vAlignment);
                    break;
                default:
                    throw new Exception("Invalid type");
            }
            return newPiv;
        }

        public static Dictionary<PivType, string> GetPivNames()
        {
            Dictionary<PivType, string> pivNames = new Dictionary<PivType, string>();
            pivNames.Add(PivType.Point, TortaTixStringTable.Point);
            pivNames.Add(PivType.Parabola, TortaTixStringTable.Parabola);
            pivNames.Add(PivType.ParabolaOverPoint, TortaTixStringTable.ParabolaMandatoryPoint);
            pivNames.Add(PivType.CompoundParabola, TortaTixStringTable.CompoundParabola);
            pivNames.Add(PivType.Circular, TortaTixStringTable.Circular);
            // Every PivType value must have an entry, so adding an enum value without a name makes
            // this throw.
            if (Enum.GetValues(typeof(PivType)).Length != pivNames.Count)
                throw new Exception("A string is missing in the dictionary");
            return pivNames;
        }

        /// <summary>
        /// Finds the slopes from the previous PIV to this one and from this one to the next, then
        /// converts the pair to an angle in radians. For example (0, 100), (100, 102), (200, 101)
        /// give slopes 0.02 and -0.01.
        /// </summary>
        protected double CalculateCentralAngle(CPPiv previousPiv, CPPiv nextPiv)
        {
            double lastTangent = (Elevation - previousPiv.Elevation) / (Station - previousPiv.Station);
            double nextTangent = (nextPiv.Elevation - Elevation) / (nextPiv.Station - Station);
            double centralAngle = TortaTix.General.CPGeomUtil.GetRadianAngleFromRampInRampOut(lastTangent, nextTangent);
            return centralAngle;
        }

        /// <summary>
        /// PositiveInfinity in station or elevation means the position was never set.
        /// </summary>
        public virtual bool IsValid()
        {
            return Station != double.PositiveInfinity && Elevation != double.PositiveInfinity;
        }

        public override string ToString()
        {
            return base.ToString() + String.Format("\nPIV Type={0}\n\tStation={1:F8}\n\tElevation={2:F8}", PivType, Station, Elevation);
        }

        /// <summary>
        /// Order must match SerializeOut: base data, type, position, incoming then outgoing
        /// gradient.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            PivType = (PivType)binStream.ReadInt32();
            position.SerializeIn(binStream);
            IncomingGradient = binStream.ReadDouble();
            OutgoingGradient = binStream.ReadDouble();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write((int)PivType);
            position.SerializeOut(binStream);
            binStream.Write(IncomingGradient);
            binStream.Write(OutgoingGradient);
        }
    }
}

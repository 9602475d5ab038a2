/*
 * Holds one alignment record used for superelevation: a name, two optional radii, a point-or-curve
 * type, a sense, optional superelevation, curve widening and tangent run-out values, and a list of
 * curve lengths. The copy constructor clones every field, including the Guid, and gives the copy
 * its own CurveLengths list. SerializeOut writes these fields after the base class's data, and
 * SerializeIn reads them back in exactly that order. Each optional double travels as positive
 * infinity when it is null, so a stored value of positive infinity always reads back as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SysaNix;
using System.IO;
using System.ComponentModel;

namespace TortaTix.Roads.Super
{
    public class CPInfoPHISuper : CPNameable
    {
        /// <summary>
        /// Set only through SetPihName, which also copies it into Name so the two stay equal.
        /// </summary>
        protected string pihName;

        /// <summary>
        /// Los radios de curvatura pueden llegar a ser infinitos
        /// en dicho caso se almacena double.PositiveInfinity
        /// esto es debido a que el binary writer no deja que
        /// sea NULL
        /// </summary>
        protected double? radius1;
        public string PihName { get { return pihName; } }
        public double? Radius1 { get { return radius1; } }

        /// <summary>
        /// Same encoding as radius1: null is written as positive infinity and restored as null.
        /// </summary>
        protected double? radius2;
        public double? Radius2 { get { return radius2; } }

        protected PihType phiType;
        public PihType PhiType { get { return phiType; } }
        public CurveHSense Sense { get; set; }
        public double? SuperElevation { get; set; }

        /// <summary>
        /// DefaultValueAttribute only tells designers and serializers what the default is; it does
        /// not set the property, and the constructor leaves it null.
        /// </summary>
        [DefaultValue(typeof(double?), "60.00")]
        public double? TangentRunOut { get; set; }

        public bool TangentRunOutNeeded { get; set; }

        public double? CurveWidening { get; set; }

        /// <summary>
        /// Summed by GetTotalLength, but only when the type is not Point.
        /// </summary>
        public List<double> CurveLengths { get; set; }

        public CPInfoPHISuper()
            : base()
        {
            SetRadius1(null);
            SetRadius2(null);
            SetPhiType(PihType.Point);
            Sense = CurveHSense.Aligned;
            SuperElevation = null;

            TangentRunOut = null;
            TangentRunOutNeeded = false;
            CurveWidening = null;

            CurveLengths = new List<double>();
        }

        /// <summary>
        /// Copying the Guid keeps the copy findable under the same key through
        /// CPInfoPHISuperCollection.FindByGuid.
        /// </summary>
        public CPInfoPHISuper(CPInfoPHISuper info)
            : base()
        {
            SetPihName(info.PihName);
            Guid = info.Guid;

            SetRadius1(info.Radius1);
            SetRadius2(info.Radius2);
            SetPhiType(info.PhiType);


            Sense = info.Sense;
            SuperElevation = info.SuperElevation;

            CurveWidening = info.CurveWidening;

            TangentRunOut = info.TangentRunOut;
            TangentRunOutNeeded = info.TangentRunOutNeeded;

            // A new list, so that adding to or clearing the copy's lengths leaves the source
            // record unchanged.
            CurveLengths = new List<double>(info.CurveLengths);
        }

        public void SetPihName(string name)
        {
            pihName = name;
            Name = pihName;
        }

        public void SetRadius1(double? radius)
        {
            radius1 = radius;
        }

        public void SetRadius2(double? radius)
        {
            radius2 = radius;
        }

        public void SetPhiType(PihType type)
        {
            phiType = type;
        }

        /// <summary>
        /// Point records give 0 whatever lengths they hold; otherwise the lengths are added, e.g.
        /// 40, 120 and 40 give 200, and an empty list gives 0.
        /// </summary>
        public double GetTotalLength()
        {
            if (PhiType.Equals(PihType.Point))
            {
                return 0;
            }
            else
                return CurveLengths.Sum();
        }
        
        #region CPObject

        /// <summary>
        /// The base call reads its own data first and sets Version; for any Version other than 1,
        /// nothing more is read and the fields keep their current values.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (Version == 1)
            {

                double value = binStream.ReadDouble();

                if (value == double.PositiveInfinity)
                    SetRadius1(null);
                else
                    SetRadius1(value);

                value = binStream.ReadDouble();

                if (value == double.PositiveInfinity)
                    SetRadius2(null);
                else
                    SetRadius2(value);

                // The enum values are stored as their int values, in the same position
                // SerializeOut writes them.
                SetPhiType((PihType)binStream.ReadInt32());
                this.Sense = (CurveHSense)binStream.ReadInt32();

                value = binStream.ReadDouble();

                SuperElevation = value == double.PositiveInfinity ? null : value;

                value = binStream.ReadDouble();
                CurveWidening = value == double.PositiveInfinity ? null : value;

                value = binStream.ReadDouble();
                TangentRunOut = value == double.PositiveInfinity ? null : value;

                TangentRunOutNeeded = binStream.ReadBoolean();

                // Cleared first, so reading into an existing record replaces its lengths instead
                // of appending to them.
                CurveLengths.Clear();
                // The lengths are stored as a count followed by that many doubles, matching the
                // loop in SerializeOut.
                int nCurveLenghts = binStream.ReadInt32();

                for (int i = 0; i < nCurveLenghts; i++)
                    CurveLengths.Add(binStream.ReadDouble());

            }
        }

        /// <summary>
        /// The write order must match the read order in SerializeIn field for field; adding or
        /// reordering a field breaks reading of existing streams.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // Radius can be infinit, binary writer will no allow nulls
            binStream.Write(!this.Radius1.HasValue ? double.PositiveInfinity : this.Radius1.Value);
            binStream.Write(!this.Radius2.HasValue ? double.PositiveInfinity : this.Radius2.Value);

            binStream.Write((int)PhiType);
            binStream.Write((int)this.Sense);

            // The other nullable values use the same positive-infinity marker for null as the
            // radii.
            binStream.Write(!SuperElevation.HasValue ? double.PositiveInfinity : SuperElevation.Value);
            binStream.Write(!CurveWidening.HasValue ? double.PositiveInfinity : CurveWidening.Value);
            binStream.Write(!TangentRunOut.HasValue ? double.PositiveInfinity : TangentRunOut.Value);
            binStream.Write(TangentRunOutNeeded);

            binStream.Write(CurveLengths.Count);
            foreach (double value in CurveLengths)
                binStream.Write(value);

        }

        #endregion
    }
}

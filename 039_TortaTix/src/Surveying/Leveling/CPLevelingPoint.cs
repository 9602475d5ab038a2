/*
 * Holds one leveling reading: its role as backsight, foresight or intermediate, the station and
 * sighted point names, and four optional numbers. In the binary form a missing number is written
 * as positive infinity and read back as null, so a stored infinity never comes back as a value.
 * The base CPObject part comes first, then this class's own version byte and fields, and
 * SerializeIn must read them in exactly the order SerializeOut writes them.
 */
using System;
using System.IO;
using SysaNix;

namespace TortaTix.Surveying.Leveling
{
    public class CPLevelingPoint : CPObject
    {
        #region Construtores
        /// <summary>
        /// A new point is a foresight with empty names and every number unset.
        /// </summary>
        public CPLevelingPoint() : base()
        {
            PointType = LevelingPointType.Foresight;
            Station = "";
            SightedPoint = "";
            ZDifference = null;
            Z = null;
            CalculatedZ = null;
            HorizontalDistance = null;
        }
        #endregion

        #region Propriedades, Atributos e Campos
        public enum LevelingPointType { Backsight, Foresight, Intermediate };
        public LevelingPointType PointType { get; set; }

        public string Station { get; set; }
        public string SightedPoint { get; set; }
        public double? ZDifference { get; set; }
        public double? Z { get; set; }
        public double? CalculatedZ { get; set; }
        public double? HorizontalDistance { get; set; }
        #endregion

        #region Métodos Públicos
        public override void SerializeIn(BinaryReader binStream)
        {
            byte version;
            double dblValue;

            base.SerializeIn(binStream);

            version = binStream.ReadByte();

            // A version of 0 reads no fields and leaves the values set by the constructor.
            if (version >= 1)
            {
                // The enum is stored as an Int32, so reordering LevelingPointType changes the
                // meaning of stored files.
                PointType = (LevelingPointType)binStream.ReadInt32();
                Station = binStream.ReadString();
                SightedPoint = binStream.ReadString();

                // A Z written as null is stored as +∞ and becomes null again here; a Z of 101.25
                // comes back as 101.25.
                dblValue = binStream.ReadDouble();
                if (dblValue == double.PositiveInfinity)
                {
                    ZDifference = null;
                }
                else
                {
                    ZDifference = dblValue;
                }

                dblValue = binStream.ReadDouble();
                if (dblValue == double.PositiveInfinity)
                {
                    Z = null;
                }
                else
                {
                    Z = dblValue;
                }

                dblValue = binStream.ReadDouble();
                if (dblValue == double.PositiveInfinity)
                {
                    CalculatedZ = null;
                }
                else
                {
                    CalculatedZ = dblValue;
                }

                dblValue = binStream.ReadDouble();
                if (dblValue == double.PositiveInfinity)
                {
                    HorizontalDistance = null;
                }
                else
                {
                    HorizontalDistance = dblValue;
                }
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.Version = 100;
            base.SerializeOut(binStream);

            // This class's own version, written after the base part; SerializeIn reads the fields
            // for any version of 1 or more.
            byte version = 1;

            binStream.Write(version);
            binStream.Write((int)PointType);
            binStream.Write(Station);
            binStream.Write(SightedPoint);
            binStream.Write((ZDifference != null) ? ZDifference.Value : double.PositiveInfinity);
            binStream.Write((Z != null) ? Z.Value : double.PositiveInfinity);
            binStream.Write((CalculatedZ != null) ? CalculatedZ.Value : double.PositiveInfinity);
            binStream.Write((HorizontalDistance != null) ? 
                            HorizontalDistance.Value : double.PositiveInfinity);
        }
        #endregion
    }
}

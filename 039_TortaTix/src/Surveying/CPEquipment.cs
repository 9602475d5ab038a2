/*
 * Describes a surveying instrument: its type, serial number, angle unit, vertical angle origin and
 * optional accuracy figures, and persists them in a fixed binary layout after the base class's own
 * data. Optional numbers are nullable, and a null is stored on disk as positive infinity. IsEqual
 * compares items field by field according to their type, while Equals checks only name, serial
 * number and type. GetHorizontalAngleSD and GetVerticalAngleSD scale a stored accuracy figure by
 * the reading unit and need that figure to be set, which IsValidForStandardError checks for all
 * four figures.
 */
using System;
using System.Collections.Generic;
using SysaNix;
using System.ComponentModel;
using System.IO;


namespace TortaTix.Surveying
{
    public class CPEquipment : CPNameable
    {
        /// <summary>
        /// Fixed Guid assigned to the generic entry that CPEquipmentCollection.AddDefaultData
        /// builds.
        /// </summary>
        public static Guid GuidDefault =  new Guid( "afb3128d-fbde-4448-badb-89beb430a977");
        
        [DefaultValue(EquipmentType.TotalStation)]
        public EquipmentType EquipmentType { get; set; }
        private String serialNumber;
        public String SerialNumber { get { return serialNumber;} set { serialNumber = value; } }

        [DefaultValue(AngularUnit.Degree)]
        public AngularUnit ReadingUnit { get; set; }
        [DefaultValue(VerticalAngleOrigin.Zenithal)]
        public VerticalAngleOrigin VerticalAngleOrigin { get; set; }
        /// <summary>
        /// Null means no value, yet the constructor starts TelescopeHeight at 0.0, while the four
        /// accuracy figures start as null.
        /// </summary>
        public double? TelescopeHeight { get; set; }
        public double? HorizontalAngleSD { get; set; }
        public double? VerticalAngleSD { get; set; }
        public double? DistanceSDMm { get; set; }
        public double? DistanceSDPpm { get; set; }

        [Browsable(false)]
        public bool IsZenithal
        {
            get
            {
                return VerticalAngleOrigin == VerticalAngleOrigin.Zenithal ? true : false;
            }
        }

        [Browsable(false)]
        public bool IsNadiral
        {
            get
            {
                return VerticalAngleOrigin == VerticalAngleOrigin.Nadiral ? true : false;
            }
        }

        [Browsable(false)]
        public bool IsSexagesimal
        {
            get
            {
                return ReadingUnit == AngularUnit.Degree ? true : false;
            }
        }

        [Browsable(false)]
        public bool IsCentesimal
        {
            get
            {
                return ReadingUnit == AngularUnit.Grade ? true : false;
            }
        }

        /// <summary>
        /// Identity is judged by Guid alone, so any item given GuidDefault counts as reserved.
        /// </summary>
        [Browsable(false)]
        public bool Reserved
        {
            get
            {
                if( Guid == GuidDefault )
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Defaults describe a total station read in degrees with a zenithal origin, an empty
        /// serial number, telescope height 0.0 and no accuracy figures.
        /// </summary>
        public CPEquipment()
            :base("","")
        {
            EquipmentType = EquipmentType.TotalStation;
            serialNumber = "";
            ReadingUnit = AngularUnit.Degree;
            VerticalAngleOrigin = VerticalAngleOrigin.Zenithal;
            TelescopeHeight = 0.0;
            HorizontalAngleSD = null;
            VerticalAngleSD = null;
            DistanceSDMm = null;
            DistanceSDPpm = null;
        }

        /// <summary>
        /// Name, serial number and type are compared ignoring case and surrounding spaces. Which
        /// other fields are compared depends on the type: DistanceMeter compares only telescope
        /// height, other types compare angle units and angle accuracy figures, and TotalStation also
        /// compares distance accuracy figures.
        /// </summary>
        public bool IsEqual( CPEquipment eqp )
        {
            bool res;

            res = ( Name.Trim().ToLower() == eqp.Name.Trim().ToLower() );
            res = ( serialNumber.Trim().ToLower() == eqp.serialNumber.Trim().ToLower() ) ? res : false;
            res = ( EquipmentType == eqp.EquipmentType ) ? res : false;

            // Returns as soon as name, serial number or type differ, so the type-specific checks
            // below only run between items of the same type.
            if( res == false )
                return res;

            if( EquipmentType == EquipmentType.DistanceMeter )
            {
                // Nullable == is lifted: two nulls are equal, and a null compared with a number is
                // not.
                res = ( TelescopeHeight == eqp.TelescopeHeight ) ? true : false;
            }
            else
            {
                res = ( ReadingUnit == eqp.ReadingUnit && VerticalAngleOrigin == eqp.VerticalAngleOrigin ) ? true : false;
                res = ( HorizontalAngleSD == eqp.HorizontalAngleSD ) ? res : false;
                res = ( VerticalAngleSD == eqp.VerticalAngleSD ) ? res : false;
            }

            if( res == false )
                return res;

            // Distance accuracy is compared only after the angle fields above have matched, and
            // only for total stations.
            if( EquipmentType == EquipmentType.TotalStation )
            {
                res = ( DistanceSDMm == eqp.DistanceSDMm ) ? true : false;
                res = ( DistanceSDPpm == eqp.DistanceSDPpm ) ? res : false;
            }
            
            return res;
        }

        public override string ToString()
        {
            return String.Format("{0}", SerialNumber);
        }

        /// <summary>
        /// True only when all four accuracy figures are set; telescope height is not checked.
        /// </summary>
        public bool IsValidForStandardError()
        {
            bool res;

            res = ( HorizontalAngleSD != null ) ? true : false;
            res = ( VerticalAngleSD != null ) ? res : false;
            res = ( DistanceSDMm != null ) ? res : false;
            res = ( DistanceSDPpm != null ) ? res : false;
            
            return res;
        }

        public double GetHorizontalAngleSD()
        {
            return GetAngleSD(true);
        }

        public double GetVerticalAngleSD()
        {
            return GetAngleSD(false);
        }

        /// <summary>
        /// HorizontalAngleSD.Value and the (double) cast both throw InvalidOperationException when
        /// the chosen figure is null. Degree readings are scaled by 4.84813681109536e-06 and grade
        /// readings by 0.015707963267948967; any other unit returns the figure unchanged. Example:
        /// a degree-unit figure of 2 gives about 9.70e-06.
        /// </summary>
        private double GetAngleSD(bool horizontal)
        {
            double value = horizontal ? HorizontalAngleSD.Value : (double)VerticalAngleSD;

            if (ReadingUnit == AngularUnit.Degree)
            {
                return value * 4.84813681109536e-06;
            }

            if (ReadingUnit == AngularUnit.Grade)
            {
                return value * 0.015707963267948967;
            }

            return value;
        }

        /// <summary>
        /// Builds a new dictionary on every call, mapping the three equipment types to display
        /// names from CPSurveyingStringTable.
        /// </summary>
        public static Dictionary<EquipmentType, String> GetEquipmentTypeName()
        {
            return new Dictionary<EquipmentType, String> {
                    { EquipmentType.TotalStation, CPSurveyingStringTable.TotalStation },
                    { EquipmentType.DistanceMeter, CPSurveyingStringTable.DistanceMeter },
                    { EquipmentType.Theodolite, CPSurveyingStringTable.Theodolite }                    
            };
        }

        /// <summary>
        /// Stricter than IsEqual on text: names use culture-sensitive, case-sensitive CompareTo and
        /// serial numbers use exact ==, with no trimming; unit and accuracy fields are not
        /// compared.
        /// </summary>
        public bool Equals(CPEquipment eqp)
        {
            return (Name.CompareTo(eqp.Name) == 0 &&
                serialNumber == eqp.serialNumber && EquipmentType == eqp.EquipmentType);
        }

        /// <summary>
        /// Must read in exactly the order SerializeOut writes: base data, type as Int32, the serial
        /// string, reading unit and vertical origin as Int32, then five doubles. Each double equal
        /// to positive infinity becomes null, so a value that really was infinity also reads back
        /// as null.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            EquipmentType = (EquipmentType)binStream.ReadInt32();
            serialNumber = binStream.ReadString();
            ReadingUnit = (AngularUnit)binStream.ReadInt32();
            VerticalAngleOrigin = (VerticalAngleOrigin)binStream.ReadInt32();

            double data = binStream.ReadDouble();
            TelescopeHeight = (data != double.PositiveInfinity) ? data : null;

            data = binStream.ReadDouble();
            HorizontalAngleSD = (data != double.PositiveInfinity) ? data : null;

            data = binStream.ReadDouble();
            VerticalAngleSD = (data != double.PositiveInfinity) ? data : null;

            data = binStream.ReadDouble();
            DistanceSDMm = (data != double.PositiveInfinity) ? data : null;

            data = binStream.ReadDouble();
            DistanceSDPpm = (data != double.PositiveInfinity) ? data : null;
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write((int)EquipmentType);
            binStream.Write(serialNumber);
            binStream.Write((int)ReadingUnit);
            binStream.Write((int)VerticalAngleOrigin);
            
            // A null is written as positive infinity, the marker SerializeIn turns back into null.
            binStream.Write( TelescopeHeight == null? double.PositiveInfinity : (double)TelescopeHeight);
            binStream.Write( HorizontalAngleSD == null ? double.PositiveInfinity : (double)HorizontalAngleSD);
            binStream.Write( VerticalAngleSD == null ? double.PositiveInfinity : (double)VerticalAngleSD);
            binStream.Write( DistanceSDMm == null ? double.PositiveInfinity : (double)DistanceSDMm);
            binStream.Write( DistanceSDPpm == null ? double.PositiveInfinity : (double)DistanceSDPpm);
        }
    }
}

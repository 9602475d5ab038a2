using System;
using System.ComponentModel;
using SysaNix;
using TortaTix.Roads.HorizontalAlignment;

namespace TortaTix.Roads.Sections
{
    /// <summary>
    /// Defines a range for applying the vegetal layer considering its height
    /// </summary>
    public class CPVegetalLayerRange : CPObject
    {
        /// <summary>
        /// Returns the progressive of the initial application point. The progressive
        /// is the main stake on a temp where the user write a range.
        /// This property is for compatibility only.
        ///  USE: Stake.Progressive;
        /// </summary>
        public double? Progressive
        {
            get
            {
                // Reads go through Stake, never the prog field; the setter puts the value on a new
                // Stake, so a value set here is what the getter returns.
                if (Stake == null) return null;
                // Positive infinity is the "no station" marker, both in memory and in the file,
                // and is reported as null.
                if (Stake.Progressive == double.PositiveInfinity) return null;
                return Stake.Progressive;
            }
            set 
            {
                if (!value.HasValue)
                {
                    prog = double.PositiveInfinity;
                    Stake = new CPStake((CPStakeout)null) { Progressive = prog };
                    return;
                }
                prog = value.Value; 
                Stake = new CPStake((CPStakeout)null) { Progressive = prog };
            }
        }


        /// <summary>
        /// Returns the name of the initial application point. The progressive
        /// is the main stake on a temp where the user write a range.
        /// </summary>
        public string StakeName
        {
            get
            {
                // An unset station gives an empty name whatever stakeName holds; the name is
                // always rebuilt from the station, notation and interval.
                if (Progressive == null) return "";
                return CPStakeFormatter.ToString( Progressive.Value,
                                                  StakeNotation,
                                                  StakeoutInterval );
            }
            set
            {
                // This value is stored but never read by the getter shown here.
                stakeName = value;
            }
        }

        /// <summary>
        /// Returns the height for applying the vegetal layer.
        /// </summary>
        public double? Height
        {
            get
            {
                // Positive infinity stands for "no height", so a null Height survives the binary
                // round trip as a plain double.
                if (height == double.PositiveInfinity) return null;
                return height;
            }
            set 
            {
                if (!value.HasValue)
                {
                    height = double.PositiveInfinity;
                    return;
                }
                height = value.Value;
            }
        }

        /// <summary>
        /// Notation used for formatting the stake name.
        /// </summary>
        [Browsable(false)]
        private StakingNotation StakeNotation { get; set; }
        [Browsable(false)]
        private double StakeoutInterval { get; set; }

        [Browsable( false )]
        public bool IsValid
        {
            get
            {
                // StakeName is empty only when Progressive is null, so in practice this reduces to
                // the station being set.
                if( Progressive != null && StakeName != "" )
                    return true;

                return false;
            }
        }

        private double prog = double.PositiveInfinity;
        private string stakeName = "";
        private double height = double.PositiveInfinity;

        /// <summary>
        /// The "main" stake on a temp where the user write a range. 
        /// </summary>
        [Browsable(false)]
        public CPStake Stake { get; set; }

        //===============================================================================================
        public CPVegetalLayerRange()
            : base(ObjectType.Geometric, 1)
        {
            // Defaults used when no notation is given, for example an interval of 20 between
            // stakes.
            StakeNotation = StakingNotation.Km3;
            StakeoutInterval = 20;

            // The stake starts at the infinity marker so Progressive reads null until a station is
            // assigned.
            Stake = new CPStake((CPStakeout)null);
            Stake.Progressive = double.PositiveInfinity;
        }

        public CPVegetalLayerRange( StakingNotation not, double interval )
            :
            base( ObjectType.Geometric, 1 )
        {
            StakeNotation = not;
            StakeoutInterval = interval;

            Stake = new CPStake((CPStakeout)null);
            Stake.Progressive = double.PositiveInfinity;
        }


        /*===========================================================================================*/
        //Serialization methods
        /*===========================================================================================*/

        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (Version >= 1)
            {
                // A fresh stake replaces any existing one; only its progressive is stored in the
                // file.
                Stake = new CPStake((CPStakeout)null);
                Stake.Progressive = binStream.ReadDouble();

                double height = binStream.ReadDouble();
                // The infinity marker written by SerializeOut maps back to a null height.
                if (height == double.PositiveInfinity)
                    Height = null;
                else
                    Height = height;
            }
        }

        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // Layout after the base data is two doubles, the progressive and then the height, each
            // infinity when unset.
            if (Stake == null || Stake.Progressive == null)
                binStream.Write(double.PositiveInfinity);
            else
                binStream.Write(Stake.Progressive.Value);

            
            if (Height == null)
                binStream.Write(double.PositiveInfinity);
            else
                binStream.Write(Height.Value);

        }
    }
}

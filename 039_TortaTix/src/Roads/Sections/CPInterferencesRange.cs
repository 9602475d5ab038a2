/*
 * Holds a start and end chainage for an interferences range, keeping each one on its own CPStake
 * and formatting it as a stake name with the stored notation and interval. Positive infinity on a
 * stake's Progressive means "not set", and the nullable StartProgressive and EndProgressive
 * properties turn it, like a null, into null. IsValid uses those properties to require both ends.
 * Serialization writes the two values after the base data and reads them back into new stakes;
 * notation and interval are not written, so a range read from a stream keeps the ones its
 * constructor gave it.
 */
using System;
using System.ComponentModel;
using System.IO;
using SysaNix;
using TortaTix.Roads.HorizontalAlignment;

namespace TortaTix.Roads.Sections
{
    /// <summary>
    /// Interferences range
    /// </summary>
    public class CPInterferencesRange : CPObject
    {
        #region Private fields
        /// <summary>
        /// Positive infinity is the "not set" marker, matching the Progressive given to new stakes.
        /// </summary>
        double progStart = double.PositiveInfinity;
        double progEnd = double.PositiveInfinity;

        string startStakeName = "";
        string endStakeName = "";
        #endregion

        #region Public properties
        /// <summary>
        /// Initial progressive
        /// </summary>
        public double? StartProgressive
        {
            get
            {
                // Either a missing stake, an infinite Progressive or a null Progressive reads as
                // unset; for example a stake at 120.5 returns 120.5 and one at infinity returns
                // null.
                if (StartStake == null || StartStake.Progressive == double.PositiveInfinity || StartStake.Progressive == null)
                    return null;
                else
                    return StartStake.Progressive;
            }
            set
            {
                // The setter stores into a private field and puts the value on a new StartStake,
                // which is what the getter reads back.
                if (value == null)
                    progStart = double.PositiveInfinity;
                else
                    progStart = value.Value;
                StartStake = new CPStake((CPStakeout)null) { Progressive = progStart };
            }
        }
        /// <summary>
        /// Start stake name
        /// </summary>
        public string StartStakeName
        {
            get
            {
                // An unset start gives an empty name, which IsValid treats as not valid.
                if (StartProgressive == null)
                    return "";

                // The name is always rebuilt from the progressive, notation and interval, so the
                // text stays in step with the stake.
                return CPStakeFormatter.ToString(StartProgressive.Value, StakeNotation, StakeoutInterval);
            }
            set { startStakeName = value; }
        }
        /// <summary>
        /// Final progressive
        /// </summary>
        public double? EndProgressive
        {
            get
            {
                // Same unset rule as the start: no stake, infinity or null all give null.
                if (EndStake == null || EndStake.Progressive == double.PositiveInfinity || EndStake.Progressive == null)
                    return null;
                else
                    return EndStake.Progressive;
            }
            set
            {
                // Assigning null stores infinity, which the getter turns back into null through
                // the new EndStake.
                if (value == null)
                    progEnd = double.PositiveInfinity;
                else
                    progEnd = value.Value;
                EndStake = new CPStake((CPStakeout)null) { Progressive = progEnd };
            }
        }
        /// <summary>
        /// End stake name
        /// </summary>
        public string EndStakeName
        {
            get
            {
                if (EndProgressive == null)
                    return "";

                return CPStakeFormatter.ToString(EndProgressive.Value, StakeNotation, StakeoutInterval);
            }
            set { endStakeName = value; }
        }
        /// <summary>
        /// Set only by the constructors and used only to format stake names.
        /// </summary>
        [Browsable(false)]
        private StakingNotation StakeNotation { get; set; }
        [Browsable(false)]
        private double StakeoutInterval { get; set; }
        /// <summary>
        /// Start stake
        /// </summary>
        [Browsable(false)]
        public CPStake StartStake { get; set; }
        /// <summary>
        /// END Stake
        /// </summary>
        [Browsable(false)]
        public CPStake EndStake { get; set; }
        /// <summary>
        /// Validates if it is valid
        /// </summary>
        [Browsable(false)]
        public bool IsValid
        {
            get
            {
                // Both ends must have a progressive and a non-empty formatted name; the start and
                // end are not compared with each other.
                if (StartProgressive != null && StartStakeName != "")
                {
                    if (EndProgressive != null && EndStakeName != "")
                        return true;
                }

                return false;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public CPInterferencesRange() : base(SysaNix.ObjectType.Undefined, 1)
        {
            // Defaults used when no notation or interval is given: Km3 notation and an interval of
            // 20.
            StakeNotation = StakingNotation.Km3;
            StakeoutInterval = 20;
            StartStake = new CPStake((CPStakeout)null) { Progressive = double.PositiveInfinity };
            EndStake = new CPStake((CPStakeout)null) { Progressive = double.PositiveInfinity };
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="notation">Staking notation</param>
        /// <param name="interval">Staking interval</param>
        public CPInterferencesRange(StakingNotation notation, double interval) : base(SysaNix.ObjectType.Undefined, 1)
        {
            StakeNotation = notation;
            StakeoutInterval = interval;
            StartStake = new CPStake((CPStakeout)null) { Progressive = double.PositiveInfinity };
            EndStake = new CPStake((CPStakeout)null) { Progressive = double.PositiveInfinity };
        }
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="interf">Interference</param>
        public CPInterferencesRange(CPInterferencesRange interf) : base(SysaNix.ObjectType.Undefined, 1)
        {
            // Copies values into new stakes instead of sharing the other range's CPStake objects,
            // so later changes to one range do not reach the other.
            StakeNotation = interf.StakeNotation;
            StakeoutInterval = interf.StakeoutInterval;
            StartStake = new CPStake((CPStakeout)null) { Progressive = interf.StartStake.Progressive };
            EndStake = new CPStake((CPStakeout)null) { Progressive = interf.EndStake.Progressive };
        }
        #endregion

        #region Serialization
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            // Two doubles follow the base data, start then end; an infinity read here shows as an
            // unset progressive through the getters.
            if (Version >= 1)
            {
                StartStake = new CPStake((CPStakeout)null) { Progressive = binStream.ReadDouble() };
                EndStake = new CPStake((CPStakeout)null) { Progressive = binStream.ReadDouble() };
            }
        }
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            // A null Progressive is written as infinity so the stream always holds two doubles and
            // reads back as unset.
            if (StartStake.Progressive == null)
                binStream.Write(double.PositiveInfinity);
            else
                binStream.Write(StartStake.Progressive.Value);

            if (EndStake.Progressive == null)
                binStream.Write(double.PositiveInfinity);
            else
                binStream.Write(EndStake.Progressive.Value);
        }
        #endregion
    }
}

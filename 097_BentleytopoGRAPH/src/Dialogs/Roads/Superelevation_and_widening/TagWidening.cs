/*
 * Row of widening values at one station, with a nullable progressive distance, nullable left and
 * right widening values, and stake text derived from the progressive distance; DisplayName
 * attributes supply the column labels.
 */
using System;
using System.ComponentModel;

using SysaNix;
using TortaTix.Roads;

namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{
    class TagWidening
    {
        [DisplayName("Stake")]
        public string Stake
        {
            get
            {
                // Without a progressive distance there is nothing to format, so the stake reads as
                // empty.
                if (Progressive == null) return "";

                // The text depends on the notation and interval, which default to Km3 and 20
                // unless the two-argument constructor sets them.
                return CPStakeFormatter.ToString((double)Progressive, StakingNotation, StakeoutInterval);
            }
            set { stake = value; }
        }

        [DisplayName("Progressive")]
        public Nullable<double> Progressive { get; set; }

        [DisplayName("Left Side")]
        public Nullable<double> Left { get; set; }

        [DisplayName("Right Side")]
        public Nullable<double> Right { get; set; }

        private StakingNotation StakingNotation = StakingNotation.Km3;
        private double StakeoutInterval = 20;

        string stake = "";

        public TagWidening()
        {
        }

        public TagWidening(string stake, double progressive, double left, double right)
        {
            this.stake = stake;
            // Any argument equal to PositiveInfinity is stored as null, so that side or the
            // distance shows as blank.
            this.Progressive = progressive == double.PositiveInfinity ? null : progressive;
            this.Left = left == double.PositiveInfinity ? null : left;
            this.Right = right == double.PositiveInfinity ? null : right;
        }

        public TagWidening(StakingNotation notation, double dInterval)
        {
            StakingNotation = notation;
            StakeoutInterval = dInterval;
        }
    }
}

/*
 * Row of superelevation values at one station: a nullable progressive distance, nullable left and
 * right values, and stake text built from the progressive distance.
 */
using System;

using SysaNix;
using TortaTix.Roads;

namespace Bentley.topoGRAPH.Dialogs.Roads.Superelevation_and_widening
{   
    class TagSuperelevation
    {
        public string Stake
        {
            get
            {
                // Stake is recomputed from Progressive on each read, and a row without a
                // progressive shows an empty stake.
                if (Progressive == null) return "";

                return CPStakeFormatter.ToString((double)Progressive, StakingNotation, StakeoutInterval);
            }
            set { stake = value; }
        }

        public Nullable<double> Progressive { get; set; }

        public Nullable<double> Left { get; set; }

        public Nullable<double> Right { get; set; }

        private StakingNotation StakingNotation = StakingNotation.Km3;
        private double StakeoutInterval = 20;

        string stake = "";

        public TagSuperelevation()
        {
        }

        public TagSuperelevation(string stake, double progressive, double left, double right)
        {
            this.stake = stake;
            // PositiveInfinity arguments become null, so those cells show empty instead of
            // infinity.
            this.Progressive = progressive == double.PositiveInfinity ? null : progressive;
            this.Left = left == double.PositiveInfinity ? null : left;
            this.Right = right == double.PositiveInfinity ? null : right;
        }

        /// <summary>
        /// Only the stake notation and interval are set here; Progressive, Left and Right stay null
        /// until assigned.
        /// </summary>
        public TagSuperelevation(StakingNotation notation, double dInterval)
        {
            StakingNotation = notation;
            StakeoutInterval = dInterval;
        }

    }
}

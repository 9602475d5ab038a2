/*
 * Adapts a vertical-alignment CPPiv for editing in a property grid. Name, Station and Elevation
 * read and write through to the hidden Piv, turning its PositiveInfinity unset marker into null
 * and back. Stake is a text view of Station, formatted with the road document's staking notation
 * and the alignment's stakeout interval. The road document is reached by walking up from the
 * alignment given to the constructor, so Stake depends on that alignment being set.
 */
using System.ComponentModel;
using SysaNix;
using TortaTix;
using TortaTix.Roads;
using CPGraphic.Document;
using TortaTix.Roads.VerticalAlignment;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    internal class TagPiv
    {
        [Browsable(false)]
        public TortaTix.Roads.VerticalAlignment.CPPiv Piv { get; set; }

        public PivType? PivType { get; set; }

        [Browsable(false)]
        private CPVAlignment vAlignment { get; set; }

        /// <summary>
        /// Takes the ancestor two Parent levels above the stakeout and casts it. The cast throws
        /// unless that object is a CPGraphDocRoad.
        /// </summary>
        [Browsable(false)]
        private CPGraphDocRoad GraphDocRoad
        {
            get { return (CPGraphDocRoad)vAlignment.Stakeout.Parent.Parent; }
        }

        public string Name
        {
            get
            {
                return Piv != null
                    ? Piv.Name
                    : null;
            }
            set { if (Piv != null) Piv.Name = value; }
        }

        /// <summary>
        /// Returns an empty string when Piv is missing or Station is unset. The empty setter drops
        /// any typed text, so the shown value always comes from Station.
        /// </summary>
        public string Stake
        {
            get
            {
                return (Piv == null || Piv.Station == double.PositiveInfinity)
                    ? ""
                    : CPStakeFormatter.ToString(Piv.Station,
                            GraphDocRoad.Settings.RoadSettings.StakingNotation,
                            vAlignment.Stakeout.StakeoutInterval);
            }
            set { }
        }

        public double? Station
        {
            get
            {
                return (Piv != null && Piv.Station != double.PositiveInfinity)
                    ? Piv.Station
                    : null;
            }
            set
            {
                if (Piv == null)
                    return;

                if (!value.HasValue)
                {
                    Piv.Station = double.PositiveInfinity;
                    return;
                }

                Piv.Station = value.Value;
            }
        }

        public double? Elevation
        {
            get
            {
                return (Piv != null && Piv.Elevation != double.PositiveInfinity)
                    ? Piv.Elevation
                    : null;
            }
            set
            {
                if (Piv == null)
                    return;

                if (!value.HasValue)
                {
                    Piv.Elevation = double.PositiveInfinity;
                    return;
                }

                Piv.Elevation = value.Value;
            }
        }

        /// <summary>
        /// Stores the alignment that GraphDocRoad and Stake navigate from.
        /// </summary>
        public TagPiv(CPVAlignment vAlign)
        {
            vAlignment = vAlign;
        }

        public TagPiv(TagPiv tag)
        {
            Piv = TortaTix.Roads.VerticalAlignment.CPPiv.Copy(tag.Piv);
            PivType = tag.PivType;
        }
    }
}

/*
 * Adapts a vertical curve (CPCurveV) for editing in a property grid. The hidden Curve holds the
 * data and all other properties except CurveType pass through to it, using null for the curve's
 * PositiveInfinity unset marker. CurveType picks which curve fields StartStation and
 * StartElevation use, so it should be set before those are read or written. StartStake formats the
 * start station with settings taken from the road document. That document is found by walking up
 * from the alignment given to the constructor.
 */
using System.ComponentModel;
using SysaNix;
using TortaTix.Roads;
using CPGraphic.Document;
using TortaTix;
using TortaTix.Roads.VerticalAlignment;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    internal class TagVCurve
    {        
        [Browsable(false)]
        public TortaTix.Roads.VerticalAlignment.CPCurveV Curve { get; set; }

        public CurveVType? CurveType { get; set; }

        [Browsable(false)]
        public CPGraphDocRoad GraphDocRoad
        {
            // Casts the ancestor two Parent levels above the stakeout, which throws unless it is a
            // CPGraphDocRoad.
            get { return (CPGraphDocRoad)VAlignment.Stakeout.Parent.Parent; }
        }

        [Browsable(false)]
        public CPVAlignment VAlignment { get; set; }

        public string StartPointName
        {
            get
            {
                return (Curve == null)
                    ? null
                    : Curve.StartPointName;
            }
            set { if (Curve != null) Curve.StartPointName = value; }
        }

        /// <summary>
        /// Always formats Curve.StartStation, even for a parabola whose StartStation property reads
        /// PcvStation. Returns an empty string when the curve is missing or that station is unset,
        /// and the empty setter discards edits.
        /// </summary>
        public string StartStake
        {
            get
            {
                return (Curve == null || Curve.StartStation == double.PositiveInfinity)
                    ? ""
                    : CPStakeFormatter.ToString(Curve.StartStation,
                            GraphDocRoad.Settings.RoadSettings.StakingNotation,
                            VAlignment.Stakeout.StakeoutInterval);
            }
            set { }
        }

        /// <summary>
        /// Example: with CurveType Parabola, assigning 100.0 writes PcvStation and leaves
        /// StartStation alone. With any other type, or a null CurveType (the comparison is then
        /// false), it writes StartStation instead.
        /// </summary>
        public double? StartStation
        {
            get
            {
                if (Curve == null)
                    return null;

                if (CurveType == CurveVType.Parabola)
                {
                    return (Curve.PcvStation != double.PositiveInfinity)
                        ? Curve.PcvStation
                        : null;
                }
                else
                {
                    return (Curve.StartStation != double.PositiveInfinity)
                        ? Curve.StartStation
                        : null;
                }
            }
            set
            {
                if (Curve == null)
                    return;

                if (CurveType == CurveVType.Parabola)
                {
                    if (!value.HasValue)
                    {
                        Curve.PcvStation = double.PositiveInfinity;
                        return;
                    }

                    Curve.PcvStation = value.Value;
                }
                else
                {
                    if (!value.HasValue)
                    {
                        Curve.StartStation = double.PositiveInfinity;
                        return;
                    }

                    Curve.StartStation = value.Value;
                }
            }
        }

        /// <summary>
        /// Follows the same CurveType switch as StartStation, choosing between PcvElevation and
        /// StartElevation.
        /// </summary>
        public double? StartElevation
        {
            get
            {
                if (Curve == null)
                    return null;

                if (CurveType == CurveVType.Parabola)
                {
                    return (Curve.PcvElevation != double.PositiveInfinity)
                        ? Curve.PcvElevation
                        : null;
                }
                else
                {
                    return (Curve.StartElevation != double.PositiveInfinity)
                        ? Curve.StartElevation
                        : null;
                }
            }
            set
            {
                if (Curve == null)
                    return;

                if (CurveType == CurveVType.Parabola)
                {
                    if (!value.HasValue)
                    {
                        Curve.PcvElevation = double.PositiveInfinity;
                        return;
                    }

                    Curve.PcvElevation = value.Value;
                }
                else
                {
                    if (!value.HasValue)
                    {
                        Curve.StartElevation = double.PositiveInfinity;
                        return;
                    }

                    Curve.StartElevation = value.Value;
                }
            }
        }

        /// <summary>
        /// Reads null unless both StartStation and IncomingGradient are set, so a stored gradient
        /// stays hidden while the start station is unset. The setter writes IncomingGradient
        /// regardless of the station.
        /// </summary>
        [Browsable(false)]
        public double? Gradient
        {
            get
            {
                return (Curve != null && Curve.StartStation != double.PositiveInfinity && 
                    Curve.IncomingGradient != double.PositiveInfinity)
                    ? Curve.IncomingGradient
                    : null;
            }
            set
            {
                if (Curve == null)
                    return;

                if (!value.HasValue)
                {
                    Curve.IncomingGradient = double.PositiveInfinity;
                    return;
                }

                Curve.IncomingGradient = value.Value;
            }
        }

        /// <summary>
        /// Stores the alignment that GraphDocRoad and StartStake depend on.
        /// </summary>
        public TagVCurve(CPVAlignment vAlign)
        {
            VAlignment = vAlign;
        }
    }
}

/*
 * Holds a stake's editable values as independent auto-properties. Only the hidden Stake refers to
 * the alignment object, and nothing here moves values between it and the other properties.
 */
using System.ComponentModel;

using TortaTix;
using TortaTix.General;
using TortaTix.Roads;

namespace Bentley.topoGRAPH.Dialogs.Roads
{
    internal class TagStake
    {        
        [Browsable(false)]
        public TortaTix.Roads.HorizontalAlignment.CPStake Stake { get; set; }

        public double? Progressive { get; set; }

        public string Description { get; set; }

        public string Name { get; set; }

        public CPAzimuth Azimuth { get; set; }

        public double? X { get; set; }

        public double? Y { get; set; }

        public double? Z { get; set; }

        public double? SingleAxisZ { get; set; }

        public double? LeftAxisZ { get; set; }

        public double? RightAxisZ { get; set; }
        
    }
}

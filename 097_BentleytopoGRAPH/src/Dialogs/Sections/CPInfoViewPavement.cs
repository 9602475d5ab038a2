/*
 * Holds the pavement options for a section view as plain auto-properties, filled with defaults by
 * the constructor.
 */
using System;

using TortaTix;
using TortaTix.Roads.Sections.Template;

namespace Bentley.topoGRAPH.Dialogs.Sections
{
    public class CPInfoViewPavement
    {
        public Double? NaturalSlope { get; set; }

        public Double? LeftSuperElevation { get; set; }

        public Double? RightSuperElevation { get; set; }

        public Double? LeftWidening { get; set; }

        public Double? RightWidening { get; set; }

        public Double? EPoint { get; set; }

        public PlatformCamber PlatformCamber { get; set; }

        public CurveHSense CurveSense { get; set; }

        public ShoulderSlope ShoulderSlope { get; set; }

        public PlatformTurn PlatformTurn { get; set; }

        public Boolean UseLeftShoulder { get; set; }

        public Boolean UseRightShoulder { get; set; }

        /// <summary>
        /// NaturalSlope and EPoint start at 0.0. Both super-elevations and both widenings start as
        /// null. The enums start at LeftCamber, Aligned, Adjusted and Internal, and both shoulders
        /// start enabled.
        /// </summary>
        public CPInfoViewPavement()
        {
            this.NaturalSlope = 0.0;
            this.LeftSuperElevation = null;
            this.RightSuperElevation = null;
            this.LeftWidening = null;
            this.RightWidening = null;
            this.EPoint = 0.0;
            this.PlatformCamber = PlatformCamber.LeftCamber;
            this.CurveSense = global::TortaTix.CurveHSense.Aligned;
            this.ShoulderSlope = ShoulderSlope.Adjusted;
            this.PlatformTurn = PlatformTurn.Internal;
            this.UseLeftShoulder = true;
            this.UseRightShoulder = true;
        }
    }
}

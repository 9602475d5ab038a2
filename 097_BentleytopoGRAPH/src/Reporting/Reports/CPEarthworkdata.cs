/*
 * Holds a set of optional distance and elevation values for named points, which other code fills
 * in and reads back for reporting. Each point has a Distance field and an Elevation field, and the
 * fields run from the left embankment offset, through the left shoulders and platform, the median,
 * and the right platform and shoulders, to the right embankment offset.
 */
namespace Bentley.topoGRAPH.Reporting.Reports
{
    /// <summary>
    /// Every field is a public nullable double that starts as null, so a reader can tell a point
    /// that was never set from one set to zero.
    /// </summary>
    public class CPEarthworkdata
    {
        public double? embankmentOffsetLeftDistance = null;
        public double? embankmentOffsetLeftElevation = null;
        public double? embankmentStartLeftDistance = null;
        public double? embankmentStartLeftElevation = null;
        public double? leftBorderSingleLeftShoulderDistance = null;
        public double? leftBorderSingleLeftShoulderElevation = null;
        public double? leftBorderSingleLeftPlatformDistance = null;
        public double? leftBorderSingleLeftPlatformElevation = null;
        public double? centerSingleLeftPlatformDistance = null;
        public double? centerSingleLeftPlatformElevation = null;
        public double? rightBorderSingleLeftPlatformDistance = null;
        public double? rightBorderSingleLeftPlatformElevation = null;
        public double? rightBorderSingleLeftShoulderDistance = null;
        public double? rightBorderSingleLeftShoulderElevation = null;
        /// <summary>
        /// The median pair is the middle one of fifteen pairs, with seven pairs before it and seven
        /// after.
        /// </summary>
        public double? medianDistance = null;
        public double? medianElevation = null;
        public double? leftBorderRightShoulderDistance = null;
        public double? leftBorderRightShoulderElevation = null;
        public double? leftBorderRightPlatformDistance = null;
        public double? leftBorderRightPlatformElevation = null;
        public double? centerRightPlatformDistance = null;
        public double? centerRightPlatformElevation = null;
        public double? rightBorderRightPlatformDistance = null;
        public double? rightBorderRightPlatformElevation = null;
        public double? rightBorderRightShoulderDistance = null;
        public double? rightBorderRightShoulderElevation = null;
        public double? embankmentStartRightDistance = null;
        public double? embankmentStartRightElevation = null;
        public double? embankmentOffsetRightDistance = null;
        public double? embankmentOffsetRightElevation = null;
    }
}

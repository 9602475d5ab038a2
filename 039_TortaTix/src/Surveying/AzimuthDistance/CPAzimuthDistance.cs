using TortaTix.General;

namespace TortaTix.Surveying.AzimuthDistance
{
    /// <summary>
    /// Azimuth and Distance class
    /// </summary>
    public class CPAzimuthDistance : CPGeomNameableObject
    {
        /// <summary>
        /// Point Name
        /// </summary>
        public string Point { get; set; }

        /// <summary>
        /// Point X Coordinate
        /// </summary>
        public double? CoordX { get; set; }

        /// <summary>
        /// Point Y Coordinate
        /// </summary>
        public double? CoordY { get; set; }

        /// <summary>
        /// Point Azimuth
        /// </summary>
        public CPAngle Azimuth { get; set; }

        /// <summary>
        /// Point Distance
        /// </summary>
        public double? Distance { get; set; }

        /// <summary>
        /// Setup Constructor
        /// </summary>
        /// <param name="point"> Point name </param>
        /// <param name="x"> Point X Coordinate </param>
        /// <param name="y"> Point Y Coordinate </param>
        /// <param name="azi"> Point Azimuth </param>
        /// <param name="dist"> Point Distance </param>
        public CPAzimuthDistance(string point, double? x, double? y, CPAngle azi, double? dist)
            : base(GeometricType.Undefined, "", "")
        {
            // The azimuth is stored by reference, not copied.
            this.Point = point;
            this.CoordX = x;
            this.CoordY = y;
            this.Azimuth = azi;
            this.Distance = dist;
        }
    }
}

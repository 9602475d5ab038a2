/*
 * Holds one measured horizontal distance and elevation difference from a station to a foresight
 * point, with their standard errors and the equipment used.
 */
using System;

namespace TortaTix.Surveying
{
    public class CPLinearReading
    {
        public String StationName { get; set; }
        public String ForeSightName { get; set; }
        public double HorizontalDistance { get; set; }
        public double DeltaElevation { get; set; }
        public CPEquipment Equipment { get; set; }
        public double DistanceStandardError { get; set; }
        public double DeltaElevStandardError { get; set; }
        public SightType TypeOfSight { get; set; }

        /// <summary>
        /// Measured values and errors start at positive infinity as the unset marker, and the names
        /// stay null unless the other constructor sets them.
        /// </summary>
        public CPLinearReading()
        {
            HorizontalDistance = double.PositiveInfinity;
            DeltaElevation = double.PositiveInfinity;
            Equipment = new CPEquipment();
            DistanceStandardError = double.PositiveInfinity;
            DeltaElevStandardError = double.PositiveInfinity;
        }
        
        public CPLinearReading(String occName, String fsName, CPEquipment eqp)
            :this()
        {
            StationName = occName;
            ForeSightName = fsName;
            Equipment = eqp;
        }
    }
}

/*
 * Holds one horizontal angle observation taken at a station between a backsight and a foresight,
 * with its equipment and standard error. Callers fill in the two direction readings and then call
 * CalculateHorizontalAngle, which writes the derived angle into HorizontalAngle and returns that
 * same object.
 */
using System;
using TortaTix.General;

namespace TortaTix.Surveying
{
    public class CPAngularReading
    {
        public String StationName { get; set; }
        public String BackSightName { get; set; }
        public String ForeSightName { get; set; }
        public CPAngle HorizontalAngle { get; set; }
        public CPAngle HorizontalBackSightAngle { get; set; }
        public CPAngle HorizontalForeSightAngle { get; set; }
        public ReadingType TypeOfReading { get; set; }
        public double StandardError { get; set; }
        public CPEquipment Equipment { get; set; }

        public CPAngularReading()
        {
            HorizontalAngle = new CPAngle();
            HorizontalBackSightAngle = new CPAngle();
            HorizontalForeSightAngle = new CPAngle();
            TypeOfReading = ReadingType.Clockwise;
            Equipment = new CPEquipment();

           BackSightName = "";
           StationName = "";
           ForeSightName = "";
           // Positive infinity is the marker this class treats as not yet known, and
           // CalculateHorizontalAngle applies the same test to the direction readings.
           StandardError = double.PositiveInfinity;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the three angle objects already exist
        /// and only the names and equipment are replaced.
        /// </summary>
        public CPAngularReading(String bsName, String occName, String fsName, CPEquipment eqp)
            :this() 
        {
            BackSightName = bsName;
            StationName = occName;
            ForeSightName = fsName;
            Equipment = eqp;
        }

        public CPAngle CalculateHorizontalAngle()
        {
            double backSightAngle = HorizontalBackSightAngle.Radian;
            double foreSightAngle = HorizontalForeSightAngle.Radian;

            // If either direction is still at positive infinity, the result is set to infinity too
            // instead of subtracting unset values.
            if (backSightAngle == double.PositiveInfinity || foreSightAngle == double.PositiveInfinity)
            {
                HorizontalAngle.Radian = double.PositiveInfinity;
                return HorizontalAngle;
            }

            // Example: backsight 5.0 rad and foresight 1.0 rad give -4.0, which is raised by 2π to
            // about 2.283 rad, so directions within [0, 2π) yield an angle in that range.
            double horizAngle = foreSightAngle - backSightAngle;
            if (horizAngle < 0.0)
            {
                horizAngle += 2.0 * Math.PI;
            }

            HorizontalAngle.Radian = horizAngle;

            // For counterclockwise readings, the clockwise result is replaced by whatever
            // CPAngle.GetReplementary returns for it.
            if (TypeOfReading == ReadingType.Counterclockwise)
            {
                HorizontalAngle.Radian = HorizontalAngle.GetReplementary();
            }

            // Returns the stored HorizontalAngle instance itself, so a caller keeping it sees
            // later recalculations.
            return HorizontalAngle;
        }
    }
}

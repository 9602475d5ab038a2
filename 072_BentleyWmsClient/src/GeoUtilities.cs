/*
 * Formats decimal degrees as degree-minute-second text with a hemisphere letter. Both methods
 * share one algorithm and differ only in the suffix pair; they are static and keep no state, so
 * they can be called in any order.
 */
namespace Bentley.WmsClient
{
    using System.Windows.Forms;

    using Bentley.Geometry;
    using Bentley.GeoCoordinates;
    using Bentley.MicroStation;

    /// <summary>
    /// A collection of methods that are used during geogrpahic service calculations and query operations.
    /// </summary>
    public class GeoUtilities
    {
        //------------------------------------------------------------------------------------------------
        // LatitudeToString
        //------------------------------------------------------------------------------------------------
        internal static string LatitudeToString(double latitude)
        {
            double minute;
            int degree;
            int second;
            bool north = false;

            // Only the magnitude is formatted. A negative value sets the flag that selects the "S"
            // suffix, while zero or a positive value gives "N".
            if (latitude < 0.0)
            {
                latitude = -latitude;
                north = true;
            }

            // 5 degrees.342343 => 5*60=300+0.342343*60=20.54 seconds
            minute = latitude * 3600;
            // Here second gets the whole degrees, degree the whole minutes and minute the leftover
            // seconds. For example, -5.5 gives 19800, then 5, 30 and 0, formatted as
            // 05°30'00.0000"S.
            second = unchecked((int)((minute)/3600));
            minute -= (double)second * 3600;
            degree = unchecked((int)(minute/60));
            minute -= (double)degree *60;
            // Seconds this close to 60 would print as 60.0000 at four decimals, so they roll over
            // into the minutes, and 60 minutes in turn roll over into the degrees.
            if (minute >= 59.99995)
            {
                minute = 0.0;
                degree += 1;

                if (degree >= 60)
                {
                    degree = 0;
                    second += 1;
                }
            }

            return string.Format(north ? "{0:00}°{1:00}'{2:00.0000}\"S" : "{0:00}°{1:00}'{2:00.0000}\"N", second, degree, minute);
        }

        //------------------------------------------------------------------------------------------------
        // LongitudeToString - 
        //------------------------------------------------------------------------------------------------
        internal static string LongitudeToString(double longitude)
        {
            double minute;
            int degree;
            int second;
            bool west = false;

            // Negative longitudes are formatted as positive with a "W" suffix; zero and positive
            // ones get "E".
            if (longitude < 0.0)
            {
                longitude = -longitude;
                west = true;
            }

            // 5 degrees.342343 => 5*60=300+0.342343*60=20.54 seconds
            minute = longitude * 3600;
            second = unchecked((int)((minute)/3600));
            minute -= (double)second * 3600;
            degree = unchecked((int)(minute/60));
            minute -= (double)degree *60;

            if (minute >= 59.99995)
            {
                minute = 0.0;
                degree += 1;

                if (degree >= 60)
                {
                    degree = 0;
                    second += 1;
                }
            }

            return string.Format(west ? "{0:00}°{1:00}'{2:00.0000}\"W" : "{0:00}°{1:00}'{2:00.0000}\"E", second, degree, minute);
        }
    }
}

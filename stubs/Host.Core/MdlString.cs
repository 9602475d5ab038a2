// Stand-in for the host program: writes and reads angles (held in radians) as text.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Bentley.Internal.MicroStation.Interop
{
    public static class MdlString
    {
        /// <summary>An angle in degrees as the host's angle value (radians), turning the same way.</summary>
        public static double ConvertAgainstEastToAgainstNorth (double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        /// <summary>A direction (radians, counter-clockwise from east) in [0, 360) degrees; as an azimuth (clockwise from north) in that mode.</summary>
        public static string FormatDirectionAngle (double radians, AngleFormat format, bool angleOption, bool bearingSpaces, AngleMeasureMode mode, int precision, bool leadingZero, bool trailingZeros, int decimalSeparator)
        {
            if (AngleMeasureMode.Azimuth == mode)
                radians = Math.PI / 2 - radians;
            radians %= 2 * Math.PI;
            if (radians < 0)
                radians += 2 * Math.PI;
            return FormatAngle (radians, format, angleOption, precision, leadingZero, trailingZeros, decimalSeparator, false);
        }

        public static string FormatAngle (double radians, AngleFormat format, bool angleOption, int precision, bool leadingZero, bool trailingZeros, int decimalSeparator, bool allowNegative)
        {
            if (precision < 0)
                precision = 4;
            if (!allowNegative && radians < 0)
                radians += 2 * Math.PI;
            double degrees = radians * 180.0 / Math.PI;
            string text;
            switch (format)
            {
                case AngleFormat.DegMinSec:
                case AngleFormat.DegMin:
                {
                    double absolute = Math.Abs (degrees);
                    int whole = (int)absolute;
                    double minutes = (absolute - whole) * 60.0;
                    text = (degrees < 0 ? "-" : "") + whole + "^";
                    if (AngleFormat.DegMin == format)
                        text += Number (minutes, precision, leadingZero, trailingZeros) + "'";
                    else
                    {
                        int wholeMinutes = (int)minutes;
                        text += wholeMinutes + "'" + Number ((minutes - wholeMinutes) * 60.0, precision, leadingZero, trailingZeros) + "\"";
                    }
                    break;
                }
                case AngleFormat.Gradians:
                    text = Number (degrees * 400.0 / 360.0, precision, leadingZero, trailingZeros) + "g";
                    break;
                case AngleFormat.Radians:
                    text = Number (radians, precision, leadingZero, trailingZeros) + "r";
                    break;
                default:
                    text = Number (degrees, precision, leadingZero, trailingZeros);
                    break;
            }
            if (decimalSeparator > 0 && '.' != decimalSeparator)
                text = text.Replace ('.', (char)decimalSeparator);
            return text;
        }

        private static string Number (double value, int precision, bool leadingZero, bool trailingZeros)
        {
            string text = value.ToString ((trailingZeros ? "0." + new string ('0', precision) : "0." + new string ('#', precision)).TrimEnd ('.'), CultureInfo.InvariantCulture);
            if (!leadingZero && text.StartsWith ("0."))
                text = text.Substring (1);
            return text;
        }

        /// <summary>The angle in radians; 0 when the text is not an angle.</summary>
        public static double ParseAngle (string text)
        {
            double angle;
            ParseAngle (out angle, text);
            return angle;
        }

        /// <summary>Reads degrees ("30.5"), degrees-minutes-seconds ("30^30'0\""), gradians ("g") or radians ("r"); 0 on success.</summary>
        public static int ParseAngle (out double radians, string text)
        {
            radians = 0.0;
            string trimmed = (text ?? "").Trim ().Replace (',', '.');
            Match dms = Regex.Match (trimmed, "^(-?)(\\d+(?:\\.\\d*)?)\\s*(?:[\\^:d°]\\s*(\\d+(?:\\.\\d*)?)\\s*'?\\s*(?:(\\d+(?:\\.\\d*)?)\\s*\"?)?)?$");
            double value;
            if (trimmed.EndsWith ("r") && double.TryParse (trimmed.TrimEnd ('r'), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                radians = value;
            else if (trimmed.EndsWith ("g") && double.TryParse (trimmed.TrimEnd ('g'), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                radians = value * Math.PI / 200.0;
            else if (dms.Success)
            {
                double degrees = double.Parse (dms.Groups[2].Value, CultureInfo.InvariantCulture);
                if (dms.Groups[3].Success)
                    degrees += double.Parse (dms.Groups[3].Value, CultureInfo.InvariantCulture) / 60.0;
                if (dms.Groups[4].Success)
                    degrees += double.Parse (dms.Groups[4].Value, CultureInfo.InvariantCulture) / 3600.0;
                radians = ("-" == dms.Groups[1].Value ? -degrees : degrees) * Math.PI / 180.0;
            }
            else
                return -1;
            return 0;
        }
    }
}

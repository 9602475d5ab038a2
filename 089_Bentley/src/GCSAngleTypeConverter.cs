using System;
using System.ComponentModel;
using System.Globalization;

namespace Bentley
{
    /// <summary>Shows a placemark's angle (degrees) as degrees, minutes and seconds.</summary>
    public class GCSAngleTypeConverter : DoubleConverter
    {
        public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType != typeof (string) || !(value is double))
                return base.ConvertTo (context, culture, value, destinationType);

            double degrees = (double) value;
            double absolute = Math.Abs (degrees);
            int wholeDegrees = (int) absolute;
            int minutes = (int) ((absolute - wholeDegrees) * 60.0);
            double seconds = ((absolute - wholeDegrees) * 60.0 - minutes) * 60.0;
            return string.Format (culture ?? CultureInfo.CurrentCulture, "{0}{1}^{2}'{3:0.####}\"", degrees < 0 ? "-" : "", wholeDegrees, minutes, seconds);
        }
    }
}

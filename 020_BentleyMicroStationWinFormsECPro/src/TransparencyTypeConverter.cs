using System;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;



namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
    /// <summary>
    /// A TypeConverter for formatting percentage values.  
    /// </summary>
    [TypeConverter(typeof(ECPropertyUITypeMapping<TransparencyTypeConverter>), typeof(double))]
    public class TransparencyTypeConverter : ECCustomFormatTypeConverter
        {
        /// <summary>
        /// Converts a value such as a number to a display string.
        /// </summary>
        /// <param name="propVal"></param>
        /// <param name="property"></param>
        /// <param name="valueIndex">index into the property value array</param>
        /// <param name="culture">The culture to use through the conversion.</param>
        /// <param name="value">Value to be converted.</param>
        /// <returns>The text representing the value.</returns>
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, object value)
            {
            // MVV-1366
            if (value is double && null != propVal.Instance)
                {
                // Only doubles on values with an owning instance are formatted. Anything else
                // comes back only if it is already a string, and otherwise as null.
                double converted = (double)value;
                // "f0" rounds to a whole number. For example, 42.6 is shown as "43".
                return String.Format("{0:f0}", converted);
                }
            else
                return value as string;
            }

        /// <summary>
        /// Converts from a string to the output value type
        /// </summary>
        /// <param name="propVal"></param>
        /// <param name="property"></param>
        /// <param name="valueIndex"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, System.Globalization.CultureInfo culture, string value)
            {
            // Values with no owning instance are not parsed, and null is returned.
            if (null == propVal.Instance) // MVV-1366, don't present UI when value is in an array
                return null;

            string strVal = value;

            // convert the string value to a double
            double dbl = 0.0;
            // Parsing uses the current culture, so the decimal separator follows the user's
            // locale.
            if (!double.TryParse(strVal, out dbl))
                {
                //404132:Report the error if the value does not parse to respect the "Strict Properties Edition" user setting.
                return null;
                }

            // Limit to 0 ... 100%
            if( dbl < 0.0 )
                dbl = 0.0;
            else if( dbl > 100.0 )
                dbl = 100.0;

            // The result is clamped to 0–100. For example, 150 gives 100 and -3 gives 0.
            return dbl;
            }
        }
    }

using System;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;



namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
    /// <summary>
    /// A TypeConverter for formatting display priority values.  
    /// </summary>
    [TypeConverter(typeof(ECPropertyUITypeMapping<DisplayPriorityTypeConverter>), typeof(int))]
    public class DisplayPriorityTypeConverter : ECCustomFormatTypeConverter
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
            if (value is int && null != propVal.Instance)
                {
                // Only ints on values with an owning instance are formatted. Anything else is
                // returned only if it is already a string.
                int converted = (int)value;
                // On an integer, "f0" gives plain digits with no separators. For example, 1500
                // gives "1500".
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

            // convert the string value to an integer
            int integerValue = 0;
            // Fractional text such as "2.5" fails Int32 parsing and returns null. It is not
            // rounded.
            if (!Int32.TryParse(strVal, out integerValue))
                {
                //404132:Report the error if the value does not parse to respect the "Strict Properties Edition" user setting.
                return null;
                }

            // Determine the "limit"
            int absoluteLimit = 7864288;

            // We'll use the absolute value as the limit on either side of zero
            int minVal = -absoluteLimit;
            // The bound is ±7864288, kept in step with DisplayPriorityEditor.
            int maxVal = absoluteLimit;

            // Out-of-range input is replaced with ±500. For example, 9000000 becomes 500 and
            // -9000000 becomes -500.
            if (integerValue < minVal)
                integerValue = -500;
            else if (integerValue > maxVal)
                integerValue = 500;

            // return the integer value as the native type
            return integerValue;
            }
        }
    }

using System;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;


namespace Bentley.MicroStation.WinForms.ECPropertyPane
    {
   /// <summary>
    /// A TypeConverter for formatting DisplayStyle values.  
    /// </summary>
    [TypeConverter(typeof(ECPropertyUITypeMapping<DisplayStyleTypeConverter>), typeof(string))]
    public class DisplayStyleTypeConverter : ECCustomFormatTypeConverter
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
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex, System.Globalization.CultureInfo culture, object value)
            {
            // Non-string values display as null.
            string displayStyleString;

            if (null != (displayStyleString = value as string))
                return displayStyleString;

            return null;
            }
        /// <summary>
        /// Determine whether an object can be converted from the string value to its native type.
        /// </summary>
        /// <paramref name="propVal"></paramref>
        /// <paramref name="property"></paramref>
        /// <paramref name="valueIndex"></paramref>
        /// <returns>True if conversion is supported</returns>
        public override bool CanConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex)
            {
            // Since we truely support two properties, Style and DefinedType, we must not allow
            // the text in the Style String to be converted unless it is altered in some other native view editing aspect
            return false;
            }

        /// <summary>
        /// Converts from a string to the output value type
        /// </summary>
        /// <param name="propVal"></param>
        /// <param name="property"></param>
        /// <param name="valueIndex"></param>
        /// <param name="culture"></param>
        /// <param name="value"></param>
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex, System.Globalization.CultureInfo culture, string value)
            {
            // Only reached if a caller skips CanConvertFromString. The text is passed through
            // unchanged.
            return value;
            }
        }
    }

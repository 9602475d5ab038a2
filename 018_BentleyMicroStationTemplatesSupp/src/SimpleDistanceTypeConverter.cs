using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.MicroStation.WinForms.ECPropertyPane;

namespace Bentley.MicroStation.Templates.Support
{
    /// <summary>
    /// Shows a distance as a number; text is taken when it is a number the converter accepts.
    /// </summary>
    public class SimpleDistanceTypeConverter : ECCustomFormatTypeConverter
    {
        protected virtual bool IsValid(double distance)
        {
            return true;
        }

        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
        {
            return null == value ? String.Empty : Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString(culture);
        }

        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            double distance;
            if (!Double.TryParse(value, NumberStyles.Float, culture, out distance) || !IsValid(distance))
                return null;
            return distance;
        }
    }
}

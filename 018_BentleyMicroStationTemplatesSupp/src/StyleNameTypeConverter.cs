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
    /// Shows a named style as its name; text is taken as the name, an empty one is refused.
    /// </summary>
    public class StyleNameTypeConverter : ECCustomFormatTypeConverter
    {
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
        {
            return null == value ? String.Empty : value.ToString();
        }

        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            return String.IsNullOrEmpty(value) ? null : value.Trim();
        }
    }
}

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
    /// Shows a point (a scale) as "x, y, z"; text is taken when each coordinate is a number other than zero.
    /// </summary>
    public class NonZeroPointTypeConverter : ECCustomFormatTypeConverter
    {
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
        {
            double[] point = value as double[];
            return null == point ? String.Empty : String.Join(" ", Array.ConvertAll(point, c => c.ToString(culture)));
        }

        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            string[] parts = (value ?? "").Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double[] point = new double[3];
            if (0 == parts.Length || parts.Length > 3)
                return null;
            for (int index = 0; index < 3; index++)
            {
                if (!Double.TryParse(parts[Math.Min(index, parts.Length - 1)], NumberStyles.Float, culture, out point[index]) || 0.0 == point[index])
                    return null;
            }
            return point;
        }
    }
}

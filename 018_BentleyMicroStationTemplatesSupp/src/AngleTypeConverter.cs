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
    /// Shows an angle in the active model's angle format; text is read as an angle.
    /// </summary>
    public class AngleTypeConverter : ECCustomFormatTypeConverter
    {
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
        {
            return null == value ? String.Empty : CoordinateFormatter.AngleToString(Convert.ToDouble(value, CultureInfo.InvariantCulture), null, Bentley.Internal.MicroStation.ModelReference.Active);
        }

        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            double angle;
            if (0 != CoordinateFormatter.AngleFromString(out angle, value, Bentley.Internal.MicroStation.ModelReference.Active))
                return null;
            return angle;
        }
    }
}

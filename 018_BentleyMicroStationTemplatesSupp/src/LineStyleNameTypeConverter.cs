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
    /// Shows a line style by name; text is taken when the active model knows the style (a standard number,
    /// ByLevel, ByCell or a named style).
    /// </summary>
    public class LineStyleNameTypeConverter : StyleNameTypeConverter
    {
        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            string name = (string)base.ConvertFromString(propVal, propertyDescriptor, coordinateIndex, culture, value);
            if (null == name || Bentley.Internal.MicroStation.LineStyleID.InvalidStyle == new Bentley.Internal.MicroStation.LineStyle(Bentley.Internal.MicroStation.ModelReference.Active, name).GetNumber(true))
                return null;
            return name;
        }
    }
}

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
    /// Shows a whole template setting array as one line: its entries, each through the converter of the
    /// array's member extended type, joined by "; ".
    /// </summary>
    public class ValueArrayTypeConverter : ECCustomFormatTypeConverter
    {
        private static ECCustomFormatTypeConverter GetMemberConverter(IECPropertyValue propVal)
        {
            object extendedType;
            IECInstance memberType;
            Type converterType;
            if (null != propVal.Property && propVal.Property.Attributes.TryGetValue("MemberExtendedType", out extendedType)
                && null != (memberType = extendedType as IECInstance) && null != (converterType = memberType["TypeConverter"].NativeValue as Type))
                return (ECCustomFormatTypeConverter)Activator.CreateInstance(converterType);
            return new CriteriaStructTypeConverter();
        }

        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
        {
            ECPropertyValue array = propVal as ECPropertyValue;
            if (null == array || 0 == array.Count)
                return String.Empty;
            ECCustomFormatTypeConverter memberConverter = GetMemberConverter(propVal);
            string[] texts = new string[array.Count];
            for (int index = 0; index < array.Count; index++)
                texts[index] = memberConverter.ConvertToString(array[index], propertyDescriptor, index, culture, array[index].NativeValue);
            return String.Join("; ", texts);
        }

        public override bool CanConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex)
        {
            return false;
        }

        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            return null;
        }
    }
}

// Stand-in for the EC property pane: shows a boolean as the property's own true and false strings (its
// BooleanDisplay attribute's TrueString and FalseString), else "True" and "False", and reads them back; the two
// strings are its standard values.
using System;
using System.ComponentModel;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.UI
{
    public class ECBooleanDisplayTypeConverter : BooleanConverter
    {
        private static string[] GetStrings (ITypeDescriptorContext context)
        {
            IECProperty property = ECPropertyPane.GetProperty (context);
            object display = null;
            if (null != property && !property.Attributes.TryGetValue ("BooleanDisplay", out display))
                display = property.GetCustomAttributes ("BooleanDisplay");
            IECInstance strings = display as IECInstance;
            if (null == strings)
                return new string[] { bool.TrueString, bool.FalseString };
            return new string[] { strings["TrueString"].StringValue, strings["FalseString"].StringValue };
        }

        /// <summary>The two display strings, true first.</summary>
        public override StandardValuesCollection GetStandardValues (ITypeDescriptorContext context)
        {
            return new StandardValuesCollection (GetStrings (context));
        }

        public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof (string) && value is string)
                return value;
            if (destinationType == typeof (string) && value is bool)
                return GetStrings (context)[(bool)value ? 0 : 1];
            return base.ConvertTo (context, culture, value, destinationType);
        }

        public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (null != text)
            {
                string[] strings = GetStrings (context);
                if (string.Equals (text.Trim (), strings[0], StringComparison.CurrentCultureIgnoreCase))
                    return true;
                if (string.Equals (text.Trim (), strings[1], StringComparison.CurrentCultureIgnoreCase))
                    return false;
            }
            return base.ConvertFrom (context, culture, value);
        }
    }
}

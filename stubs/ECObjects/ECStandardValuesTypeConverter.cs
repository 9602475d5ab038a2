// Stand-in for the EC property pane: offers an integer property's standard values (set by
// ECPropertyPane.SetStandardIntValues) as their display strings and reads a display string back as its value.
using System;
using System.ComponentModel;
using System.Globalization;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.UI
{
    public class ECStandardValuesTypeConverter : Int32Converter
    {
        private static ECStandardValueMember[] GetMembers (ITypeDescriptorContext context)
        {
            IECProperty property = ECPropertyPane.GetProperty (context);
            object members = null;
            if (null != property)
                property.Attributes.TryGetValue ("StandardValues", out members);
            return members as ECStandardValueMember[] ?? new ECStandardValueMember[0];
        }

        public override bool GetStandardValuesSupported (ITypeDescriptorContext context)
        {
            return GetMembers (context).Length > 0;
        }

        public override bool GetStandardValuesExclusive (ITypeDescriptorContext context)
        {
            IECProperty property = ECPropertyPane.GetProperty (context);
            object mustBeFromList;
            return null != property && property.Attributes.TryGetValue ("MustBeFromList", out mustBeFromList) && true.Equals (mustBeFromList);
        }

        public override StandardValuesCollection GetStandardValues (ITypeDescriptorContext context)
        {
            return new StandardValuesCollection (Array.ConvertAll (GetMembers (context), m => (object)m.Value));
        }

        public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof (string) && value is int)
            {
                ECStandardValueMember member = Array.Find (GetMembers (context), m => m.Value == (int)value);
                if (null != member)
                    return member.DisplayString;
            }
            return base.ConvertTo (context, culture, value, destinationType);
        }

        public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (null != text)
            {
                ECStandardValueMember member = Array.Find (GetMembers (context), m => m.DisplayString == text.Trim ());
                if (null != member)
                    return member.Value;
            }
            return base.ConvertFrom (context, culture, value);
        }
    }
}

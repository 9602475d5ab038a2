// Stand-in for the EC property pane: the base of converters that offer a property's values as a list of standard
// values (display text and integer value) that a subclass builds when asked; shows a value as its display text and
// reads a display text back as its value.
using System.ComponentModel;
using System.Globalization;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public abstract class ECSimpleListTypeConverter : TypeConverter
    {
        private readonly bool m_sorted;

        protected ECSimpleListTypeConverter ()
        {
        }

        /// <summary>sorted: the members are offered in the order of their display strings.</summary>
        protected ECSimpleListTypeConverter (bool sorted)
        {
            m_sorted = sorted;
        }

        protected abstract ECStandardValueMemberArray GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor);

        /// <summary>The members offered for the property the context describes (its first value).</summary>
        public ECStandardValueMemberArray GetMembers (ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            foreach (IECPropertyValue propVal in propertyDescriptor)
            {
                ECStandardValueMemberArray members = GetStandardValueMemberArray (propVal, propertyDescriptor);
                if (m_sorted)
                    members.Sort ((a, b) => string.Compare (a.DisplayString, b.DisplayString, System.StringComparison.CurrentCulture));
                return members;
            }
            return new ECStandardValueMemberArray ();
        }

        public override bool GetStandardValuesSupported (ITypeDescriptorContext context)
        {
            return context?.PropertyDescriptor is ECEnumerablePropertyDescriptor;
        }

        public override StandardValuesCollection GetStandardValues (ITypeDescriptorContext context)
        {
            return new StandardValuesCollection (GetMembers ((ECEnumerablePropertyDescriptor)context.PropertyDescriptor).ConvertAll (m => m.Value));
        }

        public override object ConvertTo (ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            ECEnumerablePropertyDescriptor descriptor = context?.PropertyDescriptor as ECEnumerablePropertyDescriptor;
            if (null != descriptor && destinationType == typeof (string) && value is int)
            {
                ECStandardValueMember member = GetMembers (descriptor).Find (m => m.Value == (int)value);
                if (null != member)
                    return member.DisplayString;
            }
            return base.ConvertTo (context, culture, value, destinationType);
        }

        public override bool CanConvertFrom (ITypeDescriptorContext context, System.Type sourceType)
        {
            return sourceType == typeof (string) || base.CanConvertFrom (context, sourceType);
        }

        public override object ConvertFrom (ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            ECEnumerablePropertyDescriptor descriptor = context?.PropertyDescriptor as ECEnumerablePropertyDescriptor;
            string text = value as string;
            if (null != descriptor && null != text)
            {
                ECStandardValueMember member = GetMembers (descriptor).Find (m => m.DisplayString == text.Trim ());
                if (null != member)
                    return member.Value;
            }
            return base.ConvertFrom (context, culture, value);
        }
    }
}

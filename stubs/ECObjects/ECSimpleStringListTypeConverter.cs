// Stand-in for the EC property pane: the base of converters that offer a string property's values as a list of
// strings that a subclass builds when asked.
using System.Collections;
using System.ComponentModel;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public class ECSimpleStringListTypeConverter : StringConverter
    {
        private readonly bool m_sorted;

        public ECSimpleStringListTypeConverter ()
        {
        }

        /// <summary>sorted: the strings are offered in alphabetical order.</summary>
        public ECSimpleStringListTypeConverter (bool sorted)
        {
            m_sorted = sorted;
        }

        /// <summary>The strings offered for one value; none unless a subclass names them.</summary>
        protected virtual ICollection GetStandardValueMemberArray (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
        {
            return new ArrayList ();
        }

        public override bool GetStandardValuesSupported (ITypeDescriptorContext context)
        {
            return context?.PropertyDescriptor is ECEnumerablePropertyDescriptor;
        }

        public override StandardValuesCollection GetStandardValues (ITypeDescriptorContext context)
        {
            ECEnumerablePropertyDescriptor descriptor = (ECEnumerablePropertyDescriptor)context.PropertyDescriptor;
            foreach (IECPropertyValue propVal in descriptor)
            {
                ArrayList values = new ArrayList (GetStandardValueMemberArray (propVal, descriptor) ?? new ArrayList ());
                if (m_sorted)
                    values.Sort ();
                return new StandardValuesCollection (values);
            }
            return new StandardValuesCollection (new ArrayList ());
        }
    }
}

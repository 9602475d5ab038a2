// Stand-in for the EC property pane: describes one property shown for one or more selected instances, typed by its
// primitive type and converted by the pane's converter for it (a boolean by its display strings); enumerating it
// gives the property's value in each instance.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public class ECEnumerablePropertyDescriptor : PropertyDescriptor, IEnumerable
    {
        private readonly List<IECPropertyValue> m_values;

        public ECEnumerablePropertyDescriptor (string name, params IECPropertyValue[] values) : base (name, null)
        {
            m_values = new List<IECPropertyValue> (values);
        }

        public IEnumerator GetEnumerator ()
        {
            return m_values.GetEnumerator ();
        }

        public override Type ComponentType
        {
            get { return typeof (IECInstance); }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override Type PropertyType
        {
            get { return (m_values.Count > 0 ? m_values[0].Property.Type as Bentley.ECObjects.Schema.IECPrimitiveType : null)?.NativeCLRType ?? typeof (object); }
        }

        public override TypeConverter Converter
        {
            get
            {
                Type converterType = (m_values.Count > 0 ? ECPropertyPane.GetTypeConverter (m_values[0].Property) : null) ?? (typeof (bool) == PropertyType ? typeof (ECBooleanDisplayTypeConverter) : null);
                return null == converterType ? base.Converter : (TypeConverter)Activator.CreateInstance (converterType);
            }
        }

        public override bool CanResetValue (object component)
        {
            return false;
        }

        public override object GetValue (object component)
        {
            return m_values.Count > 0 ? m_values[0].NativeValue : null;
        }

        public override void ResetValue (object component)
        {
        }

        public override void SetValue (object component, object value)
        {
            foreach (IECPropertyValue propertyValue in m_values)
                propertyValue.NativeValue = value;
        }

        public override bool ShouldSerializeValue (object component)
        {
            return false;
        }
    }
}

// Stand-in for the EC property pane: describes one property shown for one or more selected instances;
// enumerating it gives the property's value in each instance.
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
            get { return typeof (object); }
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

// Stand-in for the EC property pane's multi-instance grid: one property of several instances, typed by its
// primitive type and converted by the pane's converter for it (a boolean by its display strings); its value is the instances' common value (null when
// they differ) and setting it sets every instance's value.
using System;
using System.ComponentModel;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI.MultiPropertyGrid
{
    public class ECMultiInstancePropertyDescriptor : ECEnumerablePropertyDescriptor
    {
        private readonly IECPropertyValue[] m_values;
        private readonly bool m_readOnly;

        public ECMultiInstancePropertyDescriptor (bool readOnly, params IECPropertyValue[] values) : base (values[0].Property.DisplayLabel, values)
        {
            m_values = values;
            m_readOnly = readOnly;
        }

        public override bool IsReadOnly
        {
            get { return m_readOnly || Array.Exists (m_values, v => v.IsReadOnly); }
        }

        public override object GetValue (object component)
        {
            object value = m_values[0].NativeValue;
            return Array.TrueForAll (m_values, v => Equals (v.NativeValue, value)) ? value : null;
        }

        public override void SetValue (object component, object value)
        {
            base.SetValue (component, value);
            OnValueChanged (component, EventArgs.Empty);
        }
    }
}

// Stand-in for the EC controls: a type editor bound to one EC property value. It shows the value, writes a value
// given to it back to the property (raising BeforeChange and AfterChange around the write) and shows the value
// again when the instance changes it.
using System;
using System.ComponentModel;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI.MultiPropertyGrid;
using Bentley.UI.Controls.WinForms;

namespace Bentley.EC.Controls
{
    public class ECPropertyValueEditorControl : TypeEditorControl, IPropertyProviderTypeDescriptorContext
    {
        private IECPropertyValue m_propertyValue;
        /// <summary>Set while a value goes to or comes from the property, so it is not written back.</summary>
        private bool m_updatingValue;

        public event EventHandler<ValueChangeEventArgs> BeforeChange;
        public event EventHandler<ValueChangeEventArgs> AfterChange;

        public ECPropertyValueEditorControl ()
        {
        }

        public ECPropertyValueEditorControl (IECPropertyValue propertyValue, PropertyDescriptor propertyDescriptor)
        {
            InitializeControl (propertyValue, propertyDescriptor);
        }

        public ECPropertyValueEditorControl (IECPropertyValue propertyValue, PropertyDescriptor propertyDescriptor, ECPropertyValueEditorControl existing)
            : base (existing.TypeEditorService)
        {
            InitializeControl (propertyValue, propertyDescriptor);
        }

        /// <summary>Show the value through its type converter's string even when the editor has its own display.</summary>
        public bool AlwaysGetStringFromTypeConverter { get; set; }

        /// <summary>Binds the editor to the property's value on a new instance of its class (the value a new instance holds).</summary>
        public void InitializeControl (Bentley.ECObjects.Schema.IECProperty property)
        {
            InitializeControl (property.ClassDefinition.CreateInstance ()[property.Name]);
        }

        public virtual void InitializeControl (IECPropertyValue propertyValue)
        {
            InitializeControl (propertyValue, null);
        }

        /// <summary>Binds the editor to the value; without a descriptor, one for the value alone is used.</summary>
        public void InitializeControl (IECPropertyValue propertyValue, PropertyDescriptor propertyDescriptor)
        {
            if (null != m_propertyValue)
                m_propertyValue.Instance.ECPropertyValueChanged -= OnECPropertyValueChanged;
            m_propertyValue = propertyValue;
            m_updatingValue = true;
            try
            {
                base.InitializeControl (propertyDescriptor ?? new ECMultiInstancePropertyDescriptor (false, propertyValue), propertyValue.IsNull ? null : propertyValue.NativeValue);
            }
            finally
            {
                m_updatingValue = false;
            }
            ReadOnly = propertyValue.IsReadOnly;
            propertyValue.Instance.ECPropertyValueChanged += OnECPropertyValueChanged;
        }

        public IECPropertyValue PropertyValue
        {
            get { return m_propertyValue; }
        }

        IECPropertyValue IPropertyProviderTypeDescriptorContext.PropertValue
        {
            get { return m_propertyValue; }
        }

        public string StringValue
        {
            get { return ConvertToString (Value); }
            set { Value = ConvertFromString (value); }
        }

        public override object Value
        {
            get { return base.Value; }
            set
            {
                base.Value = value;
                if (m_updatingValue || null == m_propertyValue || m_propertyValue.IsReadOnly || Equals (m_propertyValue.IsNull ? null : m_propertyValue.NativeValue, value))
                    return;
                m_updatingValue = true;
                try
                {
                    object oldValue = m_propertyValue.NativeValue;
                    BeforeChange?.Invoke (this, new ValueChangeEventArgs (oldValue, value));
                    m_propertyValue.NativeValue = value;
                    AfterChange?.Invoke (this, new ValueChangeEventArgs (oldValue, value));
                }
                finally
                {
                    m_updatingValue = false;
                }
            }
        }

        private void OnECPropertyValueChanged (object sender, ECPropertyValueChangedEventArgs args)
        {
            if (m_updatingValue || null == args.PropertyValue || args.PropertyValue.AccessString != m_propertyValue.AccessString)
                return;
            m_updatingValue = true;
            try
            {
                base.Value = m_propertyValue.IsNull ? null : m_propertyValue.NativeValue;
            }
            finally
            {
                m_updatingValue = false;
            }
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing && null != m_propertyValue)
                m_propertyValue.Instance.ECPropertyValueChanged -= OnECPropertyValueChanged;
            base.Dispose (disposing);
        }
    }
}

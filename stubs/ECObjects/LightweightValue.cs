// Stand-in for the EC object framework: the base of lightweight values, read and written through the property's
// lightweight type on the container's object.
using System;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightValue : IECPropertyValue
    {
        private IECLightweightContainer m_container;
        private readonly LightweightProperty m_property;
        private readonly int m_arrayIndex;

        public LightweightValue (IECLightweightContainer container, LightweightProperty property, int arrayIndex)
        {
            m_container = container;
            m_property = property;
            m_arrayIndex = arrayIndex;
        }

        private LightweightPrimitiveType LightweightType
        {
            get { return (LightweightPrimitiveType)m_property.Type; }
        }

        private object InstanceData
        {
            get { return null == m_container ? null : m_container.InstanceData; }
        }

        public IECInstance Instance
        {
            get { return m_container as IECInstance; }
        }

        public IECValueContainer Container
        {
            get { return m_container as IECValueContainer; }
        }

        public IECProperty Property
        {
            get { return m_property; }
        }

        public IECType Type
        {
            get { return m_property.Type; }
        }

        public string AccessString
        {
            get { return m_arrayIndex < 0 ? m_property.Name : m_property.Name + "[" + m_arrayIndex + "]"; }
        }

        public bool IsReadOnly
        {
            get { return m_property.IsReadOnly; }
        }

        /// <summary>Not an array member.</summary>
        public virtual int ArrayIndex
        {
            get { return -1; }
        }

        /// <summary>A lightweight value holds no struct or array members.</summary>
        public virtual IECValueContainer ContainedValues
        {
            get { return null; }
        }

        public bool IsArray
        {
            get { return false; }
        }

        public bool IsPrimitive
        {
            get { return !IsArray && !IsStruct; }
        }

        public string XmlStringValue
        {
            get { return StringValue; }
            set { StringValue = value; }
        }

        public bool IsStruct
        {
            get { return false; }
        }

        public bool IsNull
        {
            get { return null == NativeValue; }
        }

        public void Validate (object value)
        {
            ECObjectsException.Check (Property, value);
        }

        public object NativeValue
        {
            get { return LightweightType.GetNativeValue (InstanceData, m_property.PropertyData, m_arrayIndex, this); }
            set { LightweightType.SetNativeValue (InstanceData, m_property.PropertyData, m_arrayIndex, this, value); }
        }

        public string StringValue
        {
            get { return LightweightType.GetStringValue (InstanceData, m_property.PropertyData, m_arrayIndex, this); }
            set { LightweightType.SetStringValue (InstanceData, m_property.PropertyData, m_arrayIndex, this, value); }
        }

        public int IntValue
        {
            get { return LightweightType.GetIntValue (InstanceData, m_property.PropertyData, m_arrayIndex, this); }
            set { LightweightType.SetIntValue (InstanceData, m_property.PropertyData, m_arrayIndex, this, value); }
        }

        public double DoubleValue
        {
            get { return LightweightType.GetDoubleValue (InstanceData, m_property.PropertyData, m_arrayIndex, this); }
            set { LightweightType.SetDoubleValue (InstanceData, m_property.PropertyData, m_arrayIndex, this, value); }
        }

        /// <summary>The same value read from another container.</summary>
        public IECPropertyValue Clone (IECValueContainer container)
        {
            LightweightValue clone = (LightweightValue)MemberwiseClone ();
            clone.m_container = container as IECLightweightContainer;
            return clone;
        }

        public override string ToString ()
        {
            return Convert.ToString (NativeValue, CultureInfo.InvariantCulture);
        }
    }
}

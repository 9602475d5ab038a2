// Stand-in for the EC object framework: one value of a lightweight instance, read and written through its type.
using System;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightPropertyValue : IECPropertyValue, IECArrayValue
    {
        private readonly LightweightInstance m_instance;
        private readonly LightweightProperty m_property;
        private readonly string m_accessString;

        internal LightweightPropertyValue (LightweightInstance instance, LightweightProperty property)
        {
            m_instance = instance;
            m_property = property;
        }

        /// <summary>A member of a struct value: read from the same instance data under "Struct.Member".</summary>
        internal LightweightPropertyValue (LightweightInstance instance, LightweightProperty property, string accessString) : this (instance, property)
        {
            m_accessString = accessString;
        }

        /// <summary>The value of a member of this struct value; null when the struct has no member of that name.</summary>
        internal LightweightPropertyValue GetMember (string memberName)
        {
            LightweightProperty member = (m_property.Type as LightweightClass)?[memberName] as LightweightProperty;
            return null == member ? null : new LightweightPropertyValue (m_instance, member, AccessString + "." + memberName);
        }

        /// <summary>The array type when the owner counts the members; null for other values.</summary>
        private LightweightArrayType CountedArrayType
        {
            get
            {
                LightweightArrayType arrayType = m_property.Type as LightweightArrayType;
                return null != arrayType && null != arrayType.ArrayCountDelegate ? arrayType : null;
            }
        }

        /// <summary>The members of an array value, as the owner counts them.</summary>
        public int Count
        {
            get { return null == CountedArrayType ? 0 : CountedArrayType.ArrayCountDelegate (m_instance.InstanceData, m_property.PropertyData, -1, this); }
        }

        /// <summary>A member of this array value: read from the same instance data under "Array[i]".</summary>
        public IECPropertyValue this[int index]
        {
            get
            {
                IECType elementType = ((ECArrayType)m_property.Type).ElementType;
                LightweightProperty member = elementType is LightweightClass
                    ? new LightweightProperty (elementType.Name, (IECLightweightType)elementType, m_property.PropertyData)
                    : new LightweightProperty (elementType.Name, (LightweightPrimitiveType)elementType, m_property.PropertyData);
                return new LightweightPropertyValue (m_instance, member, AccessString + "[" + index + "]");
            }
        }

        /// <summary>Drops the members of an array value before they are read anew.</summary>
        internal void ArrayClear ()
        {
            CountedArrayType?.ArrayClearDelegate?.Invoke (m_instance.InstanceData, m_property.PropertyData, -1, this);
        }

        public System.Collections.Generic.IEnumerator<IECPropertyValue> GetEnumerator ()
        {
            for (int i = 0, count = Count; i < count; i++)
                yield return this[i];
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }

        private LightweightPrimitiveType Type
        {
            get { return (LightweightPrimitiveType)m_property.Type; }
        }

        public IECInstance Instance
        {
            get { return m_instance; }
        }

        public IECProperty Property
        {
            get { return m_property; }
        }

        public string AccessString
        {
            get { return m_accessString ?? m_property.Name; }
        }

        IECType IECPropertyValue.Type
        {
            get { return m_property.Type; }
        }

        public IECValueContainer Container
        {
            get { return m_instance; }
        }

        public bool IsReadOnly
        {
            get
            {
                if (m_property.IsReadOnly)
                    return true;
                ReadOnlyDelegate typeReadOnly = Type.IsReadOnlyDelegate;
                if (null != typeReadOnly && typeReadOnly (m_instance.InstanceData, m_property.PropertyData, -1, this))
                    return true;
                ReadOnlyDelegate classReadOnly = (m_instance.ClassDefinition as LightweightClass)?.IsReadOnlyDelegate;
                return null != classReadOnly && classReadOnly (m_instance.InstanceData, m_property.PropertyData, -1, this);
            }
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
            get { return null != CountedArrayType; }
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
            get { return m_property.Type is LightweightClass; }
        }

        public IECPropertyValue Clone (IECValueContainer container)
        {
            LightweightInstance instance = container as LightweightInstance;
            return null == instance ? this : new LightweightPropertyValue (instance, m_property);
        }

        public bool IsNull
        {
            get
            {
                if (IsStruct)
                    return false;
                // An array the owner does not count keeps no members: nothing to read or write.
                if (m_property.Type is LightweightArrayType)
                    return 0 == Count;
                IsNullDelegate isNull = Type.IsNullDelegate;
                if (null != isNull && LWIsNullReturnValue.Yes == isNull (m_instance.InstanceData, m_property.PropertyData, -1, this))
                    return true;
                return null == NativeValue;
            }
        }

        public void Validate (object value)
        {
            ECObjectsException.Check (Property, value);
        }

        public object NativeValue
        {
            get { return Type.GetNativeValue (m_instance.InstanceData, m_property.PropertyData, -1, this); }
            set
            {
                Type.SetNativeValue (m_instance.InstanceData, m_property.PropertyData, -1, this, value);
                m_instance.OnPropertyValueChanged (this);
            }
        }

        public string StringValue
        {
            get { return Type.GetStringValue (m_instance.InstanceData, m_property.PropertyData, -1, this); }
            set
            {
                Type.SetStringValue (m_instance.InstanceData, m_property.PropertyData, -1, this, value);
                m_instance.OnPropertyValueChanged (this);
            }
        }

        public int IntValue
        {
            get { return Convert.ToInt32 (NativeValue, CultureInfo.InvariantCulture); }
            set
            {
                Type.SetIntValue (m_instance.InstanceData, m_property.PropertyData, -1, this, value);
                m_instance.OnPropertyValueChanged (this);
            }
        }

        public double DoubleValue
        {
            get { return Convert.ToDouble (NativeValue, CultureInfo.InvariantCulture); }
            set
            {
                Type.SetDoubleValue (m_instance.InstanceData, m_property.PropertyData, -1, this, value);
                m_instance.OnPropertyValueChanged (this);
            }
        }

        public override string ToString ()
        {
            return StringValue;
        }
    }
}

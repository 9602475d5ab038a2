// Stand-in for the EC object framework: a binary (byte array) property read and written through the caller's delegates.
using System;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightBinaryType : LightweightPrimitiveType
    {
        public delegate void ValueDelegate (out byte[] value, object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal);
        public delegate void SetDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, ref byte[] value);

        private readonly ValueDelegate m_getter;
        private readonly SetDelegate m_setter;

        public LightweightBinaryType (ValueDelegate getter, SetDelegate setter) : base ("binary")
        {
            m_getter = getter;
            m_setter = setter;
        }

        public override Type NativeCLRType
        {
            get { return typeof (byte[]); }
        }

        public override object GetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            byte[] value;
            m_getter (out value, instanceData, propData, arrayIndex, propValue);
            return value;
        }

        /// <summary>InvalidOperationException when the property has no setter (read-only).</summary>
        public override void SetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, object value)
        {
            if (null == m_setter)
                throw new InvalidOperationException (propValue.AccessString + " is read-only");
            byte[] bytes = (byte[]) value;
            m_setter (instanceData, propData, arrayIndex, propValue, ref bytes);
        }

        /// <summary>As text (EC instance XML) the bytes are base64.</summary>
        public override string GetStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            byte[] value = (byte[]) GetNativeValue (instanceData, propData, arrayIndex, propValue);
            return null == value ? null : Convert.ToBase64String (value);
        }

        public override void SetStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value)
        {
            SetNativeValue (instanceData, propData, arrayIndex, propValue, null == value ? null : Convert.FromBase64String (value));
        }
    }
}

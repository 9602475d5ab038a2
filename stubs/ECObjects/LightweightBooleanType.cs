// Stand-in for the EC object framework: a boolean property read and written through the caller's delegates.
using System;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightBooleanType : LightweightPrimitiveType
    {
        public delegate bool ValueDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal);
        public delegate void SetDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, bool value);

        private readonly ValueDelegate m_getter;
        private readonly SetDelegate m_setter;

        public LightweightBooleanType (ValueDelegate getter, SetDelegate setter) : base ("boolean")
        {
            m_getter = getter;
            m_setter = setter;
        }

        public override Type NativeCLRType
        {
            get { return typeof (bool); }
        }

        public override object GetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            return m_getter (instanceData, propData, arrayIndex, propValue);
        }

        public override void SetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, object value)
        {
            if (null == m_setter)
                throw new InvalidOperationException (propValue.AccessString + " is read-only");
            m_setter (instanceData, propData, arrayIndex, propValue, Convert.ToBoolean (value));
        }

        public override void SetStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value)
        {
            string text = (value ?? "").Trim ();
            SetNativeValue (instanceData, propData, arrayIndex, propValue, text == "1" || text.Equals ("true", StringComparison.OrdinalIgnoreCase));
        }
    }
}

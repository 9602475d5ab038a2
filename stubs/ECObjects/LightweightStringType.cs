// Stand-in for the EC object framework: a string property read and written through the caller's delegates.
using System;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightStringType : LightweightPrimitiveType
    {
        public delegate string ValueDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal);
        public delegate void SetDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, string value);

        private readonly ValueDelegate m_getter;
        private readonly SetDelegate m_setter;

        public LightweightStringType (ValueDelegate getter, SetDelegate setter) : base ("string")
        {
            m_getter = getter;
            m_setter = setter;
        }

        public override Type NativeCLRType
        {
            get { return typeof (string); }
        }

        public override object GetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            return m_getter (instanceData, propData, arrayIndex, propValue);
        }

        /// <summary>InvalidOperationException when the property has no setter (read-only).</summary>
        public override void SetStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value)
        {
            if (null == m_setter)
                throw new InvalidOperationException (propValue.AccessString + " is read-only");
            m_setter (instanceData, propData, arrayIndex, propValue, value);
        }
    }
}

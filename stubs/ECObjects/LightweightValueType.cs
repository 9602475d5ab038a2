// Stand-in for the EC object framework: a property of a plain value type (int, long, double) read and written
// through the caller's delegates.
using System;
using System.Globalization;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Lightweight
{
    public abstract class LightweightValueType<T> : LightweightPrimitiveType
    {
        public delegate T ValueDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal);
        public delegate void SetDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, T value);

        private readonly ValueDelegate m_getter;
        private readonly SetDelegate m_setter;

        protected LightweightValueType (string name, ValueDelegate getter, SetDelegate setter) : base (name)
        {
            m_getter = getter;
            m_setter = setter;
        }

        public override Type NativeCLRType
        {
            get { return typeof (T); }
        }

        public override object GetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            return m_getter (instanceData, propData, arrayIndex, propValue);
        }

        /// <summary>InvalidOperationException when the property has no setter (read-only).</summary>
        public override void SetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, object value)
        {
            if (null == m_setter)
                throw new InvalidOperationException (propValue.AccessString + " is read-only");
            m_setter (instanceData, propData, arrayIndex, propValue, (T)Convert.ChangeType (value, typeof (T), CultureInfo.InvariantCulture));
        }

        /// <summary>The text read as the value type (invariant culture).</summary>
        public override void SetStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value)
        {
            SetNativeValue (instanceData, propData, arrayIndex, propValue, value);
        }
    }
}

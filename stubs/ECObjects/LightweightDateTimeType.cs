// Stand-in for the EC object framework: a date-time property read and written through the caller's delegates
// (the getter hands the value out, the setter takes it by reference).
using System;
using System.Globalization;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightDateTimeType : LightweightPrimitiveType
    {
        public delegate void ValueDelegate (out DateTime dateTime, object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal);
        public delegate void SetDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, ref DateTime value);

        private readonly ValueDelegate m_getter;
        private readonly SetDelegate m_setter;

        public LightweightDateTimeType (ValueDelegate getter, SetDelegate setter) : base ("dateTime")
        {
            m_getter = getter;
            m_setter = setter;
        }

        public override Type NativeCLRType
        {
            get { return typeof (DateTime); }
        }

        public override object GetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            DateTime value;
            m_getter (out value, instanceData, propData, arrayIndex, propValue);
            return value;
        }

        /// <summary>InvalidOperationException when the property has no setter (read-only).</summary>
        public override void SetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, object value)
        {
            if (null == m_setter)
                throw new InvalidOperationException (propValue.AccessString + " is read-only");
            DateTime dateTime = Convert.ToDateTime (value, CultureInfo.InvariantCulture);
            m_setter (instanceData, propData, arrayIndex, propValue, ref dateTime);
        }

        public override void SetStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value)
        {
            SetNativeValue (instanceData, propData, arrayIndex, propValue, DateTime.Parse (value, CultureInfo.InvariantCulture));
        }
    }
}

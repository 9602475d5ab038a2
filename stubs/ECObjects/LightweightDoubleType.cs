// Stand-in for the EC object framework: a double property read and written through the caller's delegates.
using System;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightDoubleType : LightweightPrimitiveType
    {
        public delegate double ValueDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal);
        public delegate void SetDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, double value);

        private readonly ValueDelegate m_getter;
        private readonly SetDelegate m_setter;

        public LightweightDoubleType (ValueDelegate getter, SetDelegate setter) : base ("double")
        {
            m_getter = getter;
            m_setter = setter;
        }

        public override Type NativeCLRType
        {
            get { return typeof (double); }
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
            m_setter (instanceData, propData, arrayIndex, propValue, Convert.ToDouble (value, System.Globalization.CultureInfo.InvariantCulture));
        }

        public override void SetStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value)
        {
            SetNativeValue (instanceData, propData, arrayIndex, propValue, double.Parse (value, System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}

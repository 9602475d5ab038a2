// Stand-in for the EC object framework: a geometry property read and written through the caller's delegates; its
// IsNullDelegate, when set, tells whether the value is null.
using System;
using Bentley.ECObjects.Instance;
using Bentley.Geometry.Common;

namespace Bentley.ECObjects.Lightweight
{
    public class LightweightGeometryType : LightweightPrimitiveType
    {
        public delegate IGeometry ValueDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal);
        public delegate void SetDelegate (object instanceData, object propertyData, int arrayIndex, IECPropertyValue propVal, IGeometry value);

        private readonly ValueDelegate m_getter;
        private readonly SetDelegate m_setter;

        public LightweightGeometryType (ValueDelegate getter, SetDelegate setter) : base ("Bentley.Geometry.Common.IGeometry")
        {
            m_getter = getter;
            m_setter = setter;
        }

        public IsNullDelegate IsNullDelegate { get; set; }

        public override Type NativeCLRType
        {
            get { return typeof (IGeometry); }
        }

        public override object GetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            return m_getter (instanceData, propData, arrayIndex, propValue);
        }

        /// <summary>InvalidOperationException when the property has no setter (read-only), InvalidCastException for a value that is no geometry.</summary>
        public override void SetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, object value)
        {
            if (null == m_setter)
                throw new InvalidOperationException (propValue.AccessString + " is read-only");
            m_setter (instanceData, propData, arrayIndex, propValue, (IGeometry)value);
        }

        /// <summary>The geometry's well-known text.</summary>
        public override string GetStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            IGeometry geometry = m_getter (instanceData, propData, arrayIndex, propValue);
            return null == geometry ? null : geometry.ToString ();
        }
    }
}

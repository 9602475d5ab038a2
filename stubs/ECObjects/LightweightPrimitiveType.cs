// Stand-in for the EC object framework: a primitive property type whose values live in the caller's own object
// (the instance data) and are read and written through the type's methods.
using System;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Lightweight
{
    public abstract class LightweightPrimitiveType : ECPrimitiveType
    {
        protected LightweightPrimitiveType (string name) : base (name, null)
        {
        }

        /// <summary>The .NET type of the native value.</summary>
        public abstract Type NativeCLRType { get; }

        public abstract object GetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue);

        public virtual string GetStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            return Convert.ToString (GetNativeValue (instanceData, propData, arrayIndex, propValue), CultureInfo.InvariantCulture);
        }

        public virtual void SetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, object value)
        {
            SetStringValue (instanceData, propData, arrayIndex, propValue, Convert.ToString (value, CultureInfo.InvariantCulture));
        }

        public virtual int GetIntValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            return Convert.ToInt32 (GetNativeValue (instanceData, propData, arrayIndex, propValue), CultureInfo.InvariantCulture);
        }

        public virtual double GetDoubleValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            return Convert.ToDouble (GetNativeValue (instanceData, propData, arrayIndex, propValue), CultureInfo.InvariantCulture);
        }

        /// <summary>The value as written in XML: the invariant-culture text of the native value.</summary>
        public virtual string GetXmlStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            return Convert.ToString (GetNativeValue (instanceData, propData, arrayIndex, propValue), CultureInfo.InvariantCulture);
        }

        public abstract void SetStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value);

        public virtual void SetIntValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, int value)
        {
            SetNativeValue (instanceData, propData, arrayIndex, propValue, value);
        }

        public virtual void SetDoubleValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, double value)
        {
            SetNativeValue (instanceData, propData, arrayIndex, propValue, value);
        }
    }
}

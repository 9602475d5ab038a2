// Stand-in for the EC object framework: a primitive property type whose values live in the caller's own object
// (the instance data) and are read and written through the type's methods.
using System;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Lightweight
{
    public abstract class LightweightPrimitiveType : ECPrimitiveType, IECPrimitiveType, IECLightweightType
    {
        protected LightweightPrimitiveType (string name) : base (name, null)
        {
        }

        protected LightweightPrimitiveType (string name, Type valueType) : base (name, valueType)
        {
        }

        public virtual Bentley.Geometry.Common.IGeometry GetGeometryValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            throw new NotSupportedException (Name + " has no geometry value");
        }

        /// <summary>Asked whether a value is read-only; null: never.</summary>
        public ReadOnlyDelegate IsReadOnlyDelegate { get; set; }

        /// <summary>Asked whether a value is null (not applicable); null: when the native value is null.</summary>
        public IsNullDelegate IsNullDelegate { get; set; }

        /// <summary>The .NET type of the native value.</summary>
        public abstract Type NativeCLRType { get; }

        /// <summary>By default the int or double (or string) read through the typed getter of the native type.</summary>
        public virtual object GetNativeValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            if (typeof (int) == NativeCLRType)
                return GetIntValue (instanceData, propData, arrayIndex, propValue);
            if (typeof (double) == NativeCLRType)
                return GetDoubleValue (instanceData, propData, arrayIndex, propValue);
            if (typeof (string) == NativeCLRType)
                return GetStringValue (instanceData, propData, arrayIndex, propValue);
            throw new NotSupportedException (Name + " has no native value");
        }

        /// <summary>The value object of a property of this type; null leaves it to the framework's own value.</summary>
        public virtual IECPropertyValue CreateValue (IECProperty property, IECValueContainer container)
        {
            return null;
        }

        public virtual IECPropertyValue CreateArrayMember (IECArrayValue owningArray, int arrayIndex)
        {
            return null;
        }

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

        /// <summary>By default the text read as the native type (invariant culture) and set through the typed setter.</summary>
        public virtual void SetStringValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value)
        {
            if (typeof (int) == NativeCLRType)
                SetIntValue (instanceData, propData, arrayIndex, propValue, int.Parse (value, CultureInfo.InvariantCulture));
            else if (typeof (double) == NativeCLRType)
                SetDoubleValue (instanceData, propData, arrayIndex, propValue, double.Parse (value, CultureInfo.InvariantCulture));
            else
                throw new NotSupportedException (Name + " cannot be set from text");
        }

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

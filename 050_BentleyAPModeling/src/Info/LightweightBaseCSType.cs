/*
 * Presents BaseCS values as an ECObjects lightweight primitive type named "BaseCS". Values are
 * read and written through getter and setter delegates supplied by the caller, so the type stores
 * no values itself. Reads return either the BaseCS object or its text. Writes accept only a BaseCS
 * passed through SetNativeValue. The string, int and double setters always throw: ReadOnly when no
 * setter delegate was given, and a conversion error otherwise.
 */
using System;

using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Instance;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.APModeling.Info
{
    public class LightweightBaseCSType : LightweightPrimitiveType
    {
        /// <summary>
        /// Every read calls the getter without a null check. A null setter makes every write throw
        /// ReadOnly.
        /// </summary>
        public LightweightBaseCSType(ValueDelegate getter, SetDelegate setter) : base("BaseCS")
        {
            m_getDelegate = getter;
            m_setDelegate = setter;
        }

        public override Type NativeCLRType
        {
            get { return typeof(Element); }
        }

        /// <summary>
        /// A null BaseCS reads as an empty string; otherwise its Text is returned, which may itself
        /// be null.
        /// </summary>
        public override string GetStringValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            BaseCS csObj = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (csObj == null)
            {
                return String.Empty;
            }
            return csObj.Text;
        }

        public override object GetNativeValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            return m_getDelegate(instanceData, propData, arrayIndex, propValue);
        }

        /// <summary>
        /// No string can be turned into a BaseCS here, so the setter check only decides which
        /// exception is thrown.
        /// </summary>
        public override void SetStringValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }
            throw new ECObjectsException.CantConvert("string", "BaseCS");
        }

        public override void SetIntValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, int value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }
            throw new ECObjectsException.CantConvert("int", "BaseCS");
        }

        public override void SetDoubleValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, double value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }
            throw new ECObjectsException.CantConvert("double", "BaseCS");
        }

        public override void SetNativeValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, object value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }
            // The property value's own Validate runs first when one is given. After it, any value
            // that is not a BaseCS, null included, throws CantConvert before the setter is
            // reached.
            if (propValue != null)
            {
                propValue.Validate(value);
            }

            BaseCS baseCS = value as BaseCS;
            if (baseCS == null)
            {
                throw new ECObjectsException.CantConvert("object", "BaseCS");
            }
            m_setDelegate(instanceData, propData, arrayIndex, propValue, baseCS);
        }

        #region Type Delegates
        /// <summary>
        /// Callers supply these to find the stored BaseCS from the instance data, property data and
        /// array index; this type passes all four arguments through unchanged.
        /// </summary>
        public delegate BaseCS ValueDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue);
        public delegate void SetDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, BaseCS value);
        #endregion

        #region Private Class Methods
        /// <summary>
        /// The getter serves every read. The setter is optional, and leaving it null marks the
        /// property read-only.
        /// </summary>
        private ValueDelegate m_getDelegate;
        private SetDelegate m_setDelegate;
        #endregion
    }
}

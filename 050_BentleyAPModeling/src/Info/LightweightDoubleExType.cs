/*
 * Presents DoubleEx values as an ECObjects lightweight primitive type named "DoubleEx", reading
 * and writing through delegates supplied by the caller. When the getter delegate returns null,
 * every read substitutes a default DoubleEx (0 with empty text), so reads never return null. Text
 * reads prefer the stored expression text, and numeric reads use NativeValue. Every setter throws
 * ReadOnly when there is no setter delegate. Otherwise it wraps the incoming value in a DoubleEx
 * and passes it to the delegate. String input goes through the DoubleEx constructor that parses
 * first and evaluates if parsing fails.
 */
using System;

using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Instance; 

namespace Bentley.APModeling.Info
{
    /// <summary>
    /// Light weight ECType of DoubleEx.
    /// </summary>
    public class LightweightDoubleExType : LightweightPrimitiveType
    {
        /// <summary>
        /// Every read calls the getter directly. A null setter makes all four setters throw
        /// ReadOnly.
        /// </summary>
        public LightweightDoubleExType(ValueDelegate getter, SetDelegate setter) : base("DoubleEx")
        {
            m_getDelegate = getter;
            m_setDelegate = setter;
        }

        public override Type NativeCLRType
        {
            get { return typeof(Double); }
        }

        public override string GetStringValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            DoubleEx value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (value == null)
            {
                value = new DoubleEx();
            }
            return value.ToString();
        }

        public override int GetIntValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            DoubleEx value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (value == null)
            {
                value = new DoubleEx();
            }
            // The cast truncates toward zero, so 2.9 reads as 2 and -2.9 reads as -2.
            return (int)value.NativeValue;
        }

        public override double GetDoubleValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            DoubleEx value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (value == null)
            {
                value = new DoubleEx();
            }
            return value.NativeValue;
        }

        public override string GetXmlStringValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            DoubleEx value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (value == null)
            {
                value = new DoubleEx();
            }
            // A value that has text keeps that text in XML. A purely numeric value is written in
            // round-trip format with invariant culture, so parsing it back gives the same double.
            return value.ToString("r");
        }

        public override object GetNativeValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            DoubleEx value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (value == null)
            {
                value = new DoubleEx();
            }
            return value;
        }

        public override void SetStringValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }
            // For example, "3.5" stores 3.5 with text "3.5", and an expression is evaluated. Null
            // or empty input stores 0 with empty text.
            DoubleEx sv = new DoubleEx(value);
            m_setDelegate(instanceData, propData, arrayIndex, propValue, sv);
        }

        public override void SetIntValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, int value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }
            // Numeric setters leave the text empty, so later text reads show the number itself.
            DoubleEx sv = new DoubleEx(value, string.Empty);
            m_setDelegate(instanceData, propData, arrayIndex, propValue, sv);;
        }

        public override void SetDoubleValue (object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, double value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }
            DoubleEx sv = new DoubleEx(value, string.Empty);
            m_setDelegate(instanceData, propData, arrayIndex, propValue, sv);
        }

        public override void SetNativeValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, object value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }

            // A DoubleEx is passed on as the same reference, and a boxed double is wrapped. Any
            // other non-null object goes through its ToString and the string constructor; for
            // example, a boxed int 5 becomes the text "5" with the value 5. Null becomes the
            // default DoubleEx.
            DoubleEx sv = null;
            if (value is DoubleEx)
            {
                sv = (DoubleEx)value;
            }
            else if (value is Double)
            {
                sv = new DoubleEx((double)value);
            }
            else if (value != null)
            {
                sv = new DoubleEx(value.ToString());
            }
            else
            {
                sv = new DoubleEx();
            }
            m_setDelegate(instanceData, propData, arrayIndex, propValue, sv);
        }

        #region Type Delegates
        /// <summary>
        /// Delegates that find and store the DoubleEx for a given instance, property and array
        /// index; the arguments are passed through unchanged.
        /// </summary>
        public delegate DoubleEx ValueDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue);
        public delegate void SetDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, DoubleEx value);
        #endregion
     
        #region Private Class Methods
        /// <summary>
        /// The getter serves every read. A null setter marks the property read-only.
        /// </summary>
        private ValueDelegate m_getDelegate;
        private SetDelegate m_setDelegate;
        #endregion
    }
}

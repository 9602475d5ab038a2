/*
 * Presents Int32Ex values as an ECObjects lightweight primitive type named "Int32Ex" and reports
 * int as its CLR type. Reads and writes go through delegates supplied by the caller. When the
 * getter delegate returns null, every read substitutes a default Int32Ex (0 with empty text). Text
 * reads prefer the stored text, and numeric reads use NativeValue. Every setter throws ReadOnly
 * when there is no setter delegate. Otherwise it builds an Int32Ex and passes it to the delegate.
 * String input is parsed as an integer first and evaluated if that fails, with the evaluated
 * number truncated to an int.
 */
using System;

using Bentley.ECObjects.Lightweight;
using Bentley.ECObjects.Instance; 

namespace Bentley.APModeling.Info
{
    public class LightweightInt32ExType : LightweightPrimitiveType
    {
        /// <summary>
        /// Every read calls the getter directly. A null setter makes all four setters throw
        /// ReadOnly.
        /// </summary>
        public LightweightInt32ExType(ValueDelegate getter, SetDelegate setter) : base("Int32Ex")
        {
            m_getDelegate = getter;
            m_setDelegate = setter;
        }

        public override Type NativeCLRType
        {
            get { return typeof(int); }
        }

        public override string GetStringValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            Int32Ex value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (value == null)
            {
                value = new Int32Ex();
            }
            return value.ToString();
        }

        public override int GetIntValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            Int32Ex value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (value == null)
            {
                value = new Int32Ex();
            }
            return value.NativeValue;
        }

        public override double GetDoubleValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            Int32Ex value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (value == null)
            {
                value = new Int32Ex();
            }
            // Widening an int to double is exact, so this is NativeValue unchanged.
            return value.NativeValue;
        }

        public override object GetNativeValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue)
        {
            Int32Ex value = m_getDelegate(instanceData, propData, arrayIndex, propValue);
            if (value == null)
            {
                value = new Int32Ex();
            }
            return value;
        }

        public override void SetStringValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, string value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }
            // For example, "7" stores 7 with text "7". "2.5" fails the integer parse and is
            // evaluated; the number is truncated to 2 and the text is replaced by the evaluator's
            // result. Null or empty input stores 0.
            Int32Ex sv = new Int32Ex(value);
            m_setDelegate(instanceData, propData, arrayIndex, propValue, sv);
        }

        public override void SetIntValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, int value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }
            Int32Ex sv = new Int32Ex(value, string.Empty);
            m_setDelegate(instanceData, propData, arrayIndex, propValue, sv);
        }

        public override void SetDoubleValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, double value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }
            // The cast truncates toward zero, so 3.9 stores 3 and -3.9 stores -3; the text is left
            // empty.
            Int32Ex sv = new Int32Ex((int)value, string.Empty);
            m_setDelegate(instanceData, propData, arrayIndex, propValue, sv);
        }

        public override void SetNativeValue(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, object value)
        {
            if (m_setDelegate == null)
            {
                throw new ECObjectsException.ReadOnly(propValue);
            }

            // An Int32Ex is passed on as the same reference, and a boxed int is wrapped. Any other
            // non-null object goes through its ToString and the string constructor; for example, a
            // boxed long 9 becomes the text "9" with the value 9. Null becomes the default
            // Int32Ex.
            Int32Ex sv = null;
            if (value is Int32Ex)
            {
                sv = (Int32Ex)value;
            }
            else if (value is int)
            {
                sv = new Int32Ex((int)value);
            }
            else if (value != null)
            {
                sv = new Int32Ex(value.ToString());
            }
            else
            {
                sv = new Int32Ex();
            }
            m_setDelegate(instanceData, propData, arrayIndex, propValue, sv);
        }

        #region Type Delegates
        /// <summary>
        /// Delegates that find and store the Int32Ex for a given instance, property and array
        /// index; the arguments are passed through unchanged.
        /// </summary>
        public delegate Int32Ex ValueDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue);
        public delegate void SetDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, Int32Ex value);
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

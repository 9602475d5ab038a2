/*
 * Pairs a double with the text it was entered or displayed as, and exposes double and int values
 * as lightweight EC property types. DoubleEx keeps a number, its own text and a whole-point text
 * used by Double3d; printing prefers the text and falls back to the number.
 * LightweightDoubleExType and LightweightInt32ExType read through a getter delegate that fills a
 * number and a string by reference, and return only the number. On write they pass the number and
 * its ToString text to a setter delegate, and a null setter makes each write throw ReadOnly.
 */
namespace Bentley.ECObjects.Lightweight
{
    using System.Globalization;

    using Bentley.ECObjects.Instance;

    internal partial class DoubleEx
    {

        /// <summary>
        /// StringValue, when non-empty, is the preferred printed form; StringFor3d is carried for
        /// Double3d, which copies it into its whole-point text on assignment.
        /// </summary>
        double m_nativeValue;
        string m_stringValue;
        string m_stringFor3d;

        public double NativeValue
        {
            get { return m_nativeValue; }
            set { m_nativeValue = value; }
        }

        public string StringValue
        {
            get { return m_stringValue; }
            set { m_stringValue = value; }
        }

        public string StringFor3d
        {
            get { return m_stringFor3d; }
            set { m_stringFor3d = value; }
        }

        public DoubleEx(double nativeValue, string stringValue, string stringFor3d)
        {
            m_nativeValue = nativeValue;
            // Null text becomes empty and other text is trimmed here, while the two-argument
            // constructor stores its string untouched, possibly null.
            m_stringValue = null == stringValue ? string.Empty : stringValue.Trim();
            m_stringFor3d = null == stringFor3d ? string.Empty : stringFor3d.Trim();
        }

        public DoubleEx(double nativeValue, string stringValue)
        {
            m_nativeValue = nativeValue;
            m_stringValue = stringValue;
            m_stringFor3d = string.Empty;
        }

        public DoubleEx(double nativeValue)
        {
            m_nativeValue = nativeValue;
            m_stringValue = string.Empty;
            m_stringFor3d = string.Empty;
        }

        public DoubleEx()
        {
            m_nativeValue = 0.0;
            m_stringValue = string.Empty;
            m_stringFor3d = string.Empty;
        }

        public override string ToString()
        {
            return ToString(null);
        }

        /// <summary>
        /// Non-empty text wins regardless of format; otherwise a null format uses the current
        /// culture and a non-null one the invariant culture, so 0.5 with "F2" gives "0.50" in any
        /// culture.
        /// </summary>
        public string ToString(string format)
        {
            return (string.IsNullOrEmpty(m_stringValue) ? (null == format ? m_nativeValue.ToString() : m_nativeValue.ToString(format, NumberFormatInfo.InvariantInfo)) : m_stringValue);
        }

        /// <remarks>
        /// This implementation is performance criteria.
        /// </remarks>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // The comparison depends on the argument's runtime type: a boxed double is compared
            // with the number only, a string with the text only, and another DoubleEx with both.
            if (obj == this)
                return true;

            if (null == obj)
                return false;

            System.Type objType = obj.GetType();
            // double.Equals treats NaN as equal to NaN, unlike the == operator.
            if (objType == typeof(double))
                return m_nativeValue.Equals(obj);

            if (objType == typeof(string))
                return m_stringValue.Equals(obj);

            DoubleEx thatDouble = obj as DoubleEx;
            if (null == thatDouble)
                return false;

            if (!m_nativeValue.Equals(thatDouble.m_nativeValue))
                return false;

            // Null and empty text count as the same, so DoubleEx(2.0, null) equals DoubleEx(2.0,
            // ""), but DoubleEx(2.0, "2") equals neither, because text is compared only when both
            // sides have some.
            if (string.IsNullOrEmpty(m_stringValue) && string.IsNullOrEmpty(thatDouble.m_stringValue))
                return true;

            if (!string.IsNullOrEmpty(m_stringValue) && !string.IsNullOrEmpty(thatDouble.m_stringValue))
            {
                string theirStringValue = thatDouble.m_stringValue;
                // The text comparison is case-sensitive and ordinal, so "2 M" differs from "2 m".
                return m_stringValue.Equals(theirStringValue);
            }

            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Converting to double keeps only the number and drops both texts.
        /// </summary>
        public static implicit operator double(DoubleEx val)
        {
            return val.m_nativeValue;
        }

    }

    internal class LightweightDoubleExType : LightweightPrimitiveType
    {
        /// <summary>
        /// The getter is required, as asserted in the constructor; a null setter makes the property
        /// read-only.
        /// </summary>
        LightweightDoubleExType.ValueDelegate m_getDelegate;
        LightweightDoubleExType.SetDelegate m_setDelegate;

        public LightweightDoubleExType(LightweightDoubleExType.ValueDelegate getter, LightweightDoubleExType.SetDelegate setter)
            : base("DoubleEx")
        {
            m_getDelegate = getter;
            m_setDelegate = setter;
            System.Diagnostics.Debug.Assert(null != getter);
        }

        public override System.Type NativeCLRType
        {
            get { return typeof(double); }
        }

        public override int GetIntValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue)
        {
            double doubleValue = 0.0;
            string stringValue = null;

            // The getter writes the number and text through the ref parameters; the text is
            // ignored and the number is cast to int, which truncates toward zero, so 2.9 gives 2
            // and -2.9 gives -2.
            m_getDelegate(ref doubleValue, ref stringValue, instanceData, propData, arrayIndex, propValue);
            return (int)doubleValue;
        }

        public override double GetDoubleValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue)
        {
            double doubleValue = 0.0;
            string stringValue = null;

            m_getDelegate(ref doubleValue, ref stringValue, instanceData, propData, arrayIndex, propValue);
            return doubleValue;
        }

        public override void SetIntValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, int value)
        {
            if (null == m_setDelegate)
                throw new Bentley.ECObjects.Instance.ECObjectsException.ReadOnly(propValue);

            // The text is produced with the current culture and handed to the setter alongside the
            // number, which is widened to double.
            string stringTmp = value.ToString();

            m_setDelegate(instanceData, propData, arrayIndex, propValue, value, stringTmp);
        }

        public override void SetDoubleValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, double value)
        {
            if (null == m_setDelegate)
                throw new Bentley.ECObjects.Instance.ECObjectsException.ReadOnly(propValue);

            string stringTmp = value.ToString();

            m_setDelegate(instanceData, propData, arrayIndex, propValue, value, stringTmp);
        }

        /// <summary>
        /// The getter fills both ref parameters; callers here start them at 0 and null and use only
        /// the number.
        /// </summary>
        public delegate void ValueDelegate(ref double doubleValue, ref string stringValue, object instanceData, object propData, int arrayIndex, IECPropertyValue propValue);

        public delegate void SetDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, double doubleValue, string stringValue);
    }

    /// <summary>
    /// Has the same shape as LightweightDoubleExType, but the number exchanged with the delegates
    /// is an int.
    /// </summary>
    internal class LightweightInt32ExType : LightweightPrimitiveType
    {
        LightweightInt32ExType.ValueDelegate m_getDelegate;
        LightweightInt32ExType.SetDelegate m_setDelegate;

        public LightweightInt32ExType(LightweightInt32ExType.ValueDelegate getter, LightweightInt32ExType.SetDelegate setter)
            : base("Int32Ex")
        {
            m_getDelegate = getter;
            m_setDelegate = setter;
            System.Diagnostics.Debug.Assert(null != getter);
        }

        public override System.Type NativeCLRType
        {
            get { return typeof(int); }
        }

        public override int GetIntValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue)
        {
            int intValue = 0;
            string stringValue = null;

            m_getDelegate(ref intValue, ref stringValue, instanceData, propData, arrayIndex, propValue);
            return intValue;
        }

        public override double GetDoubleValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue)
        {
            int intValue = 0;
            string stringValue = null;

            m_getDelegate(ref intValue, ref stringValue, instanceData, propData, arrayIndex, propValue);
            // The int is widened to double, so no precision is lost.
            return intValue;
        }

        public override void SetIntValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, int value)
        {
            if (null == m_setDelegate)
                throw new Bentley.ECObjects.Instance.ECObjectsException.ReadOnly(propValue);

            string stringTmp = value.ToString();

            m_setDelegate(instanceData, propData, arrayIndex, propValue, value, stringTmp);
        }

        public override void SetDoubleValue(object instanceData, object propData, int arrayIndex, Bentley.ECObjects.Instance.IECPropertyValue propValue, double value)
        {
            if (null == m_setDelegate)
                throw new Bentley.ECObjects.Instance.ECObjectsException.ReadOnly(propValue);

            string stringTmp = value.ToString();

            // The double is cast to int, truncating toward zero, so 7.8 is passed as 7.
            m_setDelegate(instanceData, propData, arrayIndex, propValue, (int)value, stringTmp);
        }

        public delegate void ValueDelegate(ref int intValue, ref string stringValue, object instanceData, object propData, int arrayIndex, IECPropertyValue propValue);

        public delegate void SetDelegate(object instanceData, object propData, int arrayIndex, IECPropertyValue propValue, int intValue, string stringValue);
    }
}

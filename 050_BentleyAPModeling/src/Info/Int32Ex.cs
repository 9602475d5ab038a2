using System;
using System.Globalization;

namespace Bentley.APModeling.Info
{
    /// <summary>
    /// Int32 value that can represent both Int32 value and the expression value.
    /// </summary>
    public class Int32Ex
    {
        /// <summary>
        /// Whole number paired with the text it came from. Non-empty text takes precedence in
        /// ToString and equality checks.
        /// </summary>
        public int NativeValue;
        public string StringValue;

        public Int32Ex() : this(0, String.Empty)
        {
        }

        public Int32Ex(int nativeValue) : this(nativeValue, String.Empty)
        {
        }

        /// <summary>
        /// Text is trimmed and null becomes String.Empty, so StringValue is never null after
        /// construction.
        /// </summary>
        public Int32Ex(int nativeValue, string stringValue)
        {
            this.NativeValue = nativeValue;
            this.StringValue = stringValue == null ? String.Empty : stringValue.Trim();
        }

        public Int32Ex(string stringValue) : this(0, String.Empty)
        {
            if (String.IsNullOrEmpty(stringValue))
            {
                return;
            }
            //Becasue of the flexiable conversions, it's likely that if an expression is parsed, then the
            //native double value will be always valid. But we still need to make sure that the string 
            //is still valid, otherwise some fields, such as circle.radius will be incorrect.
            StringValue = stringValue.Trim();
            try
            {
                // Integer parsing rejects decimals, so "2.5" is evaluated instead.
                NativeValue = Int32.Parse(StringValue, NumberFormatInfo.InvariantInfo);
            }
            catch
            {
                //If stringValue cannot be pasrsed, evaluate it.
                double doubleValue = 0.0;
                ExpressionEvaluator.Evaluate(ref doubleValue, ref StringValue);
                // The cast truncates toward zero, e.g. 2.5 gives 2 and -2.5 gives -2. If
                // evaluation fails, NativeValue stays 0 and the trimmed text is kept.
                NativeValue = (int)doubleValue;
            }
        }

        public override string ToString()
        {
            if (!String.IsNullOrEmpty(StringValue))
            {
                return StringValue;
            }
            // Uses the current culture, unlike ToString(format), which uses the invariant culture.
            return NativeValue.ToString();
        }

        public string ToString(string format)
        {
            if (!String.IsNullOrEmpty(StringValue))
            {
                return StringValue;
            }
            return NativeValue.ToString(format, NumberFormatInfo.InvariantInfo);
        }

        public override bool Equals(object obj)
        {
            if (obj == this)
            {
                return true;
            }
            // An int or string argument is compared against only one side of the pair.
            if (obj is int)
            {
                return this.NativeValue.Equals(obj);
            }
            if (obj is string)
            {
                return this.StringValue.Equals(obj);
            }
            Int32Ex sharedValue = obj as Int32Ex;
            if (sharedValue == null)
            {
                return false;
            }
            if (!this.NativeValue.Equals(sharedValue.NativeValue))
            {
                return false;
            }

            //Test is sharedValue.StringValue is the same as this.
            if (String.IsNullOrEmpty(this.StringValue) && String.IsNullOrEmpty(sharedValue.StringValue))
            {
                return true;
            }
            if (!String.IsNullOrEmpty(this.StringValue) && !String.IsNullOrEmpty(sharedValue.StringValue) && this.StringValue.Equals(sharedValue.StringValue))
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return NativeValue.GetHashCode() ^ (String.IsNullOrEmpty(StringValue) ? 0 : StringValue.GetHashCode());
        }

        //Implicit conversion
        public static implicit operator int(Int32Ex val)
        {
            // val must not be null.
            return val.NativeValue;
        }
    }
}

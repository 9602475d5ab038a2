/*
 * Pairs a double with an optional text form, such as an expression or a number as typed, plus a
 * second text kept for 3D. The string constructor first tries an invariant-culture parse and then
 * falls back to ExpressionEvaluator. On success the evaluator replaces both the number and the
 * text with its result; on failure both stay as they were. ToString prefers the text over the
 * number. Equality between two instances needs equal numbers and equal text, with null and empty
 * text treated alike; StringFor3d plays no part in it.
 */
using System;
using System.Globalization;

namespace Bentley.APModeling.Info
{
    /// <summary>
    /// Double value that can represent both native numeric double value and string value.
    /// </summary>
    public class DoubleEx
    {
        public double NativeValue;
        public string StringValue;
        /// <summary>
        /// Only the three-argument constructor sets this; Equals, GetHashCode and ToString ignore
        /// it.
        /// </summary>
        public string StringFor3d;

        public DoubleEx() : this(0.0, String.Empty, String.Empty)
        {
        }

        public DoubleEx(double nativeValue) : this(nativeValue, String.Empty, String.Empty)
        {
        }

        public DoubleEx(double nativeValue, string stringValue) : this(nativeValue, stringValue, String.Empty)
        {
        }

        public DoubleEx(double nativeValue, string stringValue, string stringFor3d)
        {
            this.NativeValue = nativeValue;
            // Null becomes empty and other text is trimmed, so both text fields leave construction
            // non-null.
            this.StringValue = stringValue == null ? String.Empty : stringValue.Trim();
            this.StringFor3d = stringFor3d == null ? String.Empty : stringFor3d.Trim();
        }

        /// <summary>
        /// For example, " 2.5 " is trimmed and parsed to 2.5 and keeps the text "2.5". Text the
        /// parse rejects goes to the evaluator, whose result is ignored, so text it cannot evaluate
        /// is kept with NativeValue 0. Whitespace-only input trims to empty, and the evaluator then
        /// returns false on it.
        /// </summary>
        public DoubleEx(string stringValue) : this(0.0, String.Empty, String.Empty)
        {
            if (String.IsNullOrEmpty(stringValue))
            {
                return;
            }
            StringValue = stringValue.Trim();
            try
            {
                NativeValue = Double.Parse(StringValue, NumberFormatInfo.InvariantInfo);
            }
            catch
            {
                //If stringValue cannot be pasrsed, evaluate it.
                ExpressionEvaluator.Evaluate(ref NativeValue, ref StringValue);
            }
        }
                        
        public override string ToString()
        {
            if (!String.IsNullOrEmpty(StringValue))
            {
                return StringValue;
            }
            return NativeValue.ToString();
        }

        /// <summary>
        /// Stored text wins even when a format is given; the format, in invariant culture, applies
        /// only when the text is empty.
        /// </summary>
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
            if(obj == this)
            {
                return true;
            }
            // A boxed double is compared with the number alone, and a string with the text alone.
            if (obj is double)
            {
                return this.NativeValue.Equals(obj);
            }
            if (obj is string)
            {
                return this.StringValue.Equals(obj);
            }
            DoubleEx sharedValue = obj as DoubleEx;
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

        /// <summary>
        /// An empty text adds nothing, matching Equals, which treats null and empty text as the
        /// same.
        /// </summary>
        public override int GetHashCode()
        {
            return NativeValue.GetHashCode() ^ (String.IsNullOrEmpty(StringValue) ? 0 : StringValue.GetHashCode());
        }

        //Implicit conversion
        public static implicit operator double(DoubleEx val)
        {
            // Drops the text and yields only the number; a null DoubleEx throws here because the
            // field is read directly.
            return val.NativeValue;
        }
    }
}

// Stand-in for the Janus controls: an edit box holding a number (null when empty). The number is shown with
// FormatString, else with DecimalDigits decimals; when focus leaves, the number at the start of the typed text is
// read back (text after it, such as a unit, is ignored) and text with no number shows the previous value again.
using System;
using System.ComponentModel;
using System.Globalization;

namespace Janus.Windows.GridEX.EditControls
{
    public class NumericEditBox : EditBox
    {
        private object value;
        private string formatString = "";
        private int decimalDigits = 2;

        public NumericEditBox ()
        {
            ValueType = NumericEditValueType.Double;
            TextAlignment = TextAlignment.Far;
        }

        public event EventHandler ValueChanged;

        public NumericEditMode EditMode { get; set; }

        public NumericEditNullBehavior NullBehavior { get; set; }

        public NumericEditValueType ValueType { get; set; }

        public NumericEditFormatMask FormatMask { get; set; }

        public System.Drawing.Color OfficeCustomColor { get; set; }

        public int DecimalDigits
        {
            get { return decimalDigits; }
            set { decimalDigits = value; ShowValue (); }
        }

        public virtual string FormatString
        {
            get { return formatString; }
            set { formatString = value ?? ""; ShowValue (); }
        }

        /// <summary>The number, of the ValueType's type, or null when the box is empty.</summary>
        public object Value
        {
            get { return value; }
            set
            {
                this.value = value == null || value is DBNull ? null : Convert.ChangeType (value, ClrType (ValueType), CultureInfo.CurrentCulture);
                ShowValue ();
                if (ValueChanged != null)
                    ValueChanged (this, EventArgs.Empty);
            }
        }

        /// <summary>The .NET type of a value type; the other versions' spellings name the same types.</summary>
        private static Type ClrType (NumericEditValueType type)
        {
            switch (type)
            {
                case NumericEditValueType.DoubleType:
                case NumericEditValueType.AngleAzimuth:
                case NumericEditValueType.UnitConverterValue:
                    return typeof (double);
                case NumericEditValueType.Integer:
                    return typeof (int);
                case NumericEditValueType.UInt:
                    return typeof (uint);
                case NumericEditValueType.Short:
                    return typeof (short);
                default:
                    return Type.GetType ("System." + type);
            }
        }

        protected void ShowValue ()
        {
            IFormattable number = value as IFormattable;
            Text = number == null ? "" : number.ToString (formatString.Length > 0 ? formatString : "F" + decimalDigits, CultureInfo.CurrentCulture);
        }

        protected override void OnValidating (CancelEventArgs e)
        {
            string text = Text.Trim ();
            decimal number;
            for (int length = text.Length; length > 0; length--)
                if (decimal.TryParse (text.Substring (0, length), NumberStyles.Any, CultureInfo.CurrentCulture, out number))
                {
                    Value = number;
                    base.OnValidating (e);
                    return;
                }
            if (text.Length == 0)
                Value = NullBehavior == NumericEditNullBehavior.ZeroValue ? 0 : null;
            else
                ShowValue ();
            base.OnValidating (e);
        }
    }
}

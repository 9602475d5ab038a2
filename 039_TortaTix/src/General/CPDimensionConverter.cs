/*
 * Converts plain numbers such as lengths between text and double, with positive infinity standing
 * for "no value" in both directions. Text is checked after removing the current culture's group
 * separator, and output goes through CPFormatter with Precision digits.
 */
using System;
using System.ComponentModel;
using SysaNix;
using System.Globalization;
using System.Threading;

namespace TortaTix.General
{
    public class CPDimensionConverter : DoubleConverter
    {
        public int Precision { get; set; }

        public CPDimensionConverter()
            : base()
        {
            // Output precision defaults to three.
            this.Precision = 3;
        }


        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }


        public override bool IsValid(ITypeDescriptorContext context, Object value)
        {
            if (value is String)
            {
                try
                {
                    NumberFormatInfo localInfo = Thread.CurrentThread.CurrentCulture.NumberFormat;
                    // Group separators are stripped first, so "1,234.5" in a culture grouping with
                    // ',' is checked as "1234.5".
                    string ungroupedValue = value.ToString().Replace(localInfo.NumberGroupSeparator.ToString(), "");
                    // Text left empty after stripping is invalid; what counts as numeric is
                    // decided by CPUtils.IsNumeric with the culture's decimal separator.
                    if (ungroupedValue.Length == 0 || !CPUtils.IsNumeric(ungroupedValue, localInfo.NumberDecimalSeparator))
                        return false;
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            else
            {
                return base.IsValid(context, value);
            }
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }


        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
			if (value == null)
            {
                // Null maps to infinity, the marker ConvertTo turns back into empty text.
                return double.PositiveInfinity;
            }
            if (value is String)
            {
                string strVal = value as string;
                // Stripping and checking use the current thread culture, while the final parse
                // uses the culture argument passed in.
                NumberFormatInfo ninfo = (NumberFormatInfo)Thread.CurrentThread.CurrentCulture.NumberFormat.Clone();
                strVal = strVal.Replace(ninfo.NumberGroupSeparator.ToString(), "");
                // Text failing the check yields infinity instead of an exception.
                if (strVal.Length == 0 || !CPUtils.IsNumeric(strVal, ninfo.NumberDecimalSeparator))
                    return double.PositiveInfinity;
                return Double.Parse(strVal, culture.NumberFormat);
            }
            return base.ConvertFrom(context, culture, value);
        }


        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
            Object value, Type destinationType)
        {
			if (destinationType == typeof(string))
			{
				double dimension = Convert.ToDouble(value);
                // Infinity prints as empty text, so an unset dimension shows blank.
                if (dimension == double.PositiveInfinity)
                    return "";
                return CPFormatter.FormatValue(dimension, Precision);
			}
			return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

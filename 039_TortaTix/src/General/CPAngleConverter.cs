/*
 * Converts CPAngle to and from text, picked up through the TypeConverter attribute on CPAngle.
 * Parsing reads grades, packed or marked degrees, or raw radians, and formatting goes through
 * CPAngle.ToString(precision, unit). Both directions take their unit and precision from the
 * converter that TypeDescriptor returns for CPAngle.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using SysaNix;

namespace TortaTix.General
{
    public class CPAngleConverter : TypeConverter
    {
        public int Precision { get; set; }

        public AngularUnit AngularUnit { get; set; }

        public CPAngleConverter()
            : base()
        {
            // Defaults are grades at precision 2, which CPAngle prints with 6 decimals.
            this.Precision = 2;
            AngularUnit = AngularUnit.Grade;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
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
            // Null or empty input gives an angle holding the invalid marker.
            if (value == null)
            {
                return new CPAngle();
            }
            string strVal = value as string;
            if (strVal.Length == 0)
            {
                return new CPAngle();
            }

            // Settings are copied from the converter instance TypeDescriptor hands out, so
            // conversions follow that instance's unit and precision rather than this one's own.
            CPAngleConverter converter =
				(CPAngleConverter)TypeDescriptor.GetConverter(
				typeof(CPAngle));

            this.AngularUnit = converter.AngularUnit;
            this.Precision = converter.Precision;
            try
            {
                if (AngularUnit == AngularUnit.Grade)
                {
                    return new CPAngle(CPAngle.GradeToRadian(Convert.ToDouble(value)));
                }
                else if (AngularUnit == AngularUnit.Degree)
                {
                    // Text with a degree mark is turned into packed D.MMSS and checked; text
                    // without one is taken as packed already, so "30.15205" means 30°15'20.5".
                    if (strVal.Contains("°"))
                    {
                        strVal = CPAngle.CompleteToSimple(strVal);
                        if (!CPAngle.CheckFormat(strVal))
                            return base.ConvertFrom(context, culture, value);
                    }
                    return new CPAngle(CPAngle.DegreeToRadian(Convert.ToDouble(strVal, Thread.CurrentThread.CurrentCulture)));
                }
                else
                {
                    // Any other unit reads the number as radians.
                    return new CPAngle(Convert.ToDouble(value));
                }
            }
            catch (Exception)
            {
                // On a parse failure the base converter reports that the value cannot be converted.
                return base.ConvertFrom(context, culture, value);
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                CPAngle angle = value as CPAngle;
				
				CPAngleConverter converter =
					(CPAngleConverter)TypeDescriptor.GetConverter(typeof(CPAngle));
				this.AngularUnit = converter.AngularUnit;
				this.Precision = converter.Precision;

				// With default settings π/2 prints as "100.000000" in a culture using '.'.
				string strVal = angle.ToString(Precision, AngularUnit);
				return strVal;                   
			}

			return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

using System;
using System.ComponentModel;
using SysaNix;
using System.Globalization;

namespace TortaTix.General
{
    public class CPAzimuthConverter : TypeConverter
    {
        public int Precision { get; set; }

        public AngularUnit AngularUnit { get; set; }

		public CPAzimuthConverter()
            : base()
        {
			// Defaults match CPAngleConverter: grades at precision 2.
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
            // Null or empty text gives an azimuth holding the invalid marker.
            if (value == null)
            {
                return new CPAzimuth();
            }
            string strVal = value as string;
            if (strVal.Length == 0)
            {
                return new CPAzimuth();
            }
            // Unit and precision come from the converter TypeDescriptor returns for CPAzimuth, not
            // from this instance's own settings.
            CPAzimuthConverter converter =
				(CPAzimuthConverter)TypeDescriptor.GetConverter(typeof(CPAzimuth));

			this.AngularUnit = converter.AngularUnit;
			this.Precision = converter.Precision;

            if (AngularUnit == AngularUnit.Grade)
            {
                return new CPAzimuth(CPAngle.GradeToRadian(Convert.ToDouble(value)));
            }
            else if (AngularUnit == AngularUnit.Degree)
            {
                // A degree mark triggers conversion to packed D.MMSS and a format check; failing
                // the check hands the value to the base converter.
                if (strVal.Contains("°"))
                {
                    strVal = CPAngle.CompleteToSimple(strVal);
                    if (!CPAngle.CheckFormat(strVal))
                        return base.ConvertFrom(context, culture, value);
                }
                // Results pass through the CPAzimuth(double) constructor and are normalized into
                // 0..2π.
                return new CPAzimuth(CPAngle.DegreeToRadian(Convert.ToDouble(strVal)));
            }
            else
            {
                return new CPAzimuth(Convert.ToDouble(value));
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture,
		    Object value, Type destinationType)
        {
            if (destinationType == typeof(string)) 
            {
				CPAzimuth azimuth = value as CPAzimuth;

				CPAzimuthConverter converter =
					(CPAzimuthConverter)TypeDescriptor.GetConverter(
					typeof(CPAzimuth));
				this.AngularUnit = converter.AngularUnit;
				this.Precision = converter.Precision;
                // Formatting reuses CPAngle.ToString(precision, unit), so azimuths print the same
                // way as angles.
                return azimuth.ToString(Precision, AngularUnit);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}

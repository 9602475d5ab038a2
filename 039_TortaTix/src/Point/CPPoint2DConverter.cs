using System;
using System.Globalization;
using System.ComponentModel;
using SysaNix;

namespace TortaTix.Point
{
    /// <summary>
    /// Define uma classe PointConverter
    /// </summary>
    public class CPPoint2DConverter : System.ComponentModel.ExpandableObjectConverter
    {
        /// <summary>
        /// Define a precisão do valor de x e y par o PropertyGride
        /// </summary>
        public int CoordinatePrecision { get; set; }

        /// <summary>
        /// Define a notação dos eixos
        /// </summary>
        public AxisNotation AxisNotation { get; set; }


        /// <summary>
        /// Define um construtor do PointConverter
        /// </summary>
        public CPPoint2DConverter()
        {
            CoordinatePrecision = 3;
            AxisNotation = AxisNotation.XYZ;
        }

        #region IMPLEMENTÇÃO DA CLASSE
        /// <summary>
        /// IMPLEMENTÇÃO DA CLASSE
        /// </summary>
        /// <param name="context">O contexto.</param>
        /// <param name="sourceType">O tipo source.</param>
        /// <returns>O resultado.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, System.Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }
        /// <summary>
        /// IMPLEMENTÇÃO DA CLASSE
        /// </summary>
        /// <param name="context">Contexto.</param>
        /// <param name="destinationType">O tipo de destino.</param>
        /// <returns>o resultado.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }
        /// <summary>
        /// IMPLEMENTÇÃO DA CLASSE
        /// </summary>
        /// <param name="context">O contexto</param>
        /// <param name="culture">A cultura.</param>
        /// <param name="value">O valor.</param>
        /// <returns>o resultado</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // A null value gives an empty 2D point, but a blank string gives a CPPoint3D instead.
            if (value == null)
                return new CPPoint2D();
            string val = Convert.ToString(value).Trim();
            if (val.Length == 0)
                return new CPPoint3D();
            if (culture == null)
            {
                culture = CultureInfo.CurrentCulture;
            }
            // Only the first character of the culture's list separator splits the tokens, and the
            // numbers are parsed with the current culture, not the culture passed in.
            char[] separator = { culture.TextInfo.ListSeparator[0] };
            // get the tokens that should be two
            string[] tokens = val.Split(separator);
            // A missing coordinate is left as +infinity. Here, unlike the 3D converter, a single
            // token returns a point without an error.
            double x = Double.PositiveInfinity;
            double y = Double.PositiveInfinity;
            if (tokens.Length >= 2)
            {
                // With EN notation the text reads "x; y". With any other notation the first token
                // is y.
                if (AxisNotation == AxisNotation.XYZ)
                {
                    y = Convert.ToDouble(tokens[1], CultureInfo.CurrentCulture);
                }
                else
                {
                    x = Convert.ToDouble(tokens[1], CultureInfo.CurrentCulture);
                }
            }
            if (tokens.Length >= 1)
            {
                if (AxisNotation == AxisNotation.XYZ)
                {
                    x = Convert.ToDouble(tokens[0], CultureInfo.CurrentCulture);
                }
                else
                {
                    y = Convert.ToDouble(tokens[0], CultureInfo.CurrentCulture);
                }
            }


            return new CPPoint2D(x, y);
        }
        /// <summary>
        /// IMPLEMENTÇÃO DA CLASSE
        /// </summary>
        /// <param name="context">O contexto.</param>
        /// <param name="culture">A cultura.</param>
        /// <param name="value">O valor</param>
        /// <param name="destinationType">O tipo de destino.</param>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, System.Type destinationType)
        {
            if (destinationType == null)
            {
                throw new ArgumentNullException("destinationType");
            }
            if ((value is CPPoint2D) && (destinationType == typeof(string)))
            {
                if (value == null)
                    return string.Empty;
                CPPoint2D ps = value as CPPoint2D;
                if (culture == null)
                {
                    culture = CultureInfo.CurrentCulture;
                }
                string separator = culture.TextInfo.ListSeparator + " ";
                string result = "";
                // The order is swapped to match ConvertFrom, so text written by this method reads
                // back with the same notation.
                if (AxisNotation != AxisNotation.XYZ)
                {
                    result = String.Format("{0}{1} {2}",
                        CPFormatter.FormatValue(ps.Y, CoordinatePrecision), separator,
                        CPFormatter.FormatValue(ps.X, CoordinatePrecision));
                }
                else
                {
                    result = String.Format("{0}{1} {2}",
                        CPFormatter.FormatValue(ps.X, CoordinatePrecision), separator,
                        CPFormatter.FormatValue(ps.Y, CoordinatePrecision));
                }

                return result;
            }
            return base.ConvertTo(context, culture, value, destinationType);

        }

        #endregion
    }
}

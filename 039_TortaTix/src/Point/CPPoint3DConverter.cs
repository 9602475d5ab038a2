using System;
using System.Globalization;
using System.ComponentModel;
using SysaNix;

namespace TortaTix.Point
{
    /// <summary>
    /// Define uma classe PointConverter
    /// </summary>
    public class CPPoint3DConverter : System.ComponentModel.ExpandableObjectConverter
    {
        /// <summary>
        /// Define a precisão do valor de x,y e z para o PropertyGride
        /// </summary>
        public int ElevationPrecision { get; set; }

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
        public CPPoint3DConverter()
        {
            ElevationPrecision = 3;
            CoordinatePrecision = 4;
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
            if (value == null)
                return new CPPoint3D();
            string val = Convert.ToString(value).Trim();
            if (val.Length == 0)
                return new CPPoint3D();
            if (culture == null)
            {
                culture = CultureInfo.CurrentCulture;
            }
            // Only the first character of the list separator is used, and parsing always uses the
            // current culture.
            char[] separator = { culture.TextInfo.ListSeparator[0] };
            // get the tokens that should be three
            string[] tokens = val.Split(separator);
            double x = Double.PositiveInfinity;
            double y = Double.PositiveInfinity;
            // Z stays +infinity when only two tokens are given. Only x and y are checked below, so
            // a 2D string still parses.
            double z = Double.PositiveInfinity;
            if (tokens.Length >= 3)
            {
                z = Double.Parse(tokens[2], CultureInfo.CurrentCulture);
            }
            if (tokens.Length >= 2)
            {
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
            // Fewer than two tokens leaves x or y at +infinity, so the parse is rejected.
            if (x == Double.PositiveInfinity || y == Double.PositiveInfinity)
            {
                throw new ArgumentException("Parse failed.");
            }


            return new CPPoint3D(x, y, z);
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
            if ((value is CPPoint3D) && (destinationType == typeof(string)))
            {
                if (value == null)
                    return string.Empty;
                CPPoint3D ps = value as CPPoint3D;
                if (culture == null)
                {
                    culture = CultureInfo.CurrentCulture;
                }
                string separator = culture.TextInfo.ListSeparator + " ";
                string result = "";
                // X and Y use CoordinatePrecision and Z uses ElevationPrecision. Z always comes
                // last in either notation.
                if (AxisNotation == AxisNotation.XYZ)
                {
                    result = String.Format("{0}{1} {2}{1} {3}",
                        CPFormatter.FormatValue(ps.X, CoordinatePrecision), separator,
                        CPFormatter.FormatValue(ps.Y, CoordinatePrecision),
                        CPFormatter.FormatValue(ps.Z, ElevationPrecision));
                }
                else
                {
                    result = String.Format("{0}{1} {2}{1} {3}",
                        CPFormatter.FormatValue(ps.Y, CoordinatePrecision), separator,
                        CPFormatter.FormatValue(ps.X, CoordinatePrecision),
                        CPFormatter.FormatValue(ps.Z, ElevationPrecision));
                }

                return result;
            }
            return base.ConvertTo(context, culture, value, destinationType);

        }

        #endregion
    }
}

using System;
using SysaNix;
using Janus.Windows.GridEX.EditControls;

namespace CPControls
{
    /// <summary>
    /// Numeric box for lengths. RealValue is the number, +∞ when the box is empty. With ShowUnit
    /// the unit of LinearUnit ("m" or "ft") follows the number: FormatString keeps it at its end,
    /// so "0.000" shows 12.5 as "12.500 m".
    /// </summary>
    public class CPNumericEditBox : NumericEditBox
    {
        private MeasurementSystem linearUnit = MeasurementSystem.Metric;
        private bool showUnit;

        public MeasurementSystem LinearUnit
        {
            get { return linearUnit; }
            set { linearUnit = value; FormatString = FormatString; }
        }

        public bool ShowUnit
        {
            get { return showUnit; }
            set { showUnit = value; FormatString = FormatString; }
        }

        public string UnitSymbol
        {
            get { return linearUnit == MeasurementSystem.English ? "ft" : "m"; }
        }

        /// <summary>
        /// The format of the number; a unit at its end is replaced by the box's own.
        /// </summary>
        public override string FormatString
        {
            get { return base.FormatString; }
            set
            {
                string format = (value ?? "").TrimEnd();
                foreach (string unit in new[] { " m", " ft" })
                {
                    if (format.EndsWith(unit))
                        format = format.Substring(0, format.Length - unit.Length);
                }
                if (showUnit)
                    format = (format.Length > 0 ? format : "0." + new string('0', DecimalDigits)) + " " + UnitSymbol;
                base.FormatString = format;
            }
        }

        /// <summary>
        /// The number, or +∞ for an empty box; setting +∞ empties it.
        /// </summary>
        public double RealValue
        {
            get { return Value == null ? double.PositiveInfinity : Convert.ToDouble(Value); }
            set
            {
                if (double.IsPositiveInfinity(value))
                    Value = null;
                else
                    Value = value;
            }
        }
    }
}

/*
 * Formats a double as a grouped number in the thread's culture with fixed decimals, showing
 * positive infinity as empty text.
 */
using System;
using System.Globalization;
using System.Threading;


namespace SysaNix
{
    public static class CPFormatter
    {
        public static string FormatValue(double value, int precision)
        {
            if (value == Double.PositiveInfinity)
                return "";
            else
            {
                NumberFormatInfo nfi = Thread.CurrentThread.CurrentCulture.NumberFormat;
                // Example: 1234.5 with precision 2 in en-US gives "1,234.50".
                return value.ToString(string.Format("N{0}", precision), nfi);
            }
        }
    }
}

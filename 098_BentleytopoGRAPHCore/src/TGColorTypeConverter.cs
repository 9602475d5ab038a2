using System.Collections;
using System.ComponentModel;
using System.Globalization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Text.RegularExpressions;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// Converts color properties to and from an "[R, G, B]" string.
    /// </summary>
    internal class TGColorTypeConverter : ECCustomFormatTypeConverter
    {
        ArrayList m_al;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // No drop-down list is offered; the value is edited as free text in the "[R, G, B]"
            // form.
            return false;
        }

        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Needs exactly one space after each comma. Digit groups may be empty, which makes
                // TryParse fail and falls through to the stored value.
                Regex regex = new Regex(@"\[(\d*), (\d*), (\d*)\]");
                Match match = regex.Match(value);

                if (match != null && match.Success && match.Groups.Count == 4)
                {
                    if (int.TryParse(match.Groups[1].ToString(), out int red) && int.TryParse(match.Groups[2].ToString(), out int green) && int.TryParse(match.Groups[3].ToString(), out int blue)
                        && red <= 255 && green <= 255 && blue <= 255)
                    {
                        // Components above 255 are rejected above, so "[300, 0, 0]" falls back to the
                        // stored value. The result is the integer the property stores, as below.
                        return Color.FromArgb(red, green, blue).ToArgb();
                    }
                }
            }
            // Unparsable or empty input keeps the current stored integer, so a bad edit leaves the
            // property unchanged.
            return propVal.IntValue;
        }

        /// <summary>
        /// Formats the stored color as an "[R, G, B]" string.
        /// </summary>
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object @object)
        {
            // Reads the stored integer, not the passed object, so the text always reflects what is
            // stored.
            Color color = Color.FromArgb(propVal.IntValue);
            return string.Format("[{0}, {1}, {2}]", color.R, color.G, color.B);
        }
    }
}

/*
 * Shows a boolean property value as the localized word "On" or "Off" in the property pane. Text
 * entry is refused, so typing cannot change the value and any change must come through another
 * editor.
 */
using System.Globalization;

using Bentley.ECObjects.UI;
using Bentley.ECObjects.Utils;
using Bentley.ECObjects.Instance;

namespace Bentley.MicroStation.WinForms.ECPropertyPane
{
    public class CalloutMarkerTypeConverter : ECCustomFormatTypeConverter
    {
        public override string ConvertToString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex, System.Globalization.CultureInfo culture, object value)
        {
            if (value is bool)
            {
                bool state = (bool)value;

                return (false == state) ? Localization.GetLocalizedString("Off") : Localization.GetLocalizedString("On");
            }

            // Values that are not bool get null instead of a display string.
            return null;
        }

        public override bool CanConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex)
        {
            // Because this returns false, ConvertFromString is not expected to be reached for
            // parsing; it just passes the text back.
            return false;
        }

        public override object ConvertFromString(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int unusedIndex, System.Globalization.CultureInfo culture, string value)
        {
            return value;
        }
    }
}

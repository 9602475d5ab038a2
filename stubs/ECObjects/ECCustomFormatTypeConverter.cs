// Stand-in for the EC property pane: the base of converters that show a property value as text and read it back.
using System.Globalization;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public abstract class ECCustomFormatTypeConverter : System.ComponentModel.TypeConverter
    {
        /// <summary>The value's text in the culture; a converter that shows it otherwise overrides this.</summary>
        public virtual string ConvertToString (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value)
        {
            return null == value ? null : System.Convert.ToString (value, culture);
        }

        /// <summary>The text as it is; a converter that reads it otherwise overrides this.</summary>
        public virtual object ConvertFromString (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value)
        {
            return value;
        }

        public virtual bool CanConvertFromString (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex)
        {
            return true;
        }
    }
}

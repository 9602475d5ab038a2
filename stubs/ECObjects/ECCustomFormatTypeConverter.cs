// Stand-in for the EC property pane: the base of converters that show a property value as text and read it back.
using System.Globalization;
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public abstract class ECCustomFormatTypeConverter : System.ComponentModel.TypeConverter
    {
        public abstract string ConvertToString (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, object value);

        public abstract object ConvertFromString (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex, CultureInfo culture, string value);

        public virtual bool CanConvertFromString (IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor, int coordinateIndex)
        {
            return true;
        }
    }
}

// Stand-in for the EC object framework UI: the text a property value is shown with by default.
using System.ComponentModel;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI.MultiPropertyGrid;

namespace Bentley.ECObjects.UI
{
    public static class PropertyValueUtility
    {
        /// <summary>Empty for a null value; else the value through its type converter.</summary>
        public static string GetDefaultDisplayString (IECPropertyValue propertyValue)
        {
            if (null == propertyValue || propertyValue.IsNull)
                return string.Empty;
            ITypeDescriptorContext context;
            TypeConverter converter = ECMultiInstancePropertyAdapter.GetTypeConverter (propertyValue, out context);
            return null == converter ? propertyValue.StringValue : converter.ConvertToString (context, propertyValue.NativeValue);
        }
    }
}

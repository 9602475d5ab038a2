// Stand-in for the EC object framework: conversions between property values and plain .NET values.
namespace Bentley.ECObjects.Instance
{
    public static class ECTypeConverter
    {
        /// <summary>The value a property value holds, null when it is null.</summary>
        public static object FromECPropertyValue (IECPropertyValue propertyValue)
        {
            return null == propertyValue || propertyValue.IsNull ? null : propertyValue.NativeValue;
        }
    }
}

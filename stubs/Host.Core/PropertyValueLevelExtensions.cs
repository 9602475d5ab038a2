// Stand-in for the host program's EC integration: the level of the element a property value's instance refers to.
namespace Bentley.ECObjects.Instance
{
    public static class PropertyValueLevelExtensions
    {
        /// <summary>The level of the instance's element; null when the instance refers to no element.</summary>
        public static Bentley.Internal.MicroStation.Level GetLevel (this IECPropertyValue propertyValue)
        {
            Bentley.Internal.MicroStation.Elements.Element element = null == propertyValue || null == propertyValue.Instance ? null : propertyValue.Instance.ReferenceObject as Bentley.Internal.MicroStation.Elements.Element;
            return null == element ? null : element.Level;
        }
    }
}

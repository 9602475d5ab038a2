// Stand-in for the host program: a property enabler that gives the property pane an element's EC instances.
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Properties
{
    public interface IElementPropertyEnabler : IPropertyEnabler
    {
        PropertyStatus GetProperties (ECInstanceList propertyList, Element mstnElement, ECPropertyPane.PropertyCategory categoryMask);
        IECInstance GetInstance (string className, Element mstnElement);
        IECPropertyValue GetPropertyValue (string className, string accessString, Element mstnElement);
        object EvaluateProperty (string className, string accessString, Element mstnElement);
    }
}

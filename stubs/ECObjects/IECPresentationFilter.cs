// Stand-in for the EC object framework: the filter a property pane asks before it shows a property.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public interface IECPresentationFilter
    {
        PresentationFilterReturnValue FilterProperty (string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet);
    }
}

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.UI;

namespace PrinterConfigurationEditor
{
    /// <summary>
    /// Filter for the Base Properties tab: the values that have their own tab (the General tab's
    /// driver and comments, the version numbers, and every struct array) are hidden there.
    /// </summary>
    internal sealed class MainPropertyPaneFilter : IECPresentationFilter
    {
        public PresentationFilterReturnValue FilterProperty(string requestor, string controlType, string propertyEnabler, string category, string stateFileName, IECPropertyValue propertyValue, ECInstanceListSet instanceListSet)
        {
            switch (propertyValue.AccessString)
            {
                case "VersionMajor":
                case "VersionMinor":
                case "Driver":
                case "Comments":
                    return PresentationFilterReturnValue.Hide;
            }

            return propertyValue.IsArray ? PresentationFilterReturnValue.Hide : PresentationFilterReturnValue.UnDefined;
        }
    }
}

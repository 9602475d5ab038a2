// Stand-in for the EC object framework: formats property values for display under a format control instance.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.UI
{
    public interface IECPropertyValueFormatter
    {
        /// <summary>The instance holding the format settings for the work mode.</summary>
        IECInstance GetFormatControl (int workMode, bool forEdit);

        string GetFormattedString (IECPropertyValue propertyValue, IECInstance formatControl);
    }
}

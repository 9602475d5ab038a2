// Stand-in for the EC object framework: the custom attribute that hides a class or schema from display.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Standards
{
    public class DisplayOptions
    {
        public DisplayOptions (IECInstance attribute)
        {
            IECPropertyValue value = attribute["Hidden"];
            Hidden = null != value && !value.IsNull && string.Equals (value.StringValue, "true", System.StringComparison.OrdinalIgnoreCase);
        }

        public bool Hidden { get; private set; }
    }
}

// Stand-in for the EC object framework: the custom attribute naming the property whose value labels a class's
// instances.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Standards
{
    public class InstanceLabelSpecification
    {
        public InstanceLabelSpecification (IECInstance attribute)
        {
            IECPropertyValue value = attribute["PropertyName"];
            PropertyName = null == value || value.IsNull ? null : value.StringValue;
        }

        public string PropertyName { get; private set; }
    }
}

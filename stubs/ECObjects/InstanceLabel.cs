// Stand-in for the EC object framework: an instance's label: the value of the property its class's
// InstanceLabelSpecification names; null when the class names none or the value is empty.
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Standards
{
    public static class InstanceLabel
    {
        public static string Get (IECInstance instance)
        {
            if (null == instance || null == instance.ClassDefinition)
                return null;
            IExtensibleMetadata metadata = instance.ClassDefinition;
            InstanceLabelSpecification specification = EncapsulatedECCustomAttribute<IExtensibleMetadata, InstanceLabelSpecification>.Get (metadata);
            if (null == specification || null == specification.PropertyName)
                return null;
            IECPropertyValue value = instance[specification.PropertyName];
            return (null == value || value.IsNull) ? null : value.StringValue;
        }
    }
}

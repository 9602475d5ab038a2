// Stand-in for the EC object framework: the custom attribute marking a property whose value is calculated.
using Bentley.ECObjects.Instance;

namespace Bentley.ECObjects.Standards
{
    public class CalculatedECPropertySpecification
    {
        public CalculatedECPropertySpecification (IECInstance attribute)
        {
            IECPropertyValue value = attribute["ECExpression"];
            ECExpression = null == value || value.IsNull ? null : value.StringValue;
        }

        public string ECExpression { get; private set; }
    }
}

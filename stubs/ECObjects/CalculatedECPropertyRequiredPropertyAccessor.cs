// Stand-in for the EC object framework: a property a calculated property's expression reads.
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Standards
{
    public class CalculatedECPropertyRequiredPropertyAccessor
    {
        public CalculatedECPropertyRequiredPropertyAccessor (IECProperty property)
        {
            Property = property;
        }

        public IECProperty Property { get; private set; }
    }
}

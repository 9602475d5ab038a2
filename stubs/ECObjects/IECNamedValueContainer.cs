// Stand-in for the EC object framework: a value container that knows the class describing its values.
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Instance
{
    public interface IECNamedValueContainer : IECValueContainer
    {
        IECClass ClassDefinition { get; }
    }
}

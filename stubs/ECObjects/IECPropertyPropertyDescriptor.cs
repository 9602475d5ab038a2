// Stand-in for the EC controls: a property descriptor that shows one EC property.
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Controls.Properties
{
    public interface IECPropertyPropertyDescriptor
    {
        IECProperty ECProperty { get; }
    }
}

// Stand-in for the EC controls: a control that edits one EC property value and tells which.
using Bentley.ECObjects.Instance;

namespace Bentley.EC.Controls
{
    public interface IPropertyProviderTypeDescriptorContext
    {
        IECPropertyValue PropertValue { get; }
    }
}

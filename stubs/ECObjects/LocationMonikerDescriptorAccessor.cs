// Stand-in for the EC object framework: the extended-data entry holding an instance's location moniker.
namespace Bentley.EC.Persistence
{
    public class LocationMonikerDescriptorAccessor : Bentley.Collections.NamedValueAccessor<LocationMonikerDescriptorAccessor, MonikerDescriptor>
    {
    }
}

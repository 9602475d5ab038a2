// Stand-in for the host program's fields library: the handler that gives fields of a library document's properties.
namespace BentleyECFields
{
    public class SPDocPropertiesHandler
    {
    }
}

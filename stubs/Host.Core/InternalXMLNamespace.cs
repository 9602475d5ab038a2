// Stand-in for the host program: part 084 imports the namespace Bentley.Internal.MicroStation.XML and calls none of its members; this type only
// makes the namespace exist.
namespace Bentley.Internal.MicroStation.XML
{
    public static class InternalXMLNamespace
    {
    }
}

// Stand-in for the host program: part 017 imports the namespace Bentley.Internal.MicroStation.Interfaces and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Internal.MicroStation.Interfaces
{
    public static class InterfacesNamespace
    {
    }
}

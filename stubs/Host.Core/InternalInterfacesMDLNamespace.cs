// Stand-in for the host program: part 008 imports the namespace Bentley.Internal.MicroStation.Interfaces.MDL and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Internal.MicroStation.Interfaces.MDL
{
    public static class InternalInterfacesMDLNamespace
    {
    }
}

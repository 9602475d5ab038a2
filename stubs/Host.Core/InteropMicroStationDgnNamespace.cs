// Stand-in for the host program: part 008 imports the namespace Bentley.Interop.MicroStationDgn and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Interop.MicroStationDgn
{
    public static class InteropMicroStationDgnNamespace
    {
    }
}

// Stand-in for the host program: the parts import the namespace Bentley.Interop.MicroStationDGN and call none of its
// members here; this type only makes the namespace exist.
namespace Bentley.Interop.MicroStationDGN
{
    public static class InteropNamespace
    {
    }
}

// Stand-in for the host program: the parts import the namespace Bentley.MicroStation.InternalUtilities and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.MicroStation.InternalUtilities
{
    public static class MicroStationInternalUtilitiesNamespace
    {
    }
}

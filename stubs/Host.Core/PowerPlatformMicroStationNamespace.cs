// Stand-in for the host program: the parts import the namespace Bentley.PowerPlatform.MicroStation and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.PowerPlatform.MicroStation
{
    public static class PowerPlatformMicroStationNamespace
    {
    }
}

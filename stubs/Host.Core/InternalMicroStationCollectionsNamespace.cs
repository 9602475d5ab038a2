// Stand-in for the host program: the parts import the namespace Bentley.Internal.MicroStation.Collections and call none
// of its members; this type only makes the namespace exist.
namespace Bentley.Internal.MicroStation.Collections
{
    public static class InternalMicroStationCollectionsNamespace
    {
    }
}

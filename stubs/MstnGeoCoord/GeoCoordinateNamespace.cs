// Stand-in for the host program: the parts import the namespace Bentley.MicroStation.GeoCoordinate and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.MicroStation.GeoCoordinate
{
    public static class GeoCoordinateNamespace
    {
    }
}

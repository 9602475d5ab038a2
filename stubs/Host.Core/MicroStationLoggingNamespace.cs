// Stand-in for the host program: part 092 imports the namespace Bentley.MicroStation.Logging and calls none of its
// members; this type only makes the namespace exist.
namespace Bentley.MicroStation.Logging
{
    public static class MicroStationLoggingNamespace
    {
    }
}

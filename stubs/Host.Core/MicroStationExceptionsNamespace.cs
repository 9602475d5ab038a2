// Stand-in for the host program: part 008 imports the namespace Bentley.MicroStation.Exceptions and calls none of its members; this type only
// makes the namespace exist.
namespace Bentley.MicroStation.Exceptions
{
    public static class MicroStationExceptionsNamespace
    {
    }
}

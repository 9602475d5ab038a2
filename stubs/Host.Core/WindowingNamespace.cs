// Stand-in for the host program: part 017 imports the namespace Bentley.MicroStation.Windowing and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.MicroStation.Windowing
{
    public static class WindowingNamespace
    {
    }
}

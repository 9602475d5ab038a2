// Stand-in for the host program: part 008 imports the namespace Bentley.MicroStation.Colorbook and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.MicroStation.Colorbook
{
    public static class ColorbookNamespace
    {
    }
}

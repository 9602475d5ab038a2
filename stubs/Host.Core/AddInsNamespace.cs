// Stand-in for the host program: part 008 imports the namespace Bentley.MicroStation.AddIns and calls none of its members; this type only
// makes the namespace exist.
namespace Bentley.MicroStation.AddIns
{
    public static class AddInsNamespace
    {
    }
}

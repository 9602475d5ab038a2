// Stand-in for the host program: part 017 imports the namespace Bentley.MicroStation.Controls and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.MicroStation.Controls
{
    public static class ControlsNamespace
    {
    }
}

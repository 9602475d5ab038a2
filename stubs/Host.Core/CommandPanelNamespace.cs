// Stand-in for the host program: part 008 imports the namespace Bentley.MicroStation.CommandPanel and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.MicroStation.CommandPanel
{
    public static class CommandPanelNamespace
    {
    }
}

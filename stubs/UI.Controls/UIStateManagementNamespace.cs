// Stand-in for the UI control library: part 008 imports the namespace Bentley.UI.StateManagement and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.UI.StateManagement
{
    public static class UIStateManagementNamespace
    {
    }
}

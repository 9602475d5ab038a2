// Stand-in for the EC framework: the parts import the namespace Bentley.ECObjects.UI.Shell and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.ECObjects.UI.Shell
{
    public static class ECObjectsUIShellNamespace
    {
    }
}

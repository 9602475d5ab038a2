// Stand-in for the host program: the parts import the namespace Bentley.WindowsManager and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.WindowsManager
{
    public static class WindowsManagerNamespace
    {
    }
}

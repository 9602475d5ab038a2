// Stand-in for the UI control library: the parts import the namespace Bentley.UI.Win32 and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.UI.Win32
{
    public static class Win32Namespace
    {
    }
}

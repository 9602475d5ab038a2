// Stand-in for the EC object framework: the parts import the namespace Bentley.ECObjects.UI.Win32 and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.ECObjects.UI.Win32
{
    public static class UIWin32Namespace
    {
    }
}

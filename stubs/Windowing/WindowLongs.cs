// Stand-in for the windowing framework's Win32 definitions: the window values SetWindowLongPtr sets.
namespace Bentley.Windowing.Win32
{
    public enum WindowLongs
    {
        GWLP_HWNDPARENT = -8,
    }
}

// Stand-in for the UI control library: the parts import the namespace Bentley.UI.Threading and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.UI.Threading
{
    public static class ThreadingNamespace
    {
    }
}

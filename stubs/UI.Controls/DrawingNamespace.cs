// Stand-in for the UI control library: the parts import the namespace Bentley.UI.Drawing and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.UI.Drawing
{
    public static class DrawingNamespace
    {
    }
}

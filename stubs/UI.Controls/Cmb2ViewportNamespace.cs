// Stand-in for the UI control library: the parts import the namespace Bentley.UI.Controls.View.Cmb2Viewport and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.UI.Controls.View.Cmb2Viewport
{
    public static class Cmb2ViewportNamespace
    {
    }
}

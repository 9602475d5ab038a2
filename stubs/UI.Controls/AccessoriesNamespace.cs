// Stand-in for the UI control library: the parts import the namespace Bentley.UI.Controls.WinForms.Accessories and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.UI.Controls.WinForms.Accessories
{
    public static class AccessoriesNamespace
    {
    }
}

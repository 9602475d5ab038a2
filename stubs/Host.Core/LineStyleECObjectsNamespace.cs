// Stand-in for the host program: the parts import the namespace Bentley.DGNECPlugin.LineStyleECObjects and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.DGNECPlugin.LineStyleECObjects
{
    public static class LineStyleECObjectsNamespace
    {
    }
}

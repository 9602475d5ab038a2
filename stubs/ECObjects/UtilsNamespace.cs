// Stand-in for the EC object framework: the parts import the namespace Bentley.ECObjects.Utils and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.ECObjects.Utils
{
    public static class UtilsNamespace
    {
    }
}

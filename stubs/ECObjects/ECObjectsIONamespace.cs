// Stand-in for the EC object framework: the parts import the namespace Bentley.ECObjects.IO and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.ECObjects.IO
{
    public static class ECObjectsIONamespace
    {
    }
}

// Stand-in for the EC object framework: the parts import the namespace Bentley.ECObjects.ECAttributes and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.ECObjects.ECAttributes
{
    public static class ECAttributesNamespace
    {
    }
}

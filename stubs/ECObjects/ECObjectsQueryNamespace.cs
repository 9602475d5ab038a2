// Stand-in for the EC object framework: the parts import the namespace Bentley.ECObjects.Query and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.ECObjects.Query
{
    public static class ECObjectsQueryNamespace
    {
    }
}

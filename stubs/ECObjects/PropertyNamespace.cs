// Stand-in for the EC framework: the parts import the namespace Bentley.ECObjects.Property and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.ECObjects.Property
{
    public static class PropertyNamespace
    {
    }
}

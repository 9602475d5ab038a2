// Stand-in for the EC object framework: the parts import the namespace Bentley.ECObjects.Serialization and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.ECObjects.Serialization
{
    public static class ECObjectsSerializationNamespace
    {
    }
}

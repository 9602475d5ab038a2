// Stand-in for the framework's serialization: the parts import the namespace Bentley.Common.Serialization and call
// none of its members here; this type only makes the namespace exist.
namespace Bentley.Common.Serialization
{
    public static class CommonSerializationNamespace
    {
    }
}

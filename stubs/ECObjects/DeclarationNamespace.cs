// Stand-in for the EC object framework: the parts import the namespace Bentley.ECObjects.Declaration and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.ECObjects.Declaration
{
    public static class DeclarationNamespace
    {
    }
}

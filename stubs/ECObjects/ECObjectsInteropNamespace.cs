// Stand-in for the EC object framework: the parts import the namespace Bentley.ECObjectsInterop and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.ECObjectsInterop
{
    public static class ECObjectsInteropNamespace
    {
    }
}

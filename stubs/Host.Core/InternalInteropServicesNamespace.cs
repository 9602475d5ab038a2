// Stand-in for the host program: the parts import the namespace Bentley.Internal.InteropServices and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.Internal.InteropServices
{
    public static class InternalInteropServicesNamespace
    {
    }
}

// Stand-in for the host program: the parts import the namespace Bentley.Internal.MicroStation.Runtime and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.Internal.MicroStation.Runtime
{
    public static class InternalRuntimeNamespace
    {
    }
}

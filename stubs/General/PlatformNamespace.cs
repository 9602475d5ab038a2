// Stand-in for the platform library: the parts import the namespace Bentley.Platform and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.Platform
{
    public static class PlatformNamespace
    {
    }
}

// Stand-in for the EC object framework: the parts import the namespace Bentley.EC.Plugin and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.EC.Plugin
{
    public static class ECPluginNamespace
    {
    }
}

// Stand-in for the host program: the parts import the namespace Bentley.DgnECPlugin.Tools and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.DgnECPlugin.Tools
{
    public static class DgnECPluginToolsNamespace
    {
    }
}

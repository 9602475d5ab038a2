// Stand-in for the host program: the parts import the namespace Bentley.DgnECPlugin.P11 and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.DgnECPlugin.P11
{
    public static class DgnECPluginP11Namespace
    {
    }
}

// Stand-in for the host program: the parts import the namespace Bentley.DgnECPlugin.Models and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.DgnECPlugin.Models
{
    public static class DgnECPluginModelsNamespace
    {
    }
}

// Stand-in for the UI control library: the parts import the namespace Bentley.UI.Attributes.ResourceManager and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.UI.Attributes.ResourceManager
{
    public static class AttributesResourceManagerNamespace
    {
    }
}

// Stand-in for the UI control library: the parts import the namespace Bentley.UI.StringTable and call none of its
// members; this type only makes the namespace exist.
namespace Bentley.UI.StringTable
{
    public static class StringTableNamespace
    {
    }
}

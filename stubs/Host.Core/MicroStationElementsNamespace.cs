// Stand-in for the host program: the parts import the namespaces Bentley.MicroStation.Elements and
// Bentley.MicroStation.Elements.Tables and call none of their members; these types only make the namespaces exist.
namespace Bentley.MicroStation.Elements
{
    public static class ElementsNamespace
    {
    }
}

namespace Bentley.MicroStation.Elements.Tables
{
    public static class TablesNamespace
    {
    }
}

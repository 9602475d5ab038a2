// Stand-in for the host program: part 084 imports the namespace Bentley.MicroStation.Elements.Text and calls none of its members; this type only
// makes the namespace exist.
namespace Bentley.MicroStation.Elements.Text
{
    public static class ElementsTextNamespace
    {
    }
}

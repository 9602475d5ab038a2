// Stand-in for the host program: the parts import the namespace Bentley.MicroStation.CustomSelection and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.MicroStation.CustomSelection
{
    public static class CustomSelectionNamespace
    {
    }
}

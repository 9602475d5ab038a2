// Stand-in for the host program: the parts import the namespace Bentley.Globalization and call none of its members
// here; this type only makes the namespace exist.
namespace Bentley.Globalization
{
    public static class GlobalizationNamespace
    {
    }
}

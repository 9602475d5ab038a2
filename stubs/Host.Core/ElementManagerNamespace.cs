// Stand-in for the host program: part 008 imports the namespace Bentley.Ustn.ElementManager and calls none of its members; this type only
// makes the namespace exist.
namespace Bentley.Ustn.ElementManager
{
    public static class ElementManagerNamespace
    {
    }
}

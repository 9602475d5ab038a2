// Stand-in for the host program: part 017 imports the namespace Bentley.ElementInfo and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.ElementInfo
{
    public static class ElementInfoNamespace
    {
    }
}

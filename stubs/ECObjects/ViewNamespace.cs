// Stand-in for the EC framework: part 017 imports the namespace Bentley.ECObjects.View and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.ECObjects.View
{
    public static class ViewNamespace
    {
    }
}

// Stand-in for the design-links framework: part 017 imports the namespace Bentley.Designlinks and calls none of its
// members; this type only makes the namespace exist.
namespace Bentley.Designlinks
{
    public static class DesignlinksNamespace
    {
    }
}

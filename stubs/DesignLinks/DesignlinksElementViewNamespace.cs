// Stand-in for the design-links framework: part 008 imports the namespace Bentley.Designlinks.ElementView and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Designlinks.ElementView
{
    public static class DesignlinksElementViewNamespace
    {
    }
}

// Stand-in for the design-links framework: part 008 imports the namespace Bentley.Designlinks.DgnView and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Designlinks.DgnView
{
    public static class DesignlinksDgnViewNamespace
    {
    }
}

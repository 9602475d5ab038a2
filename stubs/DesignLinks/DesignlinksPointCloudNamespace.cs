// Stand-in for the design-links framework: part 008 imports the namespace Bentley.Designlinks.PointCloud and calls none of its members here; this type only
// makes the namespace exist.
namespace Bentley.Designlinks.PointCloud
{
    public static class DesignlinksPointCloudNamespace
    {
    }
}

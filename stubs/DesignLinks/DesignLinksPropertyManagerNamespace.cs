// Stand-in for the design-links framework: part 016 imports the namespace Bentley.DesignLinks.PropertyManager; this
// type only makes the namespace exist.
namespace Bentley.DesignLinks.PropertyManager
{
    public static class DesignLinksPropertyManagerNamespace
    {
    }
}

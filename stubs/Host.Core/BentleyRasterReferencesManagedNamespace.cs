// Stand-in for the host program: part 029 imports the namespace Bentley.Raster.References.Managed and calls none of its members; this type only
// makes the namespace exist.
namespace Bentley.Raster.References.Managed
{
    public static class BentleyRasterReferencesManagedNamespace
    {
    }
}

// Stand-in for the host program C API: the map-service layer a map raster attachment shows.
namespace Bentley.Ustn.Raster
{
    public enum BingMapsLayer
    {
        Road    = 0,
        Aerial  = 1,
        Hybrid  = 2,
    }
}

// Stand-in for the host program C API: the display plane a raster attachment draws in.
namespace Bentley.Ustn.Raster
{
    public enum RasterDisplayPriorityPlane
    {
        Back    = 0,
        Design  = 1,
        Front   = 2,
    }
}

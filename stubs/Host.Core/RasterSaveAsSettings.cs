// Stand-in for the host program C API: the raster engine's native record RasterSaveAsSettings, a native block managed code only points at.
namespace Bentley.Ustn.Raster
{
    public struct RasterSaveAsSettings
    {
    }
}

// Stand-in for the host program C API: the raster engine's native list of file types a raster can be saved as, a
// native block managed code only points at (read through the MtypesWrapperImport functions).
namespace Bentley.Ustn.Raster
{
    public struct RasterMFileTypeList
    {
    }
}

// Stand-in for the host program C API: the raster engine's native record RasterLayers, a native block managed code
// only points at: here the attachment it was read from (its handle), its layer count and each layer's display flag.
namespace Bentley.Ustn.Raster
{
    public unsafe struct RasterLayers
    {
        public int handle;
        public uint count;
        public fixed byte displayed[256];
    }
}

// Stand-in for the host program's C API: a raster attachment's native record; handle is the raster's handle.
namespace Bentley.Ustn.Raster
{
    public struct HIERaster
    {
        public int handle;
    }
}

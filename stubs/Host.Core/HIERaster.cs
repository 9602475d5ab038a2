// Stand-in for the host program's C API: a raster attachment's native handle, opaque to managed code.
namespace Bentley.Ustn.Raster
{
    public struct HIERaster
    {
    }
}

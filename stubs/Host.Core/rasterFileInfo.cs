// Stand-in for the host program's C API: a raster file's record, a native block read by offset.
public struct rasterFileInfo
{
}

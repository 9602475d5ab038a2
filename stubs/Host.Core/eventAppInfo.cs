// Stand-in for the host program's C API: a raster manager request (request type, phase, return code, handle, file name), a native block read by offset.
public struct eventAppInfo
{
}

// Stand-in for the host program's C API: a raster event's record (message id, then type), a native block read by offset.
public struct eventInfo
{
}

// Stand-in for the host program's interop types: a host window, the native block that a window pointer points at.
// Its fields are read by offset; the native stand-in (stubs/native/ustation.c) says which offsets it keeps.
public struct mswindow
{
}

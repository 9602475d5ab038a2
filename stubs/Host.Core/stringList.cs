// Stand-in for the host program's C API: a native list of strings, a native block read by offset.
public struct stringList
{
}

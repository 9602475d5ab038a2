// Stand-in for the host program's C API: the options a saved view's elements are walked with, a native block managed code only points at.
public struct INamedViewTraverseOptions
{
}

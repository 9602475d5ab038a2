// Stand-in for the host program's C API: the list model of a list box or combo box, a native block managed code only points at.
public struct listModel
{
}

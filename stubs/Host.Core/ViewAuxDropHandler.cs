// Stand-in for the host program: the native view drop handler base, a native block managed code only points at.
public struct ViewAuxDropHandler
{
}

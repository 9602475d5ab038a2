// Stand-in for the host program's C API: a handler that lists the handlers available for an element, a native block managed code only points at.
public struct IEnumerateAvailableHandlers
{
}

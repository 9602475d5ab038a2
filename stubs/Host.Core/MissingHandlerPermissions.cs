// Stand-in for the host program's C API: what a handler that is not loaded lets code do with its elements, a native block managed code only points at.
public struct MissingHandlerPermissions
{
}

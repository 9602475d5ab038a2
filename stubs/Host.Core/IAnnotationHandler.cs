// Stand-in for the host program's C API: an element handler's annotation part, a native block managed code only points at.
public struct IAnnotationHandler
{
}

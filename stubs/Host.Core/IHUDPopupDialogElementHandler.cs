// Stand-in for the host program's C API: the handler of an element's popup dialog, a native block managed code only points at.
public struct IHUDPopupDialogElementHandler
{
}

// Stand-in for the host program's C API: a data or reset button event, a native block managed code only points at.
public struct MstnButtonEvent
{
}

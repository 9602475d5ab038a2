// Stand-in for the host program's C API: an entry of an element agenda, a native block managed code only points at.
public struct ElemAgendaEntry
{
}

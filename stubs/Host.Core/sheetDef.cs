// Stand-in for the host program: the native sheet definition, a native block managed code only points at.
public struct sheetDef
{
}

// Stand-in for the host program's interop types: a host dialog, the native block that a dialog pointer points at
// (a host window block, as the native stand-in keeps it).
public struct guidialog
{
}

// Stand-in for the host program's C API: a clip volume's definition, a native block managed code only points at.
public struct VolumeDef
{
}

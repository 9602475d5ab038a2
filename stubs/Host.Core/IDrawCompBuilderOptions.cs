// Stand-in for the host program's C API: the options a drawing is composed with, a native block managed code only points at.
public struct IDrawCompBuilderOptions
{
}

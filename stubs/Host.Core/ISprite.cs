// Stand-in for the host program's C API: a sprite drawn at a cursor or marker, a native block managed code only points at.
public struct ISprite
{
}

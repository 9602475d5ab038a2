// Stand-in for the host program: the native hit source, a native block managed code only points at.
public struct HitSource
{
    /// <summary>The hit source's code, as native code keeps it in an int.</summary>
    public int Value;

    public static explicit operator int (HitSource source)
    {
        return source.Value;
    }
}

// Stand-in for the host program: the native RGB colour record, a native block managed code only points at.
public struct rgbColorDef
{
    public sbyte red;
    public sbyte green;
    public sbyte blue;
}

// Stand-in for the host program's C API: a range of colours, each channel from its low to its high value.
public struct rgbColorCube
{
    public byte red;
    public byte redHigh;
    public byte green;
    public byte greenHigh;
    public byte blue;
    public byte blueHigh;
}

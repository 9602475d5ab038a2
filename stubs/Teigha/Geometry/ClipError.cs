// Stand-in for the DWG library: the outcome of setting a clip boundary.
namespace Teigha.Geometry
{
    public enum ClipError
    {
        OK = 0,
        InvalidClipBoundary = 1,
        NotClockwise = 2
    }
}

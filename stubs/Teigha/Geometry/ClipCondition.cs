// Stand-in for the DWG library: where a clip boundary lies against what it clips.
namespace Teigha.Geometry
{
    public enum ClipCondition
    {
        InvalidInput = 0,
        AllSegmentsInside = 1,
        SegmentsIntersect = 2,
        AllSegmentsOutsideZeroWinds = 3,
        AllSegmentsOutsideOddWinds = 4,
        AllSegmentsOutsideEvenWinds = 5
    }
}

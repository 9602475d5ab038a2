// Stand-in for the host program: the snap modes.
namespace Bentley.MicroStation.Internal
{
    public enum SnapModeOptions
    {
        Nearest = 0,
        Keypoint = 1,
        Midpoint = 2,
        Center = 3,
        Origin = 4,
        Bisector = 5,
        Intersection = 6,
        Tangency = 7,
        TangentPoint = 8,
        Perpendicular = 9,
        PerpendicularPoint = 10,
        Parallel = 11,
        PointThrough = 12,
        PointOn = 13,
        Multi1 = 14,
        Multi2 = 15,
        Multi3 = 16,
    }
}

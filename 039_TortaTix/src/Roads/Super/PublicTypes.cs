/*
 * Superelevation and widening options: distribution shape, side, distribution status and widening
 * side. In WideningSide, Both is 3, after Internal, External and OneHalf.
 */
namespace TortaTix.Roads.Super
{
    public enum DistributionType
    {
        Linear,
        Parabolic
    }

    public enum Side
    {
        Left,
        Right
    }

    public enum StatusSEWDistribution
    {
        NotDefined,
        OK,
        NoPlatforms,
        NoRightPlatform
    }

    public enum WideningSide
    {
        Internal,
        External,
        OneHalf,
        // Widening on both sides (superelevation editor).
        Both
    }
}

/*
 * Three display and notation enumerations. In each one, the first member is the default zero
 * value.
 */
namespace SysaNix
{
    public enum LineDimensionDisplay
    {
        AzimuthDistance,
        Azimuth,
        Distance,
        None
    }

    public enum CurveDimensionDisplay
    {
        DevelopmentRadius,
        Development,
        Radius,
        None
    }

    public enum StakingNotation
    {
        Stake,
        Km1    ,
        Km2    ,
        Km3,
    }
}

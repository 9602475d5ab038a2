/*
 * Axis order and naming for displayed coordinates, passed to ISessionManager.SetCoordinateFormat;
 * values run contiguously from zero.
 */
namespace Bentley.Civil.CadSystem
    {
    public enum CoordinateFormat : int
        {
        XY                      = 0,
        YX                      = 1,
        EastingNorthing         = 2,
        NorthingEasting         = 3,
        WestingSouthing         = 4,
        SouthingWesting         = 5,
        }
    }

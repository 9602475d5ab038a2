// Stand-in for the host program: what an angle is measured from.
namespace Bentley.Internal.MicroStation.Interop
{
    public enum AngleMeasureMode
    {
        Default = 0,
        Conventional = 1,
        Azimuth = 2,
        Bearing = 3,
    }
}

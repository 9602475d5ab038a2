// Stand-in for the host program: how an angle is written.
namespace Bentley.Internal.MicroStation.Interop
{
    public enum AngleFormat
    {
        Degrees = 0,
        DegMinSec = 1,
        Gradians = 2,
        Radians = 3,
        DegMin = 4,
        Default = -1,
    }
}

// Stand-in for the DWG library: the kind of unit a property's value is in.
namespace Teigha.Runtime
{
    public enum UnitType
    {
        Unitless = 0,
        Distance = 1,
        Angle = 2,
        Area = 3,
        AngleNotTransformed = 5,
        Volume = 4
    }
}

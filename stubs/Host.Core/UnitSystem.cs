// Stand-in for the host program: the systems units of measure belong to.
namespace Bentley.Internal.MicroStation
{
    public enum UnitSystem
    {
        Undefined = 0,
        English = 1,
        Metric = 2,
        USSurvey = 3,
        Standard = 4,
    }
}

// Stand-in for the host program: the line weight limits and the "by level" / "by cell" settings.
namespace Bentley.Internal.MicroStation
{
    public enum Weight
    {
        MaximumLineWeights = 31,
        WeightByCell = -2,
        WeightByLevel = -1,
    }
}

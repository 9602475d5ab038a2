// Stand-in for the host program: the number of a level.
namespace Bentley.Internal.MicroStation
{
    public enum LevelID
    {
        Invalid = 0,
        Default = 64,
    }
}

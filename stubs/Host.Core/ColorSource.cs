// Stand-in for the host program: where an element colour comes from.
namespace Bentley.Internal.MicroStation.Elements
{
    public enum ColorSource
    {
        Element = 0,
        Level = 1,
        Cell = 2,
    }
}

// Stand-in for the host program: a kind of value for an icon of the host's icon resources, by name.

namespace Bentley.Internal.MicroStation
{
    public enum IconType
    {
        Display = 0,
        CursorStyle = 1,
        Smooth = 2,
        Cell = 3,
    }
}

// Stand-in for the host program: a kind of value for an icon of the host's icon resources, by name.

namespace Bentley.Internal.MicroStation
{
    public enum ColorIndex
    {
        Background = -1,
        Default = -2,
        None = -3,
        White = 1,
    }
}

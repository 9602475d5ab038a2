// Stand-in for the host program: a kind of value for an icon of the host's icon resources, by name.

namespace Bentley.Internal.MicroStation
{
    public enum IconStyle
    {
        Color = 0,
        None = 1,
        Normal = 2,
        Up = 3,
    }
}

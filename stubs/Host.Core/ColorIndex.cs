// Stand-in for the host program: a kind of value for an icon of the host's icon resources, by id.

namespace Bentley.MicroStation
{
    public enum ColorIndex
    {
        Default = -1,
        Background = 0,
        White = 1,
        Black = 2,
        None = -2,
        TransparentOrNone = -2,
        Blk = 2,
        LastStandardColor = 255,
        /// <summary>The colour of menu text.</summary>
        MenuText = -3,
        /// <summary>No colour is substituted: the icon keeps its own.</summary>
        Reserved = -4,
        Indx7 = 7,
        /// <summary>No colour given.</summary>
        Invalid = -5,
        /// <summary>Transparent: the icon keeps its own background.</summary>
        TransparentBlack = -6,
    }
}

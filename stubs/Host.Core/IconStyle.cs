// Stand-in for the host program: a kind of value for an icon of the host's icon resources, by id.

namespace Bentley.MicroStation
{
    public enum IconStyle
    {
        Default = 0,
        IMAGE_STYLE = 1,
        Normal = 2,
        Background = 3,
        ColorSubstitute = 3,
        Active = 4,
        Color = 5,
        Items = 6,
        /// <summary>Drawn in the colours of the current state (normal, hot, disabled).</summary>
        Dynamic = 7,
    }
}

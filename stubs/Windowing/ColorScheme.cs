// Stand-in for the windowing/docking framework: the colour schemes the host's product may use.
namespace Bentley.Windowing
{
    public enum ColorScheme
    {
        Default = 0,
        Blue = 1,
        Silver = 2,
        Olive = 3,
    }
}

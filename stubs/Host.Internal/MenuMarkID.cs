// Stand-in for the host program: the marks a menu item can show.
namespace Bentley.MicroStation.Internal
{
    public enum MenuMarkID
    {
        None = 0,
        Check = 1,
        OpenCircle = 2,
        FilledCircle = 3,
        RightArrow = 4,
    }
}

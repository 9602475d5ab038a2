// Stand-in for the host program: the corner a user drags when resizing a docked form.
namespace Bentley.MicroStation.WinForms
{
    public enum WindowMovingCorner
    {
        None = 0,
        TopLeft = 1,
        TopRight = 2,
        BottomLeft = 3,
        BottomRight = 4,
    }
}

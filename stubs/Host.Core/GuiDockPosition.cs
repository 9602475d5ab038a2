// Stand-in for the host program: where a dockable form sits in the host's window.
namespace Bentley.MicroStation.WinForms
{
    public enum GuiDockPosition
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 3,
        Bottom = 4,
        Floating = 5,
    }
}

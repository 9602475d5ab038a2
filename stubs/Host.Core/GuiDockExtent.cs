// Stand-in for the host program: how far a docked form stretches along its edge.
namespace Bentley.MicroStation.WinForms
{
    public enum GuiDockExtent
    {
        Invalid = 0,
        Partial = 1,
        Both = 2,
    }
}

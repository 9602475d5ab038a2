// Stand-in for the host program: a form the host can dock; it answers its docked size.
namespace Bentley.MicroStation.WinForms
{
    public interface IGuiDockable
    {
        bool GetDockedExtent (GuiDockPosition dockPosition, ref GuiDockExtent extentFlag, ref System.Drawing.Size dockExtent);

        bool WindowMoving (WindowMovingCorner corner, ref System.Drawing.Size newSize);
    }
}

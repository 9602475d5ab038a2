// Stand-in for the DWG library: an object that draws itself with GDI.
namespace Teigha.GraphicsInterface
{
    public abstract class GdiDrawObject
    {
    }
}

// Stand-in for the civil graphics library: the context a redraw runs in.
namespace Bentley.Civil.Graphics
{
    public interface IViewContext
    {
    }
}

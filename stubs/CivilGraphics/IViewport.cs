// Stand-in for the civil graphics library: a view window.
namespace Bentley.Civil.Graphics
{
    public interface IViewport
    {
    }
}

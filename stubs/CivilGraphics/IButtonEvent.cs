// Stand-in for the civil graphics library: a data or reset button press in a view.
namespace Bentley.Civil.Graphics
{
    public interface IButtonEvent
    {
    }
}

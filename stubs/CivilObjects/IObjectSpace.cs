// Stand-in for the civil object library: the space that holds a file's civil objects.
namespace Bentley.Civil.Objects
{
    public interface IObjectSpace
    {
    }
}

// Stand-in for the civil object library: a collection of object keys.
namespace Bentley.Civil.Objects
{
    public interface IObjectKeyCollection
    {
    }
}

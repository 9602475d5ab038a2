// Stand-in for the civil object library: the key that names one civil object.
namespace Bentley.Civil.Objects
{
    public class ObjectKey
    {
    }
}

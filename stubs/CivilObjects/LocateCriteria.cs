// Stand-in for the civil object library: what a locate accepts.
namespace Bentley.Civil.Objects
{
    public class LocateCriteria
    {
    }
}

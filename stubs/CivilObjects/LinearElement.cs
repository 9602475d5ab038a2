// Stand-in for the civil object library: the plan geometry of a linear civil object.
namespace Bentley.Civil.Geometry.Linear
{
    public class LinearElement
    {
    }
}

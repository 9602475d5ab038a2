// Stand-in for the civil object library: what a selection of civil objects matches.
namespace Bentley.Civil.Objects
{
    public class ObjectSelectionCriteria
    {
    }
}

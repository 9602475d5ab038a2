// Stand-in for the EC object framework: which end of a relationship class a class is looked for at.
namespace Bentley.ECObjects.Schema
{
    public enum RelationshipEndpoint
    {
        Source,
        Target,
        Both,
    }
}

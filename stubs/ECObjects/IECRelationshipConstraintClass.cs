// Stand-in for the EC object framework: one class allowed at an end of a relationship.
namespace Bentley.ECObjects.Schema
{
    public interface IECRelationshipConstraintClass
    {
        IECClass Class { get; }
    }
}

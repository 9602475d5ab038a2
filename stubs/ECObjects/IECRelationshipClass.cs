// Stand-in for the EC object framework: a relationship class with its source and target constraints.
namespace Bentley.ECObjects.Schema
{
    public interface IECRelationshipClass : IECClass
    {
        IECRelationshipConstraint Source { get; }
        IECRelationshipConstraint Target { get; }
        StrengthType Strength { get; }
        Bentley.EC.Persistence.Query.RelatedInstanceDirection StrengthDirection { get; }
        bool IsExplicit { get; }
    }
}

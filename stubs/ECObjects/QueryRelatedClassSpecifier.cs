// Stand-in for the EC object framework: a related class specifier of a query, with its polymorphism flags.
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence.Query
{
    public class QueryRelatedClassSpecifier : RelatedClassSpecifier
    {
        public QueryRelatedClassSpecifier (IECRelationshipClass relationshipClass, RelatedInstanceDirection direction, IECClass relatedClass, bool isRelationshipPolymorphic, bool isRelatedPolymorphic)
            : base (relationshipClass, direction, relatedClass)
        {
            IsRelationshipPolyMorphic = isRelationshipPolymorphic;
            IsRelatedPolyMorphic = isRelatedPolymorphic;
        }

        public bool IsRelationshipPolyMorphic { get; private set; }

        public bool IsRelatedPolyMorphic { get; private set; }
    }
}

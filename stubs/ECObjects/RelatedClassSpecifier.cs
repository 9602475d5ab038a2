// Stand-in for the EC object framework: a relationship class and the class reached through it.
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence.Query
{
    public class RelatedClassSpecifier
    {
        public RelatedClassSpecifier (IECRelationshipClass relationshipClass, RelatedInstanceDirection direction, IECClass relatedClass)
        {
            RelationshipClass = relationshipClass;
            RelatedDirection = direction;
            RelatedClass = relatedClass;
        }

        public IECRelationshipClass RelationshipClass { get; private set; }

        public RelatedInstanceDirection RelatedDirection { get; private set; }

        public IECClass RelatedClass { get; private set; }
    }
}

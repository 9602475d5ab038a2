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

        /// <summary>The relationship and related class named in the schema, both polymorphic.</summary>
        public QueryRelatedClassSpecifier (IECSchema schema, object schemaContext, string relationshipClassName, RelatedInstanceDirection direction, string relatedClassName)
            : this (schema.GetClass (relationshipClassName) as IECRelationshipClass, direction, schema.GetClass (relatedClassName), true, true)
        {
        }

        public bool IsRelationshipPolyMorphic { get; private set; }

        public bool IsRelatedPolyMorphic { get; private set; }
    }
}

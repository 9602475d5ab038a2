// Stand-in for the EC object framework: a criterion on instances related through a relationship.
namespace Bentley.EC.Persistence.Query
{
    public class RelatedCriterion : WhereCriterion
    {
        public RelatedCriterion (RelatedClassSpecifier relatedClassSpecifier, WhereCriteria relatedWhereCriteria)
        {
            RelatedClassSpecifier = relatedClassSpecifier;
            RelatedWhereCriteria = relatedWhereCriteria;
        }

        public RelatedClassSpecifier RelatedClassSpecifier { get; private set; }

        public WhereCriteria RelatedWhereCriteria { get; set; }

        public WhereCriteria RelationshipWhereCriteria { get; set; }
    }
}

// Stand-in for the EC object framework: related instances to return with each instance a query finds.
namespace Bentley.EC.Persistence.Query
{
    public class RelatedInstanceSelectCriteria : SelectCriteria
    {
        public RelatedInstanceSelectCriteria (QueryRelatedClassSpecifier relatedClassSpecifier, bool selectAllProperties)
        {
            RelatedClassSpecifier = relatedClassSpecifier;
            SelectAllProperties = selectAllProperties;
        }

        public QueryRelatedClassSpecifier RelatedClassSpecifier { get; private set; }
    }
}

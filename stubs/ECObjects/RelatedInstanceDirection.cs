// Stand-in for the EC object framework: which end of a relationship the related instances are at.
namespace Bentley.EC.Persistence.Query
{
    public enum RelatedInstanceDirection
    {
        Forward,
        Backward,
    }
}

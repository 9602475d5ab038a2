// Stand-in for the EC object framework: tells a related-class accessor ("Relationship:Forward|Backward:Class") from
// a plain class name.
namespace Bentley.ECObjects.Schema
{
    public static class ECRelationshipUtility
    {
        public static bool IsRelationshipAccessor (string accessor)
        {
            return null != accessor && (accessor.Contains (":Forward:") || accessor.Contains (":Backward:"));
        }
    }
}

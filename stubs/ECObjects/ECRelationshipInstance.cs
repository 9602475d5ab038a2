// Stand-in for the EC object framework: a relationship instance kept in memory.
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Instance
{
    public class ECRelationshipInstance : ECInstance, IECRelationshipInstance
    {
        public ECRelationshipInstance (IECRelationshipClass relationshipClass) : base (relationshipClass)
        {
        }

        public IECInstance Source { get; set; }

        public IECInstance Target { get; set; }
    }
}

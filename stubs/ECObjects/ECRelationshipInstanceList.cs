// Stand-in for the EC object framework: a list of relationship instances.
using System.Collections.Generic;

namespace Bentley.ECObjects.Instance
{
    public class ECRelationshipInstanceList : List<IECRelationshipInstance>, IECRelationshipInstanceList
    {
        public IEnumerable<IECInstance> GetRelatedInstances ()
        {
            foreach (IECRelationshipInstance relationship in this)
                if (null != relationship.Target)
                    yield return relationship.Target;
        }

        public IEnumerable<IECInstance> GetRelatedInstances (Schema.IECRelationshipClass relationshipClass, Bentley.EC.Persistence.Query.RelatedInstanceDirection direction, Schema.IECClass relatedClass)
        {
            foreach (IECRelationshipInstance relationship in this)
            {
                if (!Schema.ECClassHelper.AreEqual (relationship.ClassDefinition, relationshipClass))
                    continue;
                IECInstance related = Bentley.EC.Persistence.Query.RelatedInstanceDirection.Forward == direction ? relationship.Target : relationship.Source;
                if (null != related && (null == relatedClass || Schema.ECClassExtensions.Is (related.ClassDefinition, relatedClass)))
                    yield return related;
            }
        }
    }
}

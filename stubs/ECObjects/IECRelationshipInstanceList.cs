// Stand-in for the EC object framework: the relationship instances attached to an instance.
using System.Collections.Generic;

namespace Bentley.ECObjects.Instance
{
    public interface IECRelationshipInstanceList : ICollection<IECRelationshipInstance>
    {
        /// <summary>The instances at the far end (target when forward, source when backward) of the relationships of
        /// that class whose far-end class is (or derives from) relatedClass; a null relatedClass takes any.</summary>
        /// <summary>The instances at the far end of every relationship in the list (target of those it is source of).</summary>
        IEnumerable<IECInstance> GetRelatedInstances ();

        IEnumerable<IECInstance> GetRelatedInstances (Schema.IECRelationshipClass relationshipClass, Bentley.EC.Persistence.Query.RelatedInstanceDirection direction, Schema.IECClass relatedClass);
    }
}

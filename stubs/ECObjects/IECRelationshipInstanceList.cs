// Stand-in for the EC object framework: the relationship instances attached to an instance.
using System.Collections.Generic;

namespace Bentley.ECObjects.Instance
{
    public interface IECRelationshipInstanceList : ICollection<IECRelationshipInstance>
    {
    }
}

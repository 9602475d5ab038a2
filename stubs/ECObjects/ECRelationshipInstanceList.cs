// Stand-in for the EC object framework: a list of relationship instances.
using System.Collections.Generic;

namespace Bentley.ECObjects.Instance
{
    public class ECRelationshipInstanceList : List<IECRelationshipInstance>, IECRelationshipInstanceList
    {
    }
}

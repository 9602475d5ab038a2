// Stand-in for the EC object framework: a list of instances.
using System.Collections.Generic;

namespace Bentley.ECObjects.Instance
{
    public class ECInstanceList : List<IECInstance>
    {
        public ECInstanceList ()
        {
        }

        public ECInstanceList (IEnumerable<IECInstance> instances) : base (instances)
        {
        }
    }
}

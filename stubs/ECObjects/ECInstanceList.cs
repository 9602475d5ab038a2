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

        /// <summary>Whether the instances describe 2-D and 3-D objects.</summary>
        public bool Has2DData { get; set; }

        public bool Has3DData { get; set; }
    }
}

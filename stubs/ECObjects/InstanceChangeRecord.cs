// Stand-in for the EC framework: one instance of a committed change set, as the instance-changed
// event reports it.
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence
{
    public class InstanceChangeRecord
    {
        /// <summary>How the record was reported: Expanded is a record taken from an instance of the change set.</summary>
        public ChangeSetElementState ResourceChangeType { get; set; }

        /// <summary>What happened to the instance.</summary>
        public ChangeSetElementState InstanceChangeType { get; set; }

        public IECClass ClassOfInstance { get; set; }

        public IECInstance InstanceAfterChange { get; set; }
    }
}

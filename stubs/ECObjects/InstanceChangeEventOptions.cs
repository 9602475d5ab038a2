// Stand-in for the EC framework: the instance-change options of a repository connection, kept per listener id.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Persistence
{
    public class InstanceChangeEventOptions
    {
        private static readonly ConditionalWeakTable<RepositoryConnection, InstanceChangeEventOptions> s_options = new ConditionalWeakTable<RepositoryConnection, InstanceChangeEventOptions> ();
        private readonly Dictionary<string, InstanceChangeEventOptionsValues> m_values = new Dictionary<string, InstanceChangeEventOptionsValues> ();

        public static InstanceChangeEventOptions GetInstanceChangeEventOptions (RepositoryConnection connection)
        {
            return s_options.GetValue (connection, c => new InstanceChangeEventOptions ());
        }

        /// <summary>The listener's options; null when it set none.</summary>
        public InstanceChangeEventOptionsValues GetInstanceChangeEventOptionsById (string listenerId)
        {
            InstanceChangeEventOptionsValues values;
            return m_values.TryGetValue (listenerId, out values) ? values : null;
        }

        public void SetInstanceChangeEventOptionsById (string listenerId, InstanceChangeEventOptionsValues values)
        {
            m_values[listenerId] = values;
        }
    }
}

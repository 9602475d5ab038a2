// Stand-in for the EC framework: the connection whose instances changed and the change records.
using System.Collections.Generic;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Persistence
{
    public class InstanceChangedEventArgs
    {
        public InstanceChangedEventArgs (RepositoryConnection connection)
        {
            Connection = connection;
            InstanceChangeRecords = new List<InstanceChangeRecord> ();
        }

        public RepositoryConnection Connection { get; private set; }

        public List<InstanceChangeRecord> InstanceChangeRecords { get; private set; }
    }
}

// Stand-in for the EC object framework: after an update, keeps or releases the lock on a repository file (a check-in
// whose first argument is false, or a free, the third, releases it); check-in options travel in its extended data.
using Bentley.ECSystem.Operations;

namespace Bentley.EC.Persistence.Operations
{
    public class ManageLockOperation : ECOperation, Bentley.Collections.IExtendable
    {
        private Bentley.Collections.OptimizedDictionary<object> m_extendedData;

        public ManageLockOperation (bool keepLock, bool checkIn, bool discardChanges, bool failIfNotLocked)
        {
            ReleasesLock = (checkIn && !keepLock) || discardChanges;
        }

        public bool ReleasesLock { get; private set; }

        public Bentley.Collections.IReadAndRemoveNamedValues<object> ExtendedData
        {
            get { return Bentley.Collections.OptimizedDictionary<object>.GetToReadAndRemoveNamedValues (m_extendedData); }
        }

        public Bentley.Collections.IAddAndSetNamedValues<object> ExtendedDataValueSetter
        {
            get { return Bentley.Collections.OptimizedDictionary<object>.GetToAddAndSetNamedValues (ref m_extendedData); }
        }
    }
}

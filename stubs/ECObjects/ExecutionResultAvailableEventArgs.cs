// Stand-in for the EC framework: the results a query controller has ready.
using System;
using System.Collections.Generic;

namespace Bentley.EC.Persistence.Operations
{
    public class ExecutionResultAvailableEventArgs<T> : EventArgs
    {
        private readonly List<T> m_results;

        public ExecutionResultAvailableEventArgs (IEnumerable<T> results)
        {
            m_results = new List<T> (results);
        }

        public IList<T> Results
        {
            get { return m_results; }
        }
    }
}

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

        /// <summary>The outcome of one item.</summary>
        public ExecutionResultAvailableEventArgs (T item, Exception error)
            : this (new T[] { item })
        {
            Result = new ExecutionResult<T> (item, null == error ? null : new ExecutionError (error));
        }

        public ExecutionResult<T> Result { get; private set; }

        public IList<T> Results
        {
            get { return m_results; }
        }
    }
}

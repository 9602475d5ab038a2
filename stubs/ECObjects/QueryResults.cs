// Stand-in for the EC object framework: the results of a query, read from the supplier a provider returns.
using System.Collections;
using System.Collections.Generic;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;

namespace Bentley.EC.Persistence
{
    public class QueryResults : IEnumerable<IECInstance>, System.IDisposable
    {
        /// <summary>Takes one line of a dump.</summary>
        public delegate void DumpDelegate (string line);

        private readonly List<IECInstance> m_instances = new List<IECInstance> ();

        public QueryResults (RepositoryConnection connection, int count, int pageSize, IPageableContainerDataSupplier<IECInstance> supplier, ECQuery query)
        {
            Connection = connection;
            Query = query;
            supplier.Reset ();
            while (supplier.MoveNext ())
                m_instances.Add (supplier.Current);
        }

        /// <summary>Results read from a supplier that hands out ranges: all its items, in order.</summary>
        public QueryResults (RepositoryConnection connection, IPageableContainerRandomAccessDataSupplier<IECInstance> supplier, ECQuery query)
        {
            Connection = connection;
            Query = query;
            m_instances.AddRange (supplier.Items);
        }

        public RepositoryConnection Connection { get; private set; }

        public ECQuery Query { get; private set; }

        public int Count
        {
            get { return m_instances.Count; }
        }

        public IECInstance this[int index]
        {
            get { return m_instances[index]; }
        }

        /// <summary>Every result, all pages read (the stand-in reads them all at once).</summary>
        public IEnumerable<IECInstance> ElementsInAllPages
        {
            get { return m_instances; }
        }

        /// <summary>The results hold nothing to release.</summary>
        public void Dispose ()
        {
        }

        public IEnumerator<IECInstance> GetEnumerator ()
        {
            return m_instances.GetEnumerator ();
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }
    }
}

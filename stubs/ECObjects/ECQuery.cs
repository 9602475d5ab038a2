// Stand-in for the EC object framework: a query: classes searched, where clause, select clause, result limit.
using System.Collections.Generic;
using Bentley.Collections;
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Persistence.Query
{
    public class ECQuery : IExtendable
    {
        private readonly List<SearchClass> m_searchClasses = new List<SearchClass> ();
        private OptimizedDictionary<object> m_extendedData;

        public ECQuery (params IECClass[] searchClasses)
        {
            foreach (IECClass ecClass in searchClasses)
                m_searchClasses.Add (new SearchClass (ecClass, true));
            WhereClause = new WhereCriteria ();
            SelectClause = new SelectCriteria ();
            MaxResults = -1;
        }

        public List<SearchClass> SearchClasses
        {
            get { return m_searchClasses; }
        }

        public WhereCriteria WhereClause { get; set; }

        public SelectCriteria SelectClause { get; set; }

        /// <summary>Most instances returned; -1 for no limit.</summary>
        public int MaxResults { get; set; }

        public IReadAndRemoveNamedValues<object> ExtendedData
        {
            get { return OptimizedDictionary<object>.GetToReadAndRemoveNamedValues (m_extendedData); }
        }

        public IAddAndSetNamedValues<object> ExtendedDataValueSetter
        {
            get { return OptimizedDictionary<object>.GetToAddAndSetNamedValues (ref m_extendedData); }
        }
    }
}

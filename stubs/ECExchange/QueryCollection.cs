// Stand-in for the EC data exchange engine: the queries of an exchange definition.
using System.Collections.Generic;

namespace Bentley.ECExchange
{
    public class QueryCollection : List<Query>
    {
        /// <summary>The queries no other query of the collection names as its parent.</summary>
        public IList<Query> GetRootQueries ()
        {
            return FindAll (q => null == q.Parent);
        }
    }
}

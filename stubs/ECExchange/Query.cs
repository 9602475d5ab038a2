// Stand-in for the EC data exchange engine: a named query of an exchange definition, kept as the query's XML and
// read back against the schemas of the source.
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECSystem.Repository;

namespace Bentley.ECExchange
{
    public class Query
    {
        private readonly ECQuery m_query;

        public Query (string name, string description, ECQuery query)
        {
            Name = name;
            Description = description;
            m_query = query;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        /// <summary>The query this one runs under; null for a root query.</summary>
        public Query Parent { get; set; }

        /// <summary>The query; the extended parameters must hold the source's schema context.</summary>
        public ECQuery GetECQuery (IExtendedParameters extendedParameters)
        {
            object schemaContext;
            if (null == extendedParameters || !QueryDeserializationSchemaContext.TryGetFrom (extendedParameters, out schemaContext) || null == schemaContext)
                throw new System.InvalidOperationException ("No schema context to read the query " + Name);
            return m_query;
        }

        /// <summary>The query, its classes resolved in the connection's repository.</summary>
        public ECQuery GetECQuery (RepositoryConnection connection)
        {
            if (null == connection)
                throw new System.ArgumentNullException ("connection");
            return m_query;
        }
    }
}

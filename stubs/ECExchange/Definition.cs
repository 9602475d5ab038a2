// Stand-in for the EC data exchange engine: one exchange: its name, the schema, source and target, and its queries.
namespace Bentley.ECExchange
{
    public class Definition
    {
        private readonly QueryCollection m_queries = new QueryCollection ();

        public Definition (string name, string schemaFullName, RepositoryConnectionInfo source, CreatableRepositoryConnectionInfo target)
        {
            Name = name;
            SchemaFullName = schemaFullName;
            Source = source;
            Target = target;
        }

        public string Name { get; private set; }

        public string SchemaFullName { get; private set; }

        public RepositoryConnectionInfo Source { get; private set; }

        public CreatableRepositoryConnectionInfo Target { get; private set; }

        public QueryCollection Queries
        {
            get { return m_queries; }
        }
    }
}

/*
 * Lets a schema cache key schemas by their full name and get them back by asking the repository
 * connection supplied at construction.
 */
namespace Bentley.DGNECPlugin
    {
    using Bentley.ECObjects.Schema;
    using Bentley.DGNECPlugin.Common;

    internal partial class DgnSchemaCacheAdapter : SchemaCacheAdapter
        {
        private DgnRepositoryConnection m_connection;

        public DgnSchemaCacheAdapter (DgnRepositoryConnection connection)
            {
            m_connection = connection;
            }

        public override string GetKeyForSchema (IECSchema schema)
            {
            return schema.FullName;
            }

        /// <summary>
        /// The key made by GetKeyForSchema goes unchanged to the connection's GetSchema, so a
        /// cached full name finds its schema again.
        /// </summary>
        public override IECSchema GetSchemaByKey (string schemaKey)
            {
            return m_connection.GetSchema (schemaKey);
            }
        }
    }

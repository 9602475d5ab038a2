// Stand-in for the EC object framework: one primary schema of a schema graph, with the supplemental schemas applied
// to it and the graph nodes whose schemas reference it.
using System.Collections.Generic;
using Bentley.ECObjects.Schema;

namespace Bentley.ECObjects.Transformation
{
    public class SchemaGraphNode
    {
        private readonly List<IECSchema> m_supplementalSchemas = new List<IECSchema> ();
        private readonly List<SchemaGraphNode> m_referencingSchemas = new List<SchemaGraphNode> ();

        public SchemaGraphNode (IECSchema primarySchema)
        {
            PrimarySchema = primarySchema;
        }

        public IECSchema PrimarySchema { get; private set; }

        public List<IECSchema> SupplementalSchemas
        {
            get { return m_supplementalSchemas; }
        }

        public bool HasSupplementalSchema
        {
            get { return 0 != m_supplementalSchemas.Count; }
        }

        /// <summary>The nodes whose primary schema references this node's primary schema directly.</summary>
        public List<SchemaGraphNode> ReferencingSchemas
        {
            get { return m_referencingSchemas; }
        }
    }
}

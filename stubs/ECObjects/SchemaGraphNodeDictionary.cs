// Stand-in for the EC object framework: the nodes of a schema graph, found by the current full name ("Name.MM.mm")
// or the name of their primary schema.
using System.Collections;
using System.Collections.Generic;

namespace Bentley.ECObjects.Transformation
{
    public class SchemaGraphNodeDictionary : IEnumerable<SchemaGraphNode>
    {
        private readonly List<SchemaGraphNode> m_nodes = new List<SchemaGraphNode> ();

        public void Add (SchemaGraphNode node)
        {
            m_nodes.Add (node);
        }

        public int Count
        {
            get { return m_nodes.Count; }
        }

        /// <summary>The node whose primary schema has that full name now (versions bumped since count).</summary>
        public bool TryGetValue (string schemaFullName, out SchemaGraphNode node)
        {
            node = m_nodes.Find (n => n.PrimarySchema.FullName == schemaFullName);
            return null != node;
        }

        public bool TryGetValueByName (string schemaName, out SchemaGraphNode node)
        {
            node = m_nodes.Find (n => n.PrimarySchema.Name == schemaName);
            return null != node;
        }

        public IEnumerator<SchemaGraphNode> GetEnumerator ()
        {
            return m_nodes.GetEnumerator ();
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }
    }
}

// Stand-in for the host program's template support: a node of a data tree, the object it carries and its children.
namespace Bentley.MicroStation.Templates.Support
{
    public class SimpleDataTreeNode
    {
        private readonly SimpleDataTreeNodeCollection m_nodes = new SimpleDataTreeNodeCollection ();

        /// <summary>The object the node carries (a template's data node).</summary>
        public object Tag { get; set; }

        public SimpleDataTreeNodeCollection Nodes
        {
            get { return m_nodes; }
        }
    }
}

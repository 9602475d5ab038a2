// Stand-in for the design-links framework: a link to a drawing region (a named target in a model of a file).
namespace Bentley.DesignLinks
{
    public class DrawingRegionLink
    {
        private readonly ILinkTreeNode m_treeNode;
        private readonly string m_moniker;
        private readonly string m_modelName;
        private readonly string m_targetName;

        public DrawingRegionLink (ILinkTreeNode treeNode, string moniker, string modelName, string targetName)
        {
            m_treeNode = treeNode;
            m_moniker = moniker;
            m_modelName = modelName;
            m_targetName = targetName;
        }

        public object GetTreeNode ()
        {
            return m_treeNode;
        }

        /// <summary>The moniker of the target file, as stored (relative to the tree's owning file or absolute).</summary>
        public string GetMonikerString ()
        {
            return m_moniker;
        }

        public string GetModelName ()
        {
            return m_modelName;
        }

        public string GetTargetName ()
        {
            return m_targetName;
        }
    }
}

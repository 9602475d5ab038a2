// Stand-in for the design-links framework: a link tree kept in memory, with its name and owning file.
namespace Bentley.DesignLinks.Adapter
{
    public class LinkTree : ILinkTree
    {
        private readonly LinkTreeKey m_key;
        private string m_name;
        private string m_owningFile;
        private ILinkTreeBranch m_root;
        private ILinkTreeNode m_bookmarkProviderNode;

        public LinkTree (LinkTreeKey key, string name, string owningFile)
        {
            m_key = key;
            m_name = name;
            m_owningFile = owningFile;
        }

        public LinkTreeKey GetKey ()
        {
            return m_key;
        }

        public LinkTreeKey GetTypeKey ()
        {
            return m_key;
        }

        public ILinkTreeSpec GetTreeSpec ()
        {
            return new LinkTreeSpec (m_owningFile, m_name, m_key);
        }

        public ILinkTreeNode FindNode (string fullPath, bool ignoreCase)
        {
            if (null == fullPath || null == m_root)
                return null;
            ILinkTreeNode node = m_root;
            foreach (string name in fullPath.Split (new char[] { '\\' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                ILinkTreeBranch branch = node as ILinkTreeBranch;
                node = null;
                for (int i = 0; null != branch && i < branch.GetChildCount () && null == node; i++)
                    if (0 == string.Compare (branch.GetChild (i).GetName (), name, ignoreCase))
                        node = branch.GetChild (i);
                if (null == node)
                    return null;
            }
            return node;
        }

        /// <summary>The node's full path as FindNode reads it: "\\" and the name of each node below the root.</summary>
        public static string GetFullPath (ILinkTreeNode node)
        {
            string path = "";
            for (; null != node && null != node.GetParent (); node = node.GetParent ())
                path = "\\" + node.GetName () + path;
            return path;
        }

        public string GetName ()
        {
            return m_name;
        }

        public string GetOwningFile ()
        {
            return m_owningFile;
        }

        public ILinkTreeBranch GetRoot ()
        {
            return m_root;
        }

        /// <summary>Makes the branch the root; a detached branch and its nodes join the tree.</summary>
        public void SetRoot (ILinkTreeBranch root)
        {
            m_root = root;
            LinkTreeNode node = root as LinkTreeNode;
            if (null != node)
                node.JoinTree (this, null);
        }

        /// <summary>A copy of the tree (its nodes and links copied), as a tree read again from its file is.</summary>
        public static ILinkTree CopyOf (ILinkTree tree)
        {
            LinkTree copy = new LinkTree (tree.GetTypeKey (), tree.GetName (), tree.GetOwningFile ());
            if (null != tree.GetRoot ())
                copy.SetRoot ((ILinkTreeBranch)tree.GetRoot ().DeepCopy (copy.GetTreeSpec ()));
            return copy;
        }

        public ILinkTreeNode GetBookmarkProviderNode ()
        {
            return m_bookmarkProviderNode;
        }

        /// <summary>Marks the tree as loaded from a bookmark provider's data.</summary>
        public void SetBookmarkProviderNode (ILinkTreeNode node)
        {
            m_bookmarkProviderNode = node;
        }

        /// <summary>A branch for the link set, appended to the parent's children (none for the root).</summary>
        public ILinkTreeBranch CreateBranch (ILinkSet linkSet, ILinkHandler handler, ILinkTreeBranch parent)
        {
            LinkTreeBranch branch = new LinkTreeBranch (this, linkSet, handler, parent);
            Attach (linkSet, branch, parent);
            return branch;
        }

        /// <summary>A leaf for the link, appended to the parent's children.</summary>
        public ILinkTreeLeaf CreateLeaf (ILink link, ILinkHandler handler, ILinkTreeBranch parent)
        {
            LinkTreeLeaf leaf = new LinkTreeLeaf (this, link, handler, parent);
            Attach (link, leaf, parent);
            return leaf;
        }

        private static void Attach (ILink link, ILinkTreeNode node, ILinkTreeBranch parent)
        {
            if (null != link)
                link.SetTreeNode (node);
            if (null != parent)
                parent.AddChild (node, parent.GetChildCount ());
        }

        public ILinkTreeLeaf FindLeaf (Bentley.ECObjects.Instance.ECInstance moniker)
        {
            return null == moniker ? null : FindNode (moniker[DesignLinks.XMLTAG_LinkTreeFullPath].StringValue, true) as ILinkTreeLeaf;
        }

        public void SetProjectTreeSpec (string name, string fileName)
        {
            if (!string.IsNullOrEmpty (name))
                m_name = name;
            if (!string.IsNullOrEmpty (fileName))
                m_owningFile = fileName;
        }
    }
}

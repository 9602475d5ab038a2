using System;
using System.Collections.Generic;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// The child nodes of a tree node or of a file entry, in order.
    /// </summary>
    public class ECXDataTreeNodeCollection : List<ECXDataTreeNode>
        {
        private readonly IECXDataTreeNodeCollectionOwner m_owner;

        public ECXDataTreeNodeCollection(IECXDataTreeNodeCollectionOwner owner)
            {
            m_owner = owner;
            }

        /// <summary>
        /// The node or file entry owning the collection.
        /// </summary>
        public IECXDataTreeNodeCollectionOwner Owner
            {
            get { return m_owner; }
            }

        /// <summary>
        /// Adds the node, making the owner its parent.
        /// </summary>
        public new void Add(ECXDataTreeNode node)
            {
            node.Parent = m_owner as ECXDataTreeNode;
            if (m_owner is DgnFileEntry)
                node.FileEntry = (DgnFileEntry)m_owner;
            base.Add(node);
            }

        /// <summary>
        /// Adds a node that stays a child of its own parent and file (a merged view of several files).
        /// </summary>
        internal void AddMerged(ECXDataTreeNode node)
            {
            base.Add(node);
            }

        /// <summary>
        /// The node of that name (compared without case), or null.
        /// </summary>
        public ECXDataTreeNode this[String name]
            {
            get { return Find(node => String.Equals(node.Name, name, StringComparison.OrdinalIgnoreCase)); }
            }

        /// <summary>
        /// The node at the backslash-separated path below this collection (names compared without case), or null.
        /// </summary>
        public ECXDataTreeNode FindNodeByPath(String path)
            {
            if (String.IsNullOrEmpty(path))
                return null;
            ECXDataTreeNodeCollection nodes = this;
            ECXDataTreeNode node = null;
            foreach (String name in path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
                {
                if (null == (node = nodes[name]))
                    return null;
                nodes = node.Nodes;
                }
            return node;
            }

        /// <summary>
        /// Counts the nodes; with includeSubTrees every node below, else only the leaves.
        /// </summary>
        public int GetNodeCount(bool includeSubTrees)
            {
            int count = 0;
            foreach (ECXDataTreeNode node in this)
                {
                int below = node.Nodes.GetNodeCount(includeSubTrees);
                if (0 == node.Nodes.Count || includeSubTrees)
                    count++;
                count += below;
                }
            return count;
            }
        }
    }

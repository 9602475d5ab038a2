using System;
using System.Collections.Generic;
using Bentley.ECObjects.Instance;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// One node of a template data tree: a named entry holding the EC instances that describe it and its child nodes.
    /// </summary>
    public class ECXDataTreeNode : IECXDataTreeNodeCollectionOwner
        {
        #region fields
        private readonly string m_name;
        private readonly ECInstanceList m_originalECInstanceList;
        private readonly ECXDataTreeNodeCollection m_nodes;
        private ECXDataTreeNode m_parent;
        private DgnFileEntry m_fileEntry;
        #endregion

        #region constructors
        /// <summary>
        /// Creates a node of the given name holding the given instances.
        /// </summary>
        public ECXDataTreeNode(String name, ECInstanceList instances)
            {
            m_name = name;
            m_originalECInstanceList = instances ?? new ECInstanceList();
            m_nodes = new ECXDataTreeNodeCollection(this);
            }
        #endregion

        #region properties
        /// <summary>
        /// The name of the node, the last part of its path.
        /// </summary>
        public String Name
            {
            get { return m_name; }
            }

        /// <summary>
        /// The parent node, null for a node at the root of its file.
        /// </summary>
        public ECXDataTreeNode Parent
            {
            get { return m_parent; }
            internal set { m_parent = value; }
            }

        /// <summary>
        /// The path of the node from the root of its file: the names joined by backslashes.
        /// </summary>
        public String FullPath
            {
            get { return null == m_parent ? m_name : m_parent.FullPath + "\\" + m_name; }
            }

        /// <summary>
        /// The child nodes.
        /// </summary>
        public ECXDataTreeNodeCollection Nodes
            {
            get { return m_nodes; }
            }

        /// <summary>
        /// The EC instances the node was loaded with.
        /// </summary>
        public ECInstanceList OriginalECInstanceList
            {
            get { return m_originalECInstanceList; }
            }

        /// <summary>
        /// The file entry whose tree holds this node.
        /// </summary>
        public DgnFileEntry FileEntry
            {
            get { return null != m_fileEntry || null == m_parent ? m_fileEntry : m_parent.FileEntry; }
            internal set { m_fileEntry = value; }
            }

        /// <summary>
        /// True when the node may hold child nodes: a tool container, or a plain folder with no UI type; an element
        /// template (a node holding element parameters) holds none.
        /// </summary>
        public bool AllowChildren
            {
            get
                {
                if (null != GetECInstanceByClassName(BaseElementParamsExtender.ElementParamsClassName))
                    return false;
                String uiType = ECInstanceHelper.GetInstanceStringValue(GetECInstanceByClassName(BaseUIExtender.BaseClassName), "UIType", null);
                return String.IsNullOrEmpty(uiType) || "ToolContainer" == uiType;
                }
            }

        /// <summary>
        /// A number for the node's path, the same for the same path (case ignored) in every session: the node's
        /// resource id where a host resource stands for it.
        /// </summary>
        public long PathHash
            {
            get
                {
                long hash = 17;
                foreach (char c in FullPath.ToUpperInvariant())
                    hash = unchecked(hash * 31 + c) & 0x7FFFFFFF;
                return hash;
                }
            }

        public bool IsInActiveFile
            {
            get { return null != FileEntry && FileEntry.IsInActiveFile; }
            }

        public bool IsReadOnly
            {
            get { return null == FileEntry || FileEntry.IsReadOnly; }
            }

        public unsafe Bentley.DgnFile* DgnFileP
            {
            get { return null == FileEntry ? null : FileEntry.DgnFileP; }
            }

        /// <summary>
        /// The open file owning the node, as the handle the show/hide criteria are evaluated against.
        /// </summary>
        public unsafe IntPtr DgnFilePtr
            {
            get { return (IntPtr)DgnFileP; }
            }

        public String DgnFileName
            {
            get { return null == FileEntry ? null : FileEntry.DgnFileName; }
            }

        public ECXDataTree ParentTree
            {
            get { return null == FileEntry ? null : FileEntry.ParentTree; }
            }
        #endregion

        #region methods
        /// <summary>
        /// The first instance of the list whose class has the given name, or null.
        /// </summary>
        public static IECInstance GetECInstanceByClassName(ECInstanceList instanceList, String className)
            {
            if (null == instanceList)
                return null;
            foreach (IECInstance instance in instanceList)
                {
                if (instance.ClassDefinition.Name == className)
                    return instance;
                }
            return null;
            }

        /// <summary>
        /// The first instance of this node whose class has the given name, or null.
        /// </summary>
        public IECInstance GetECInstanceByClassName(String className)
            {
            return GetECInstanceByClassName(m_originalECInstanceList, className);
            }

        public int GetNodeCount(bool includeSubTrees)
            {
            return m_nodes.GetNodeCount(includeSubTrees);
            }

        public override string ToString()
            {
            return m_name;
            }
        #endregion
        }
    }

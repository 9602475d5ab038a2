using System;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// The nodes a template data tree holds from one file (the active design file or a library).
    /// </summary>
    public class DgnFileEntry : IECXDataTreeNodeCollectionOwner
        {
        private readonly ECXDataTree m_parentTree;
        private readonly String m_dgnFileName;
        private readonly bool m_isInActiveFile;
        private readonly ECXDataTreeNodeCollection m_nodes;

        public DgnFileEntry(ECXDataTree parentTree, String dgnFileName, bool isInActiveFile)
            {
            m_parentTree = parentTree;
            m_dgnFileName = dgnFileName;
            m_isInActiveFile = isInActiveFile;
            m_nodes = new ECXDataTreeNodeCollection(this);
            }

        public bool IsInActiveFile
            {
            get { return m_isInActiveFile; }
            }

        /// <summary>
        /// Only the active file's templates may be changed; library entries are read-only.
        /// </summary>
        public bool IsReadOnly
            {
            get { return !m_isInActiveFile; }
            }

        /// <summary>
        /// No native file is open here, so the pointer is null.
        /// </summary>
        public unsafe Bentley.DgnFile* DgnFileP
            {
            get { return null; }
            }

        public String DgnFileName
            {
            get { return m_dgnFileName; }
            }

        public ECXDataTree ParentTree
            {
            get { return m_parentTree; }
            }

        public ECXDataTreeNodeCollection Nodes
            {
            get { return m_nodes; }
            }

        public int GetNodeCount(bool includeSubTrees)
            {
            return m_nodes.GetNodeCount(includeSubTrees);
            }
        }
    }

/*
 * Builds a DesignLinks link tree for the active design file, and all of the work happens in the
 * constructor. The constructor makes a folder branch as the root and puts a leaf for the active
 * file under it, using the file link from CreateActiveFileLink. If a folder-only tree is
 * available, it also adds a second folder branch that takes over that tree's top-level children.
 * The LinkTree property exposes the finished tree.
 */
using System;
using Bentley.DesignLinks;
using Bentley.DesignLinks.Adapter;
using Bentley.Internal.MicroStation;

namespace ModelManager
{
    partial class ModelManagerLinkTreeCreator
    {
        LinkTree m_linkTree;

        #region to construct a document link for the active dgn
        /// <summary>
        /// Creates a file link and gives it a moniker string. The moniker is resolved from the
        /// active file name, its directory and "MS_RFDIR", then disposed once its string has been
        /// read.
        /// </summary>
        static IFileLink CreateActiveFileLink()
        {
            ILinkManager manager = DesignLinks.GetManager();
            IFileLink currentFileLink = manager.CreateLink(DesignLinks.LINK_TYPEKEY_File).GetLink() as IFileLink;

            MSDocumentManager docManager = MSDocumentManager.GetInstance();

            //Moniker references need to take into account the path of what
            //currently loaded if the file has no directory or certain models
            //may not load
            MSDocumentMoniker moniker = docManager.MonikerFromFileName(ActiveFileName,
                                                       System.IO.Path.GetDirectoryName(ActiveFileName),
                                                       "MS_RFDIR");
            currentFileLink.SetMonikerString(moniker.GetMonikerString());

            if (null!=moniker)
            {
               moniker.Dispose();    
            }
            
            return currentFileLink;
        }
        #endregion

        /// <summary>
        /// Builds the tree in a fixed order: the root folder branch first, then the active-file
        /// leaf, then the optional virtual-folder branch. The later nodes pass the root as their
        /// parent, so the root must exist before them.
        /// </summary>
        public ModelManagerLinkTreeCreator()
        {
            m_linkTree = null;
          
            ILinkManager manager = DesignLinks.GetManager();
            ILinkHandler handler;
            ILinkSet linkSet;
            IFileLink currentFileLink = CreateActiveFileLink();
            handler = manager.CreateLinkSet(DesignLinks.LINKSET_TYPEKEY_Folder);
            linkSet = handler.GetLinkSet();

           // Link tree will be shared among all Active models.
               
            m_linkTree = new LinkTree((LinkTreeKey)1,
                                        ModelManager.Module1.GetResourceString(73),
                                        ActiveFileName);

            // The root branch has no parent and is set as the tree's root. The leaf at the next
            // step and any virtual-folder branch hang directly under it.
            ILinkTreeBranch root = m_linkTree.CreateBranch(linkSet, handler.GetHandler(), null);            
            m_linkTree.SetRoot(root);

            // The leaf uses the handler of the file link's own tree node. Its display name comes
            // from resource string 72, formatted with the file name only, without its directory.
            ILinkTreeNode child = m_linkTree.CreateLeaf(currentFileLink, currentFileLink.GetTreeNode().GetHandler(), root);
            System.String currentFileName = System.String.Format(
                                ModelManager.Module1.GetResourceString(72),                               
                                System.IO.Path.GetFileName(ActiveFileName));
            child.SetName(currentFileName);


            // append optional standard virtual folders - templates etc.
            ILinkTree linkTree = ModelManager.Module1.CreateFolderOnlyLinkTree();
            // When no folder-only tree comes back, the finished tree holds just the root and the
            // active-file leaf.
            if (null != linkTree)
            {
                ILinkHandler tree_root_handler = manager.CreateLinkSet(DesignLinks.LINKSET_TYPEKEY_Folder);

                ILinkTreeBranch tree_root_node = linkTree.GetRoot();

                // This branch gets a new folder link set rather than reusing the other tree's
                // root. Its name is resource string 71, formatted with the other tree's name.
                ILinkTreeBranch node = m_linkTree.CreateBranch(tree_root_handler.GetLinkSet(), tree_root_handler.GetHandler(), root);
                System.String nodeName = System.String.Format(
                                    ModelManager.Module1.GetResourceString(71),
                                    linkTree.GetName());

                node.SetName(nodeName);

                // Only the children of the other tree's root are attached, not the root itself.
                // They keep their order: for example, three children land at indices 0, 1 and 2 of
                // the new branch.
                int childCount = tree_root_node.GetChildCount();
                for (int i = 0; i < childCount; i++)
                {
                    node.AddChild(tree_root_node.GetChild(i), i);
                }
            }
        }

        // Pointer to DesignLinks tree object.
        public Bentley.DesignLinks.ILinkTree LinkTree { get { return m_linkTree; } }
    }
}

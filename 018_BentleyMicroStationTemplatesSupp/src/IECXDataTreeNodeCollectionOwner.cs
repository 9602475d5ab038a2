using System;
using System.Windows.Forms;

namespace Bentley.MicroStation.Templates.Support
    {
    /// <summary>
    /// abstract the information needed by ECXDataTreeNodeCollection objects to service
    /// requests on ECXDataTreeNode objects.
    /// </summary>
    public interface IECXDataTreeNodeCollectionOwner
        {
        #region properties
        /// <summary>
        /// True if the owner is the active design file.
        /// </summary>
        bool IsInActiveFile
            {
            // Reported by the owner rather than worked out by the collection, so each owner
            // decides what counts as the active file.
            get;
            }

        /// <summary>
        /// True if the owner is read-only, False otherwise
        /// </summary>
        bool IsReadOnly
            {
            // Collections serve requests through this owner, so this flag applies to every node it
            // holds.
            get;
            }

        /// <summary>
        /// Open dgn file that owns all the template instances
        /// </summary>
        unsafe Bentley.DgnFile* DgnFileP
            {
            // This is a raw unmanaged pointer, so it is only usable while the owning file stays
            // open and must be read in an unsafe context.
            get;
            }

        /// <summary>
        /// Name of the DgnFile that owns all the template instances
        /// </summary>
        String DgnFileName
            {
            // Gives the owning file's name without dereferencing DgnFileP.
            get;
            }

        /// <summary>
        /// ECXDataTree that owns this Node list, will be used by inheritors to get tree specific color information
        /// </summary>
        ECXDataTree ParentTree
            {
            // Inheritors read tree-specific colour information through this tree.
            get;
            }

        /// <summary>
        /// returns the TreeNodeCollection object
        /// </summary>
        ECXDataTreeNodeCollection Nodes
            {
            // This is the collection that GetNodeCount walks.
            get;
            }
        #endregion
        #region methods
        /// <summary>
        /// recursively count the number of sub-trees and nodes contained in this node collection object
        /// </summary>
        /// <param name="includeSubTrees"> indicates if counting of sub trees should include subtree nodes
        /// in its count, or just the lowest level nodes
        /// </param>
        /// <returns>the count of contained tree nodes</returns>
        int GetNodeCount(bool includeSubTrees);
        #endregion
        }
    }

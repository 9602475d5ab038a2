using System;
using Bentley.General;
using Bentley.MicroStation.Templates.Support;

namespace Bentley.TaskNavigation.TaskCombo
{
    /// <summary>
    /// Singleton SessionLevel Application used by all dropdowns created via MLibAddInCreateDropDown.
    /// </summary>
    public sealed class TaskCombo : LongLivedMarshalByRefObject
    {
        #region Members
        /// <summary>
        /// Dropdown dialog stored on the singleton and exposed through the static Dialog property.
        /// </summary>
        private TaskComboDialog m_TaskComboDialog;
        /// <summary>
        /// Backing field for Instance. It is internal, so code in the same assembly can read or
        /// replace it directly.
        /// </summary>
        internal static TaskCombo s_TaskCombo;
        #endregion
        #region Properties

        /// <summary>
        /// Static accessor to the dialog created by the dropdown DNMCOUTIL MicroStation change. Logically a dropdown
        /// can only have 1 dialog. However, the the TaskComboGridControl that embeds in the dialog is going to be
        /// usable for additional Tool Selection purposes as a general FrameworkController. We will actuall need
        /// multiple instances of this class. For that purpose, we're going to instead use a non-static accessor for
        /// storing the dropdown dialog rather than this static helper.
        /// </summary>
        public static TaskComboDialog Dialog
        {
            // Both accessors go through Instance, so touching Dialog creates the singleton if it
            // does not exist yet.
            get { return TaskCombo.Instance.m_TaskComboDialog; }
            set { TaskCombo.Instance.m_TaskComboDialog = value; }
        }
        
        private string m_dialogRootPath;

        /// <summary>
        /// The C:\Foo\Bar parts of "C:\Foo\Bar\BazTask", useful for getting the direct children of the path when used with
        /// the non-TaskTool DataTree.
        /// </summary>
        public string DialogRootPath
        {
            get { return m_dialogRootPath; }
            set { m_dialogRootPath = value; }
        }

        /// <summary>
        /// The raw node collection is saved as a member so that it can be cleared in the TaskBar
        /// in a new procedure.  This fixes a crash that was seemingly related to side effects
        /// of the TaskNavigation crash workarounds.  We need a clear seemless way for an unmanaged
        /// caller to clear the raw node data so that the child references will not be usable when
        /// the TemplateExtensionManager is disposed of.
        /// </summary>
        /// <remarks>
        /// TR# 366649 for full details.
        /// </remarks>
        private ECXDataTreeNodeCollection m_rawNodeCollection;
        /// <summary>
        /// Clears the cached collection so that the next DataTreeNodeCollection read resolves it
        /// again. Once cleared, the old nodes are no longer reachable through this object.
        /// </summary>
        public void ClearDataTreeNodeCollection()
        {
            m_rawNodeCollection = null;
        }

        /// <summary>
        /// Given a dialog root path like "C:\Foo\Bar\BazTask", we can show a grid containing the
        /// immediate children of that node if we use a ECXDataTreeNodeCollection rather than a
        /// ECXDataTree (TaskDataTree) set as the source of
        /// the grid. This is preferred to being rebased at [ROOT / TemplateExtensionManager.Instance]
        /// every time since the popup dialog has a separate user experience and a separate developer
        /// experience. We don't want to mix the 2, that's the whole point of the separate dropdown
        /// object!
        /// </summary>
        public ECXDataTreeNodeCollection DataTreeNodeCollection
        {
            get
            {
                // A cached collection is returned as is until ClearDataTreeNodeCollection runs. A
                // change to DialogRootPath on its own does not refresh it.
                if (m_rawNodeCollection != null)
                {
                    return m_rawNodeCollection;
                }
                else
                {
                    ECXDataTreeNodeCollection nodeCollection = null;
                    // Leading backslashes are stripped. A path made only of backslashes counts as
                    // empty and falls through to the merged task tree.
                    if (!string.IsNullOrEmpty(DialogRootPath) && !string.IsNullOrEmpty(DialogRootPath.TrimStart('\\')))
                    {
                        // This dropdown node * absolutely needs * the XML studio DataTreeNode, this is wrapped
                        // rather than cached. By searching the child from Manager.TaskDataTree rather
                        // than Manager.TaskDataTree, we ensure that the child folder is considered a part of the whole
                        // document rather than the runtime merged view.          
                        ECXDataTreeNode node = TemplateExtensionManager.TaskDataTree.FindNodeByPath(DialogRootPath.TrimStart('\\'), null);
                        // If the path is not found, null is returned and nothing is cached, so the
                        // next read tries the lookup again.
                        if (node == null)
                        {
                            return null;
                        }
                        // The cache holds the immediate children of the found node, that is, its
                        // own Nodes.
                        m_rawNodeCollection = node.Nodes; 
                    }
                    else
                    {
                        // We are saving this value if it is from the unmerged data until the next
                        // call to ClearDataTreeNodeCollection().  This fixes a crash when concurrent
                        // dropdowns were being used with the TaskTool reorganization so that the 
                        // last thread to request an update of the dropdown wasn't able to finish.
                        //
                        nodeCollection = TemplateExtensionManager.Instance.MergedTaskTreeNodeCollection;
                        // The merged collection is cached as well, so later reads return it until
                        // it is cleared.
                        m_rawNodeCollection = nodeCollection;
                    }
                    return m_rawNodeCollection;
                }
            }
        }
        #endregion
        #region Instance Singleton

        /// <summary>
        /// TaskCombo singleton.
        /// </summary>
        public static TaskCombo Instance
        {
            // Lazy creation without locking. Two threads reading Instance for the first time at
            // the same moment could each create their own instance.
            get
            {
                if (s_TaskCombo == null)
                    s_TaskCombo = new TaskCombo();
                return s_TaskCombo;
            }
        }
        #endregion
    }

    /// <summary>
    /// EventArgs for when the PopupMenuRequestedEvent is fired by us, possibly turned around to fire it by MFC NMC_TB_POPUP
    /// NMC_TB_POPUP is a virtualized call for .NET events - we redirect it to fire onSetRenderTemplateEvent
    /// </summary>
    public sealed class PopupMenuRequestedEventArgs : System.EventArgs
    {
        /// <summary>
        /// Popup location set once in the constructor and exposed read-only.
        /// </summary>
        private System.Drawing.Point m_popupLocation;

        /// <summary>
        /// The point in DesktopSpace where we have been requested to display a context popup for our control.
        /// </summary>
        /// <remarks>
        /// Typical usage is
        /// ContextMenuStrip mnuPopupMenu...
        /// mnuPopupMenu.Items.Add("Foo", null, ...)
        /// mnuPopupMenu.Show(new System.Drawing.Point(21, 12), popupLocation);
        /// </remarks>
        public System.Drawing.Point PopupLocation
        {
            get{ return m_popupLocation; }
        }

        /// <summary>
        /// Construct one with a particular value. Shouldn't be used with empty arguments since the event would be
        /// redundant with NMC_TB_POPUP in MFC in that instance!
        /// </summary>
        /// <param name="popupLocation"></param>
        public PopupMenuRequestedEventArgs(System.Drawing.Point popupLocation)
        {
            // Point is a value type, so the stored location is a copy of the argument.
            m_popupLocation = popupLocation;
        }
    }   //  class PopupMenuRequestedEventArgs   
}

namespace Bentley.TaskNavigation
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Bentley.UI.Controls.WinForms;

    #region TabHistoryEntry
    /// <summary>
    /// Represents an history entry in a navigation tab
    /// </summary>
    internal sealed class TabHistoryEntry: Bentley.UI.Controls.WinForms.HistoryTab.HistoryEntry
    {
#region Data
        private TaskDataWrapperNode m_taskDataNode;
#endregion // Data

#region Properties

        /// <summary>
        /// Gets or sets TaskData ItemType selected in this entry
        /// </summary>
        public TaskDataWrapperNode TaskDataNode
        {
            get
            {
                return m_taskDataNode;
            }
            set
            {
                m_taskDataNode = value;
            }
        }

#endregion // Properties

#region Public methods
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="taskDataNode">TaskData node of this entry in the history</param>
        /// <param name="showPopupMenuIndicator">True to display a small arrow next to the icon to give 
        /// the hint that it as an associated contextual menu</param>
        public TabHistoryEntry(TaskDataWrapperNode taskDataNode, bool showPopupMenuIndicator) : 
            base(taskDataNode.DisplayText, taskDataNode.ShouldHideIcon ? null : (Image) taskDataNode.GetIcon(new Size(16, 16)), showPopupMenuIndicator)
        {
            // The base constructor receives only the text and icon, so the node is kept here for
            // callers that need to get back from the entry to its task data.
            m_taskDataNode = taskDataNode;
        }

    #endregion // Public methods
    }
    #endregion // TabHistoryEntry

    #region HistoryEntry
    /// <summary>
    /// Represents an history entry in the content navigation history
    /// </summary>
    internal sealed class HistoryEntry
    {
        #region Data
        private TaskDataWrapperNode m_tabRoot;
        private TaskDataWrapperNode m_contentRoot;
        #endregion // Data

        #region Properties
        /// <summary>
        /// Gets or sets the tab TaskData selected before navigating to the current content TaskData
        /// </summary>
        public TaskDataWrapperNode TabRoot
        {
            get
            {
                return m_tabRoot;
            }
            set
            {
                m_tabRoot = value;
            }
        }
        /// <summary>
        /// Gets or sets the content TaskData
        /// </summary>
        public TaskDataWrapperNode ContentRoot
        {
            get
            {
                return m_contentRoot;
            }
            set
            {
                m_contentRoot = value;
            }
        }
        #endregion // Properties

        #region Public methods
        /// <summary>
        /// Initializes an instance of HistoryEntry
        /// </summary>
        /// <param name="tabRoot">Current tab TaskData at the time content was navigated to from it</param>
        /// <param name="contentRoot">Content TaskData being navigated to</param>
        public HistoryEntry(TaskDataWrapperNode tabRoot, TaskDataWrapperNode contentRoot)
        {
            m_tabRoot = tabRoot;
            m_contentRoot = contentRoot;
        }

        /// <summary>
        /// String representation of the object used when dumping the task data tree
        /// </summary>
        /// <returns>String representation of the object used when dumping the task data tree</returns>
        public override string ToString()
        {
            // Either root may be null, and each is shown as NULL so the dump never dereferences a
            // missing node.
            return string.Format("Content Root = {0:g} (Tab Root = {1:g})", m_contentRoot == null ? "NULL" : m_contentRoot.ToString(), m_tabRoot == null ? "NULL" : m_tabRoot.ToString());
        }
        #endregion // Public methods
    }
    #endregion // HistoryEntry

    #region TaskDataNodeTreeView
    /// <summary>
    /// Represents a tree view with task data
    /// </summary>
    internal sealed class TaskDataNodeTreeView: TreeView
    {
#region Public methods
        /// <summary>
        /// Constructor
        /// </summary>
        public TaskDataNodeTreeView(): base()
        {
            // With OwnerDrawText only the text area raises OnDrawNode, and the icon is painted
            // separately in OnDrawNode below.
            DrawMode = TreeViewDrawMode.OwnerDrawText;
        }
#endregion // Public methods

#region Overrides
        /// <summary>
        /// Called when a task data node is to be drawn
        /// </summary>
        /// <param name="args">Arguments describing what node is to be drawn</param>
        protected override void OnDrawNode(DrawTreeNodeEventArgs args)
        {
            base.OnDrawNode(args);
            // This lets the tree view draw the node text itself. The override adds only the icon.
            args.DrawDefault = true;
            // Nodes whose Tag is not a TaskDataWrapperNode are drawn with the default text only.
            TaskDataWrapperNode taskDataNode = args.Node.Tag as TaskDataWrapperNode;

            // This is not a node that contains task data, so get out gracefully.
            if(taskDataNode == null)
            {
                return;
            }

            Bitmap icon = taskDataNode.GetIcon(new Size(16, 16));

            // This task data node does not have an icon, so get out gracefully.
            if(icon == null)
            {
                return;
            }

            // The icon is placed 16 pixels to the left of the text bounds to match its 16-pixel
            // width. For example, text starting at x = 40 puts the icon at x = 24, in the space in
            // front of the label.
            Point pt = args.Bounds.Location;
            pt.X -= 16;
            // The our icon at the appropriate location in front of the node's text.
            args.Graphics.DrawImage(icon, pt);
        }
#endregion // Overrides
    }
    #endregion // TaskDataNodeTreeView
}

using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Bentley.DesignLinks;
using Bentley.UI.Controls.WinForms;

namespace Bentley.DesignExplorer.ElementExplorer
{
    /// <summary>
    /// Shows Design Links in a tree, allows clipboard target.
    /// </summary>
    public class DgnLinkTreeProvider : AbstractTreeProvider, IDisplayForeColorHandler, ISelectionEnabledHandler, IClipboardTargetHandler
    {
        ILinkTree m_linkTree;
        bool m_colorizeInvalidNodes;
        bool m_colorizeProxyNodes;
        bool m_hideLeafNodes;
        bool m_disableUnqualifiedNodes;
        bool m_allowModify;
        bool m_showProgress;

        //--------------------------------------------------------------------------------------------
        //! Constructor
        //--------------------------------------------------------------------------------------------
        public DgnLinkTreeProvider (object applicationIn, string nameIn, IStringLocalizer stringLocalizerIn, ILinkTree linkTreeIn):
            base(applicationIn, nameIn, stringLocalizerIn)
        {
            try
            {
                m_linkTree = linkTreeIn;
                // Progress display is off until a caller turns it on.
                ShowProgress = false;
            }
            catch
            {
                base.Dispose (true);
                throw;
            }
        }

        #region NavigatorTree IProvider Implementation

        //-------------------------------------------------------------------------------------
        //! Gets/sets the link tree to view in the Navigator Tree.
        //-------------------------------------------------------------------------------------
        public ILinkTree LinkTree
        {
            get
            {
                return m_linkTree;
            }
            set
            {
                // Setting the same tree again does not trigger a reload.
                if (m_linkTree == value)
                {
                    return;
                }
                m_linkTree = value;
                ScheduleReload ();
            }
        }

        //-------------------------------------------------------------------------------------
        // @description If true, nodes representing invalid design links will be colorized.
        //-------------------------------------------------------------------------------------
        public bool ColorizeInvalidNodes
        {
          get { return m_colorizeInvalidNodes; }
          set { m_colorizeInvalidNodes = value; }
        }

        //-------------------------------------------------------------------------------------
        // @description If true, nodes representing proxy design links will be colorized.
        //-------------------------------------------------------------------------------------
        public bool ColorizeProxyNodes
        {
            get { return m_colorizeProxyNodes; }
            set { m_colorizeProxyNodes = value; }
        }

        //-------------------------------------------------------------------------------------
        // @description To reduce clutter, some applications wish not to show the child node for
        //              single-child expandable nodes.  In this case HideLeafNodes will be true.
        //-------------------------------------------------------------------------------------
        public bool HideLeafNodes
        {
            get { return m_hideLeafNodes; }
            set { m_hideLeafNodes = value; }
        }

        
        /// <summary>
        /// Unqualified nodes should be disabled to prevent select commands from generating errors.
        /// </summary>
        public bool DisableUnqualifiedNodes
        {
            get { return m_disableUnqualifiedNodes; }
            set { m_disableUnqualifiedNodes = value; }
        }

        //-------------------------------------------------------------------------------------
        // @description If true, nodes should be allowed to be modified.  This includes for
        //              example rename and drag and drop.
        //-------------------------------------------------------------------------------------
        public bool AllowModify
        {
            get { return m_allowModify; }
            set { m_allowModify = value; }
        }

        //-------------------------------------------------------------------------------------
        // @description If true, progress should be shown during a reload operation.
        //-------------------------------------------------------------------------------------
        public bool ShowProgress
        {
            get { return m_showProgress; }
            set { m_showProgress = value; }
        }
        #endregion


        #region Color



        public bool IsProxyNode(NavigatorNode nodeIn)
        {
            NavDgnLinkNode dgnLinkNode = nodeIn.DomainAdapter  as NavDgnLinkNode;
            if (null == dgnLinkNode)
            {
                return false;
            }
            return dgnLinkNode.IsProxyNode();
        }

        //--------------------------------------------------------------------------------------------
        // @description Returns whether the node is allowed to have children.
        // @param nodeIn IN Navigator Tree Node to determine if it is allowed to have children.
        //--------------------------------------------------------------------------------
        public override bool DoesAllowChildren (NavigatorNode nodeIn)
        {
            return true;
        }

          //--------------------------------------------------------------------------------------------
          // @description Gets the color to display the node in. 
          // @note   Depending on where the link is coming from, resulting foreground color could vary.
          //--------------------------------------------------------------------------------
          public virtual Color GetForegroundColor (NavigatorNode nodeIn)
          {
            NavDgnLinkNode dgnLinkNode = nodeIn.DomainAdapter  as NavDgnLinkNode;
            if (null == dgnLinkNode)
            {
              return SystemColors.ControlText;
            }
            ILinkTreeNode linkTreeNode = nodeIn.DomainObject as ILinkTreeNode;
            if (null == linkTreeNode)
            {
              return SystemColors.ControlText;
            }
            // Only leaves are checked, and only when unqualified nodes are disabled; a leaf whose
            // target is not fully qualified is drawn gray.
            if (DisableUnqualifiedNodes)
            {
                ILinkTreeLeaf linkTreeLeaf = linkTreeNode as ILinkTreeLeaf;
                if (null != linkTreeLeaf)
                {
                  string fullyQualifiedPath = null;
                  if (!linkTreeLeaf.GetLink().IsTargetFullyQualified(ref fullyQualifiedPath))
                  {
                    return Color.Gray;
                  }
                }
            }
            // The link node chooses the color, using the two colorize flags.
            return dgnLinkNode.GetColor(ColorizeInvalidNodes, ColorizeProxyNodes);
          }

        //--------------------------------------------------------------------------------------------
        // @description Returns whether a node is active or can be clicked on in the tree.
        // @param nodeIn IN Domain navigator node to determine if it is active.
        //--------------------------------------------------------------------------------
        public virtual bool IsSelectionEnabled (NavigatorNode nodeIn)
        {
            // When the check is off, or the node is not a link leaf with a link, the node stays
            // selectable.
            if (!DisableUnqualifiedNodes)
            {
                return true;
            }
            NavDgnLinkLeaf linkLeaf = nodeIn.DomainAdapter as NavDgnLinkLeaf;
            if (null == linkLeaf)
            {
                return true;
            }
            ILinkTreeLeaf treeLeaf = linkLeaf.TreeLeaf;
            if (null == treeLeaf)
            {
                return true;
            }
            ILink link = treeLeaf.GetLink();
            if (null == link)
            {
                return true;
            }
            string fullyQualifiedPath = null;
            // The qualified path that comes back is not used; only the yes or no answer matters.
            return link.IsTargetFullyQualified(ref fullyQualifiedPath);
        }

        #endregion
        public override NavigatorNode CreateRoot ()
        {
            NavDgnLinkHeader dgnLinkHeader = new NavDgnLinkHeader (m_linkTree);
            return new NavigatorNode (this, dgnLinkHeader);
        }

        public override void RegisterNode (NavigatorNode nodeIn)
        {
        }

        public override void DeregisterNode (NavigatorNode nodeIn)
        {
        }

        #region Clipboard Target Implementation

        //--------------------------------------------------------------------------------------------
        // @description Evaluates what drop positions can accept the provided data object.
        // @param dataObjectIn          IN Contains the data being dragged. 
        //--------------------------------------------------------------------------------
        public virtual DataObjectAcceptLocation CanAcceptDataObject(NavigatorTree treeIn, NavigatorNode nodeIn, IDataObject dataObjectIn, double acceptPositionIn, DataObjectAcceptEffect effect)
        {
            // A drop onto empty space is accepted only for a design links list, and lands before
            // or after depending on whether the position is in the first or second half.
            if (null == nodeIn)
            {
                if (!Bentley.Internal.MicroStation.DragDrop.IsCustomFormatAvailable (dataObjectIn, "MicroStation Design Links List"))
                {
                    // Zero means the drop cannot land anywhere.
                    return 0;
                }
                
                if (acceptPositionIn < 0.5)
                {
                    return DataObjectAcceptLocation.Before;
                }
                else
                {
                    return DataObjectAcceptLocation.After;
                }
            }
            // Drops on a node are passed to the node's own adapter; adapters that are not drop
            // targets refuse the drop.
            IClipboardTargetHandler clipboardTarget = nodeIn.DomainAdapter as IClipboardTargetHandler;
            if (null == clipboardTarget)
            {
                return 0;
            }
            return clipboardTarget.CanAcceptDataObject(treeIn, nodeIn, dataObjectIn, acceptPositionIn, effect);
        }
        //--------------------------------------------------------------------------------------------
        // @description Accepts the data into the provided treeview node.
        // @param  dataObjectIn      IN Contains the data being dragged.  
        // @param acceptLocationIn   IN Whether to drop data before or after the treeview node.  
        // @param dragdropEffect     IN How the data is to be dropped. 
        //--------------------------------------------------------------------------------
        public virtual int AcceptData (NavigatorTree treeIn, NavigatorNode nodeIn, IDataObject dataObjectIn, DataObjectAcceptLocation acceptLocationIn, DataObjectAcceptEffect effect)
        {
            if (null == nodeIn)
            {
                // 32768 is the status this file returns for failure; success elsewhere here is 0.
                return 32768;
            }
            IClipboardTargetHandler clipboardTarget = nodeIn.DomainAdapter as IClipboardTargetHandler;
            if (null != clipboardTarget)
            {
                return clipboardTarget.AcceptData (treeIn, nodeIn, dataObjectIn, acceptLocationIn, effect);
            }
            return 32768;
        }

        #endregion
    }
}

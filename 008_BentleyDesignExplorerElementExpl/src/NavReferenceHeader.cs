using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.UI.Controls.WinForms;
using Bentley.Internal.MicroStation;
using Bentley.Geometry;
using Bentley.Designlinks.References;
using Bentley.Designlinks.ElementView;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Ustn;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    /// <summary>
    /// Navigator node handler implementation for ElementExplorer reference header.
    /// </summary>
    public partial class NavReferenceHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler, IActionGenerator
        {
        public static string REFERENCE_DIALOG_ACTION = "ReferenceDialog";

        /// <summary>
        /// Exposed through ModelHandle, and dereferenced in GetActionList without a null check.
        /// </summary>
        private ModelHandle m_modelHandle;
        /// <summary>
        /// Gets the model handle of this header.
        /// </summary>
        public ModelHandle ModelHandle
            {
            get { return m_modelHandle; }
            } // End ModelHandle property getter

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="m_modelHandle">Model handle</param>
        public NavReferenceHeader(ModelHandle m_modelHandle)
            {
            // The parameter has the same name as the field, so this. is needed to assign the
            // field.
            this.m_modelHandle = m_modelHandle;
            }// End constructor

        /* INavigatorProvider method implementations */

        /// <summary>
        /// Determine if specified node is able to have children
        /// </summary>
        /// <param name="nodeIn">Navigator node to test</param>
        /// <returns>True if node can have children</returns>
        public virtual bool CanHaveChildren(NavigatorNode nodeIn)
            {
            return true;
            } // End CanHaveChildren method

        /// <summary>
        /// Get the children for the specified navigator node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get children for</param>
        /// <param name="typeIn">Children type</param>
        /// <returns>List of child navigator nodes</returns>
        public virtual List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
            {
            List<NavigatorNode> childNodeArray = new List<NavigatorNode>();
            // The list is rebuilt on each expand. FillChildren appends to it, starting at level 0.
            FillChildren(childNodeArray, nodeIn, 0);
            return childNodeArray;
            } // End GetChildren method

        /// <summary>
        /// Get the display name of the specified navigator node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get name for.</param>
        /// <returns>Display name of specified node</returns>
        public virtual string GetName(NavigatorNode nodeIn)
            {
            // There is no null check on nodeIn, so the label is returned even for a null node.
            return ElementExplorer.Get().GetLocalizedString("NODE_NAME_ReferenceHeaderName");
            } // End GetName method

        /// <summary>
        /// Get an image index for this node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get image for</param>
        /// <param name="imageTypeIn">Type of image to get</param>
        /// <returns>Image index</returns>
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
            {
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "Reference");
            } // End GetImageIndex method

        /* IActionGenerator method implementations */

        /// <summary>
        /// Generate a list of actions for the specified navigator node
        /// </summary>
        /// <param name="nodeIn">Navigator node to generate actions for</param>
        /// <param name="actionListOut">List of actions</param>
        /// <returns>Status code, 0 for success</returns>
        public virtual unsafe int GetActionList(NavigatorNode nodeIn, List<Action> actionListOut)
            {
            ElementExplorer.Get();

            // Manage is always added first and is the double-click action.
            Action tmpAction = new KeyinMenuAction("Reference_ACTION_Manage", "ACTION_Manage", "ReferenceDialog", "DIALOG REFERENCE TOGGLE", Action.ACTION_GROUP_1, 1, this);
            tmpAction.IsDoubleClickAction = true;
            actionListOut.Add(tmpAction);

            // m_modelHandle must be non-null here. This header reads DgnModelRefPtr, while the
            // raster and point cloud headers read DgnModelRefIntPtr.
            if (!NativeMethods.mdlReference_attachmentsAllowed((DgnModelRef*)m_modelHandle.LightWeightModelReference.DgnModelRefPtr))
                {
                return 0;
                }

            // Unlike the raster and point cloud headers, there is no read-only check: these
            // actions appear whenever attachments are allowed.
            actionListOut.Add(new KeyinMenuAction("Reference_ACTION_Attach", "ACTION_Attach", "AttachReference", "REFERENCE ATTACH", Action.ACTION_GROUP_2, 1, this));
            actionListOut.Add(new KeyinMenuAction("Reference_ACTION_DetachAll", "ACTION_DetachAll", "DetachAll", "REFERENCE DETACH ALL", Action.ACTION_GROUP_2, 2, this));
            // Orders 1 to 3 fix the menu sequence as Attach, Detach All, Reload All.
            actionListOut.Add(new KeyinMenuAction("Reference_ACTION_ReloadAll", "ACTION_ReloadAll", "ReloadAll", "REFERENCE RELOAD ALL", Action.ACTION_GROUP_2, 3, this));

            return 0;
            } // End GetActionList method
        } // End NavReferenceHeader class
    } // End ElementExplorer namespace

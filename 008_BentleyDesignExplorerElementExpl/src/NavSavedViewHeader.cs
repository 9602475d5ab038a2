using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.MicroStation;
using Bentley.UI.Controls.WinForms;
using Bentley.Designlinks.DgnView;
using Bentley.Designlinks.ElementView;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Ustn;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    /// <summary>
    /// Navigator node handler implementation for ElementExplorer saved view header.
    /// </summary>
    public partial class NavSavedViewHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler, IActionGenerator
        {
        public static string SAVED_VIEW_CREATE_ACTION = "SavedViewCreate";
        public static string SAVED_VIEW_DIALOG_ACTION = "SavedViewDialog";
        public static string SAVED_VIEW_IMPORT_ACTION = "SavedViewImport"; 

        /// <summary>
        /// Used only while FillAllFromFile is false; otherwise GetModelRef ignores it.
        /// </summary>
        private unsafe DgnModelRef* m_modelRef;
        /// <summary>
        /// When true, children and actions follow the active model instead of the model given to
        /// the constructor.
        /// </summary>
        private bool m_fillAllFromFile;

        /// <summary>
        /// Gets the model reference.
        /// </summary>
        /// <returns>The model reference.</returns>
        private unsafe DgnModelRef* GetModelRef()
            {
            // Evaluated on every call, so in fill-all mode the header tracks whichever model is
            // active at that moment.
            return m_fillAllFromFile ? NativeMethods.mdlModelRef_getActive() : m_modelRef;
            } // End GetModelRef method

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="modelRefIn">Model reference</param>
        public unsafe NavSavedViewHeader(DgnModelRef* modelRefIn)
            {
            m_modelRef = modelRefIn;
            m_fillAllFromFile = false;
            }// End constructor

        /// <summary>
        /// Gets or sets whether to filter by all views, or just get the children of the provider's model reference
        /// </summary>
        public bool FillAllFromFile
            {
            set { m_fillAllFromFile = value; }
            get { return m_fillAllFromFile; }
            } // End FillAllFromFile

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
        public virtual unsafe List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
            {
            // A null model ref gives null, not an empty list.
            if (IntPtr.Zero == (IntPtr)GetModelRef())
                {
                return null;
                }

            // Needed only to decide whether the model's file is an overlay.
            DgnFile* fileObj = NativeMethods.mdlModelRef_getDgnFile(GetModelRef());

            List<NavigatorNode> childNodeArray = new List<NavigatorNode>();

            // For an overlay file, the reviewed root model's views are listed first, then the
            // overlay model's own views, all in one list.
            if (0 != NativeMethods.dgnFileObj_isOverlay(fileObj))
                {
                DgnModelRef* rootModel = ElementExplorer.GetReviewedModel(GetModelRef());
                // If the reviewed root model cannot be resolved, null is returned and the overlay
                // model's own views are not listed either.
                if (IntPtr.Zero == (IntPtr)rootModel)
                    {
                    return null;
                    }

                FillChildren(childNodeArray, rootModel, nodeIn, 0);
                FillChildren(childNodeArray, GetModelRef(), nodeIn, 0);
                }
            else
                {
                FillChildren(childNodeArray, GetModelRef(), nodeIn, 0);
                }

            return childNodeArray;
            } // End GetChildren method

        /// <summary>
        /// Get the display name of the specified navigator node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get name for.</param>
        /// <returns>Display name of specified node</returns>
        public virtual string GetName(NavigatorNode nodeIn)
            {
            if (null == nodeIn)
                {
                return null;
                }

            // A fixed localized label; only a null node returns null.
            return ElementExplorer.Get().GetLocalizedString("NODE_NAME_SavedViewHeaderName");
            } // End GetName method

        /// <summary>
        /// Get an image index for this node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get image for</param>
        /// <param name="imageTypeIn">Type of image to get</param>
        /// <returns>Image index</returns>
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
            {
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "SavedView");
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

            // Manage is always offered and is the double-click action, even when the model ref is
            // null or read-only.
            Action tmpAction = new KeyinMenuAction(SAVED_VIEW_DIALOG_ACTION, "ACTION_Manage", "SavedView", "DIALOG NAMEDVIEWS TOGGLE", Action.ACTION_GROUP_1, 1, this);
            tmpAction.IsDoubleClickAction = true;
            actionListOut.Add(tmpAction);

            // Header node only applies to the active model reference
            DgnModelRef* modelRef = GetModelRef();
            // With no model ref, only Manage is offered.
            if (IntPtr.Zero == (IntPtr)modelRef)
                {
                return 0;
                }

            // Only standard model refs get the create and import actions.
            if (DgnModelRefType.Standard != NativeMethods.mdlModelRef_getType(modelRef))    // Active Model, but not design or reference
                {
                return 0;
                }

            // Create and Import are offered only outside fill-all mode and only when the model is
            // writable.
            if (!m_fillAllFromFile && (0 == NativeMethods.mdlModelRef_isReadOnly(modelRef)))
                {
                // Order 1 and 2 keep New ahead of Import within group 2.
                actionListOut.Add(new KeyinMenuAction(SAVED_VIEW_CREATE_ACTION, "ACTION_New", "New", "NAMEDVIEW CREATE", Action.ACTION_GROUP_2, 1, this));
                actionListOut.Add(new KeyinMenuAction(SAVED_VIEW_IMPORT_ACTION, "ACTION_Import", "Import", "NAMEDVIEW IMPORT", Action.ACTION_GROUP_2, 2, this));
                }

            return 0;
            } // End GetActionList method
        } // End NavSavedViewHeader class
    } // End ElementExplorer namespace

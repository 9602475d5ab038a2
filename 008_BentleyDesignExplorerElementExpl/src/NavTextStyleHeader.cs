using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Bentley.MicroStation;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Collections;
using Bentley.UI.Controls.WinForms;
using Bentley.ECObjects.Instance;
using Bentley.Designlinks.ElementView;
using Bentley.DesignExplorer.ElementExplorer;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    /// <summary>
    /// Navigator node handler implementation for ElementExplorer text style header.
    /// </summary>
    public partial class NavTextStyleHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler, IActionGenerator
        {
        /// <summary>
        /// Identifiers for this header's menu actions. Other code that matches on them must use
        /// these same strings.
        /// </summary>
        public static string TEXT_STYLE_DIALOG_ACTION = "TextStyleDialog";
        public static string TEXT_STYLE_NEW_ACTION = "TextStyleNew";
        public static string TEXT_STYLE_IMPORT_ACTION = "TextStyleImport";
        public static string TEXT_STYLE_SYNC_ACTION = "TextStyleSync";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fileObjIn">File object</param>
        public unsafe NavTextStyleHeader(DgnFile* fileObjIn)
            {
            } // End constructor

        /// <summary>
        /// Gets the IsEditable property of the model reference.
        /// </summary>
        private unsafe bool IsEditable
            {
            get
                {
                // Editability comes from the design file manager's current file object, not from
                // any particular node. A read-only file makes the header non-editable.
                return !NativeMethods.mdlDesignFileManager_isReadOnly((DgnFile*)NativeMethods.mdlDesignFileManager_getFileObject());
                } // End IsEditable property getter
            } // End IsEditable property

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
            // Add the text styles.
            List<NavigatorNode> childNodeArray = new List<NavigatorNode>();
            NavigatorNode newElementNode;
            NavTextStyle newTextStyleArgs;
            // One node is added per style, in the order GetAll returns them. When there are no
            // styles the result is an empty list, never null.
            foreach (TextStyle textStyle in TextStyle.GetAll(false))
                {
                // Each child wraps its style in NavTextStyle, whose constructor turns on
                // AutoCommitChanges for that style.
                newTextStyleArgs = new NavTextStyle(textStyle);
                newElementNode = new NavigatorNode(nodeIn.Provider, newTextStyleArgs);
                childNodeArray.Add(newElementNode);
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
            return ElementExplorer.Get().GetLocalizedString("NODE_NAME_TextStyleHeaderName");
            } // End GetName method

        /// <summary>
        /// Get an image index for this node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get image for</param>
        /// <param name="imageTypeIn">Type of image to get</param>
        /// <returns>Image index</returns>
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
            {
            // The icon is looked up by the name "TextStyle", the same key that NavTextStyle uses
            // for each child.
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "TextStyle");
            } // End GetImageIndex method
        } // End NavTextStyleHeader class
    } // End ElementExplorer namespace

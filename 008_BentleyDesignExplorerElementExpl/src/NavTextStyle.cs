using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Bentley.MicroStation;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Collections;
using Bentley.UI.Controls.WinForms;
using Bentley.ECObjects.Instance;
using Bentley.Designlinks.ElementView;
using Bentley.Properties;
using Bentley.Ustn;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    /// <summary>
    /// Navigator node handler implementation for ElementExplorer text style.
    /// </summary>
    public partial class NavTextStyle : IChildHandler, IGetNameHandler, ISetNameHandler, IDisplayImageHandler, IDisplayForeColorHandler, IPropertyGenerator, IActionGenerator
        {
        /// <summary>
        /// Identifiers for this node's menu actions. Code that matches on them must use these exact
        /// strings.
        /// </summary>
        public static string TEXT_STYLE_ACTIVATE_ACTION = "TextStyleActivate";
        public static string TEXT_STYLE_RENAME_ACTION = "TextStyleRename";
        public static string TEXT_STYLE_COPY_ACTION = "TextStyleCopy";
        public static string TEXT_STYLE_DELETE_ACTION = "TextStyleDelete";
        public static string TEXT_STYLE_UPDATE_ACTION = "TextStyleUpdate";

        /// <summary>
        /// The style shown by this node. Name, properties, editability and colour are all read from
        /// it on each call.
        /// </summary>
        protected TextStyle m_textStyle;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="textStyleIn">Text style</param>
        public NavTextStyle(TextStyle textStyleIn)
            {
            m_textStyle = textStyleIn;
            // Turned on for every style this handler wraps, including styles built only to list
            // them under the header.
            m_textStyle.AutoCommitChanges = true;
            }// End constructor

        /// <summary>
        /// Rename a text style
        /// </summary>
        /// <param name="navigatorNodesIn">Navigator nodes to act upon</param>
        /// <returns>Status code, 0 for success</returns>
        private static int TextStyleRenameAction(List<NavigatorNode> navigatorNodesIn)
            {
            // Starts in-place editing on the first node only; any other nodes passed in are
            // ignored. An empty list throws ArgumentOutOfRangeException. The method returns 0
            // without waiting for the edit to finish.
            navigatorNodesIn[0].EditName();
            return 0;
            } // End TextStyleRenameAction method

        /* Helper Method */

        /// <summary>
        /// Gets the IsEditable property of the model reference.
        /// </summary>
        private unsafe bool IsEditable
            {
            get
                {
                // The file that owns this style, which is not necessarily the active one.
                DgnFile* fileObj = (DgnFile*)m_textStyle.DgnFile.ToPointer();
                // Any nonzero result means the file is read-only, so nothing in it can be edited.
                if (0 != NativeMethods.dgnFileObj_isReadOnly(fileObj))
                    {
                    return false;
                    }

                // The style is editable only when it lives in the same file as the active model.
                // Styles from any other file are treated as read-only.
                DgnModelRef* activeModel = NativeMethods.mdlModelRef_getActive();
                return (fileObj == NativeMethods.mdlModelRef_getDgnFile(activeModel));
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
            // Text style nodes are leaves; GetChildren below returns null to match.
            return false;
            } // End CanHaveChildren method

        /// <summary>
        /// Get the children for the specified navigator node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get children for</param>
        /// <param name="typeIn">Children type</param>
        /// <returns>List of child navigator nodes</returns>
        public virtual List<NavigatorNode> GetChildren(NavigatorNode nodeIn, ChildrenType typeIn)
            {
            return null;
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

            // The style name is shown as is, not localized.
            return m_textStyle.Name;
            } // End GetName method

        /// <summary>
        /// Gets whether the provider allows the specific node to be edited.
        /// This method will only be called when NavigatorTree.AllowEdit = true
        /// The provider may update or constrain the edit criteria at this time.
        /// </summary>
        /// <param name="nodeIn">Node to test for edit ability</param>
        /// <returns>True if can rename</returns>
        public virtual bool CanBeRenamed(NavigatorNode nodeIn)
            {
            // Renaming follows the editability rule: the file must be writable and must be the
            // active model's file.
            return IsEditable;
            } // End CanBeRenamed method

        /// <summary>
        /// Get an image index for this node
        /// </summary>
        /// <param name="nodeIn">Navigator node to get image for</param>
        /// <param name="imageTypeIn">Type of image to get</param>
        /// <returns>Image index</returns>
        public virtual int GetImageIndex(NavigatorNode nodeIn, ImageType imageTypeIn)
            {
            string tmpName = "TextStyle";

            // Every text style uses the same icon, so the active one is marked by colour instead.
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), tmpName);
            } // End GetImageIndex method

        /* IPropertyGenerator method implementations */

        /// <summary>
        /// Gets the localized property list for the specified node.
        /// </summary>
        /// <param name="nodeIn">Navigator node to get property list for</param>
        /// <returns>List of either ECInstances or wrapped extended types</returns>
        public virtual ECInstanceList GetPropertyList(NavigatorNode nodeIn)
            {
            TextStyle tmpStyle = m_textStyle;
            // Returns no property list when the node wraps no style.
            if (null == tmpStyle)
                {
                return null;
                }

            return Bentley.Properties.PropertyManager.Instance.GetObjectProperties(tmpStyle);
            } // End GetPropertyList method

        /// <summary>
        /// Indicates if this node passes thru the properties of its children.
        /// If true then the children's properties will be included in the navigator's language sync for common column generation.
        /// </summary>
        /// <param name="nodeIn">Navigator node to test</param>
        /// <returns>True if the properties of the children of this node are to be passed thru</returns>
        public virtual bool PassesThruChildrenProperties(NavigatorNode nodeIn)
            {
            // False, because a leaf node has no children whose properties could be passed through.
            return false;
            } // End PassesThruChildrenProperties method

        /// <summary>
        /// Get a foreground color to use when displaying the specified navigator node
        /// </summary>
        /// <param name="nodeIn">Navigator node to test</param>
        /// <returns>Foreground color for specified node</returns>
        public virtual Color GetForegroundColor(NavigatorNode nodeIn)
            {
            // The active style is looked up again on every call, so the highlight follows changes
            // without a refresh of the node.
            TextStyle activeTextStyle = TextStyle.ActiveSetting();
            // The match is by name, not identity, so any style whose name equals the active
            // style's name is highlighted.
            if (m_textStyle.Name == activeTextStyle.Name)
                {
                // DarkCyan marks the active text style. All other styles use the system text
                // colour.
                return Color.DarkCyan;
                }

            return SystemColors.ControlText;
            } // End GetForegroundColor method
        } // End NavTextStyle class
    } // End ElementExplorer namespace

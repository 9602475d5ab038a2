/*
 * Tree adapters for tags: NavTagHeader is the group node with a fixed label and tag icon,
 * NavTagSet wraps a tag set element that can have children but offers no actions, and NavTag wraps
 * a single tag element and inherits all its behaviour from NavElement.
 */
using Bentley.UI.Controls.WinForms;
using System;
using System.Collections.Generic;

using Bentley.DesignExplorer;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.DesignExplorer.ElementExplorer
	{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
	public partial class NavTagHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler, IActionGenerator
		{
        /// <summary>
        /// Identifiers for tag dialogs and actions on the group node.
        /// </summary>
        public static string TAG_ATTACH_DIALOG_ACTION    = "TagAttachDialog";
        public static string TAG_DEFINE_DIALOG_ACTION    = "TagDefineDialog";
        public static string TAG_REVIEW_ACTION           = "TagReviewDialog";
        public static string TAG_EDIT_ACTION             = "TagEditDialog";
        public static string TAG_CHANGE_ACTION           = "TagChangeDialog";
        public static string TAG_REPORT_DIALOG_ACTION    = "TagReportDialog";
        public static string TAG_TEMPLATE_DIALOG_ACTION  = "TagTemplateDialog";

		/// <summary>
		/// This constructor neither stores nor uses fileObjIn.
		/// </summary>
		public unsafe NavTagHeader(Bentley.DgnFile* fileObjIn)
            {
             }

        /// <summary>
        /// Editable exactly when the master file is not read-only.
        /// </summary>
        private unsafe bool IsEditable
            {
            get
                {                
                return (IsDgnFileReadOnly (GetMasterDgnFile()) ? false : true);
                }
            }
        #region IChildHandler Members

        public virtual bool CanHaveChildren
            (
            NavigatorNode       nodeIn
            )
            {            
            return true;
            }
        #endregion
        #region IGetNameHandler Members
        public virtual string GetName
            (
            NavigatorNode       nodeIn
            )
            {

            // A null node gives null; otherwise the label is a fixed localized string.
            if (null == nodeIn)
                return null;

            return ElementExplorer.Get().GetLocalizedString ("NODE_NAME_TagHeaderName");
            }

        #endregion
        #region IDisplayImageHandler Members
        public virtual int GetImageIndex
            (
            NavigatorNode       nodeIn,
            ImageType           imageTypeIn
            )
            {            
            // The "Tag" icon is used for every image type.
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "Tag");            
            }
        #endregion
		}
            
	public class NavTagSet : NavElement
		{
		public NavTagSet(Element elementIn) : base (elementIn)
		{}

        #region IChildHandler members

        public override bool CanHaveChildren
            (
            NavigatorNode       nodeIn
            )
            {
            // Tag sets always report that they can have children.
            return true;
            }
        #endregion
        #region IActionGenerator members
		public override int GetActionList
		    (
		    NavigatorNode       nodeIn,
		    List<Action>        actionListOut
		    )
            {
            // Adds no actions and does not call the base, so tag sets offer none of NavElement's
            // actions.
            return SUCCESS;
            }
        #endregion
		}
            
	public class NavTag : NavElement
		{
		public NavTag(Element elementIn) : base (elementIn)
		{}
		}

    } // Bentley.DesignExplorer.ElementExplorer

/*
 * Adapters for shared cells: NavSharedCellHeader is the group node whose children are filled from
 * the shared cell definitions of a native model reference, and NavSharedCell is the abstract base
 * of the definition and instance nodes. The element-backed classes answer the "Type" property from
 * the element description and pass everything else to NavElement. Definitions are kept out of
 * selection sets and organizing and always use the normal text color, while instances always
 * report that they can have children. Both edit actions return ERROR.
 */
using Bentley.UI.Controls.WinForms;
using System;
using System.Collections.Generic;

using Bentley.MicroStation.InteropServices;

using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.DesignExplorer.ElementExplorer
	{	
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
	public partial class NavSharedCellHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler,
										IActionGenerator
		{
		/// <summary>
		/// This constructor does not use fileObjIn.
		/// </summary>
		public unsafe NavSharedCellHeader
		(
		Bentley.DgnFile*      fileObjIn
		)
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

        #region IChildHandler
		public virtual bool CanHaveChildren
		    (
		    NavigatorNode       nodeIn
            )
            {
            return true;
            }


		/// <summary>
		/// Builds a new list from the shared cell definitions of DgnModelRef, with nodeIn as the
		/// parent; typeIn is ignored.
		/// </summary>
		public virtual unsafe List<NavigatorNode> GetChildren
		    (
		    NavigatorNode       nodeIn,
		    ChildrenType        typeIn
		    )
			{
			Bentley.Ustn.DgnModelRef*			modelRef		=	DgnModelRef;
			List<NavigatorNode>	cells = new List<NavigatorNode>();

			FillSharedCellDefinitions (cells, modelRef, nodeIn);
			return cells;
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

            return ElementExplorer.Get().GetLocalizedString ("NODE_NAME_SharedCellHeaderName");
            
            }
        #endregion

        #region IDisplayImageHandler members
		public virtual int GetImageIndex
		    (
		    NavigatorNode       nodeIn,
		    ImageType           imageTypeIn
		    )
            {            
            // The same icon is used for every image type.
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "SharedCellDefinition");            
            }        
        #endregion
        #region Action Names

        /// <summary>
        /// Identifiers for shared cell actions on the group node.
        /// </summary>
        public static string SHARED_CELL_HEADER_ATTACH_FILE_ACTION  = "SharedCellHeaderAttachFile";
        public static string SHARED_CELL_HEADER_DIALOG_FILE_ACTION  = "SharedCellHeaderDialog";
        public static string SHARED_CELL_HEADER_DELETE_UNUSED_ACTION= "SharedCellHeaderDeleteUnused";

        public static string SHARED_CELL_HEADER_CLEAR_POINT_ACTION      = "SharedCellHeaderClearPoint";
        public static string SHARED_CELL_HEADER_CLEAR_PATTERN_ACTION    = "SharedCellHeaderClearPattern";
        public static string SHARED_CELL_HEADER_CLEAR_TERMINATOR_ACTION = "SharedCellHeaderClearTerminator";
        
        #endregion

    	} // NavSharedCellHeader

	abstract public partial class NavSharedCell : NavElement
		{
		protected NavSharedCell
		(
		Element      elementIn
		) : base (elementIn){}

        /// <summary>
        /// The node's adapter must be a NavSharedCell, because a failed as-cast gives null and the
        /// call then throws NullReferenceException.
        /// </summary>
        unsafe protected static void GetCellNameOfNode
            (
            sbyte*  cellNameOut,
            NavigatorNode       nodeIn
            )
            {            
            (nodeIn.DomainAdapter as NavSharedCell).GetCharCellName (cellNameOut);
            }

        #region IPropertyGenerator members
		public override string GetPropertyString (
			NavigatorNode     nodeIn,	
			string            propertyNameIn		
			)
			{
			Element         element     =   m_element;
			// Only the exact, case-sensitive name "Type" is answered from the element description.
			if (propertyNameIn.Equals ("Type")) 
				return element.Description;
			
            return base.GetPropertyString (nodeIn, propertyNameIn);
			}
        #endregion
        #region IActionGenerator members
        public override int GetActionList
            (
            NavigatorNode       nodeIn,
            List<Action>        actionArrayOut
            )
            {
			// Adds nothing of its own and returns the base list and status unchanged.
			return base.GetActionList (nodeIn, actionArrayOut);

            }
        #endregion

        #region Action Names

        /// <summary>
        /// NavSharedCellDef declares a field with the same name and value, which hides this one
        /// when it is accessed through that type.
        /// </summary>
        public static string SHARED_CELL_PLACE_ACTION       = "SharedCellPlace";
        #endregion

    	} // NavSharedCell

	public class NavSharedCellDef : NavSharedCell
		{
            #region Action Names
            
            /// <summary>
            /// Action identifiers for shared cell definitions.
            /// </summary>
            public static string SHARED_CELL_DEF_EDIT_ACTION    = "SharedCellDefEdit";
            public static string SHARED_CELL_DEF_DELETE_ACTION  = "SharedCellDefDelete";
            public static string SHARED_CELL_INSTANCE_EDIT_ACTION="SharedCellInstanceEdit";
            public static string SHARED_CELL_PLACE_ACTION       = "SharedCellPlace";

            public static string SHARED_CELL_POINT_ACTION       = "SharedCellPoint";
            public static string SHARED_CELL_PATTERN_ACTION     = "SharedCellPattern";
            public static string SHARED_CELL_TERMINATOR_ACTION  = "SharedCellTerminator";
            #endregion
		public NavSharedCellDef
		(
		Element      elementIn
        ) : base (elementIn){}


		
        /// <summary>
        /// Returns ERROR for any input and never reads the node list.
        /// </summary>
        public static int EditSharedCellDefAction

            (
            List<NavigatorNode>  navigatorNodesIn
            )
            {            
            return ERROR;
            }
        #region Overrides
        /// <summary>
        /// Definitions are excluded from selection sets and cannot be organized.
        /// </summary>
        public override bool CanBeAddedToSelectionSet()
            {
            return false;            
            }

        public override bool CanBeOrganized (NavigatorNode nodeIn)
            {
            return false;            
            }

        public override System.Drawing.Color GetForegroundColor
            (
            NavigatorNode       nodeIn
            )
            {
            // Always uses the normal text color, whatever the node state.
            return System.Drawing.SystemColors.ControlText;
            }
        #endregion
		} // NavSharedCellDef
                                       
	public class NavSharedCellInstance : NavSharedCell
		{
        #region Action Names

        /// <summary>
        /// Same string as the instance edit identifier declared in NavSharedCellDef.
        /// </summary>
        public static string SHARED_CELL_INSTANCE_EDIT_ACTION = "SharedCellInstanceEdit";
        #endregion
		public NavSharedCellInstance
		(
		Element      elementIn
		) : base (elementIn){}
        
        /// <summary>
        /// Returns ERROR for any input and reads neither argument.
        /// </summary>
        public static int EditSharedCellInstanceAction
            (
            Action                      actionIn,
            List<NavigatorNode>  actionGeneratorArrayIn
            )

			{

            return ERROR;


			}

        
        #region Overrides
        /// <summary>
        /// Instances always report that they can have children.
        /// </summary>
        public override bool CanHaveChildren
            (
            NavigatorNode       nodeIn
            )
            {            
            return true;
            }

        #endregion

        #region IActionGenerator members
        public override int GetActionList
            (
            NavigatorNode       nodeIn,
            List<Action>        actionArrayOut
            )
            {
            // Passes straight through to NavSharedCell, which in turn passes to NavElement.
            return base.GetActionList (nodeIn, actionArrayOut);
            }
        #endregion
		} // NavSharedCellInstance
	
	} // Bentley.DesignExplorer.ElementExplorer

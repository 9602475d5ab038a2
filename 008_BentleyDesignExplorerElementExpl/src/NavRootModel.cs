/*
 * Tree-node adapter for a model in the master file, built on NavModel around a ModelHandle. Active
 * and in-master state come from the handle's lightweight model reference and are false when that
 * reference is null; together they set the text color and decide whether the model can be deleted.
 * The icon is chosen from the reference's extended type, and action lists come from a
 * GetActionList overload that takes the native model reference. Clipboard copy is always refused,
 * which also rules out cut.
 */
using static Module1;
using System;
using System.Collections.Generic;

using Bentley.MicroStation.InteropServices;

using Bentley.DesignExplorer;
using Bentley.Internal.MicroStation;
using Bentley.UI.Controls.WinForms;

namespace Bentley.DesignExplorer.ElementExplorer
	{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
	public partial class NavRootModel : NavModel, IGetNameHandler, ISetNameHandler, IDisplayForeColorHandler, IDisplayImageHandler, IActionGenerator, IClipboardSourceHandler, IDeleteHandler, IGetModelDescriptor
		{
		/// <summary>
		/// Identifiers for root-model commands.
		/// </summary>
		public static string ROOT_MODEL_SET_ACTIVE_ACTION   = "RootModelSetActive";
		public static string ROOT_MODEL_ATTACH_ACTION      = "RootModelAttach";
		public static string ROOT_MODEL_DELETE_ACTION      = "RootModelDelete";
		public static string ROOT_MODEL_OPENMODEL_ACTION   = "RootModelOpenModel";

		public NavRootModel
		(
		ModelHandle      modelHandleIn
		) : base (modelHandleIn){}

		/// <summary>
		/// Starts in-place renaming of the first node; only index 0 is read.
		/// </summary>
		private static int ModelRenameAction
			(
            List<NavigatorNode>      navigatorNodesIn
			)
			{
			navigatorNodesIn [0].EditName();
			return SUCCESS;
			}        

		/// <summary>
		/// Gets a native model reference from the first node's adapter, which may be a NavModel or
		/// a NavModelItem. Any other adapter, or a null reference, returns ERROR; otherwise the
		/// model is activated and displayed, and the status of that call is returned.
		/// </summary>
		private static unsafe int ModelActivateAction
			(
            List<NavigatorNode>      navigatorNodesIn
			)
			{
			NavigatorNode   node    =   navigatorNodesIn [0];
            Bentley.Ustn.DgnModelRef*     modelRef;
            if (null == (node.DomainAdapter as NavModel))
                {
    			NavModelItem   modelItem    =   node.DomainAdapter as NavModelItem;
                if (null == modelItem)
                    return ERROR;
    			modelRef	= modelItem.DgnModelRef;
                }
            else
                {
    			modelRef	= (node.DomainAdapter as NavModel).DgnModelRef;

                }
			if (null == modelRef)
			    return ERROR;
			return mdlModelRef_activateAndDisplay (modelRef);
			}        
        #region IActionGenerator
        /// <summary>
        /// Returns ERROR without touching the list when there is no native model reference;
        /// otherwise the overload receives the list, the reference and this adapter.
        /// </summary>
        public unsafe virtual int GetActionList
            (
            NavigatorNode       nodeIn,
            List<Action>        actionListOut
            )
            {
            Bentley.Ustn.DgnModelRef*     modelRef    =   DgnModelRef;
		
			if (null == modelRef)
				return ERROR;
			return this.GetActionList (actionListOut, modelRef, this);
            }
        #endregion

        public bool IsActive
            {
            get
                {
                // IsActive and IsInMaster both treat a missing lightweight reference as false.
                ModelReference    baseModelRef   =   ModelHandle.LightWeightModelReference;

		        if (null == baseModelRef)
			        return false;
		
                return baseModelRef.IsActive;

                }
            }
        public bool IsInMaster
            {
            get
                {
                ModelReference    baseModelRef   =   ModelHandle.LightWeightModelReference;

		        if (null == baseModelRef)
			        return false;
		
                return baseModelRef.IsInMaster;

                }
            }

        #region IGetNameHandler models
        public virtual string GetName
            (
            NavigatorNode       nodeIn
            )
            {            
            // Name comes from NavModel; nodeIn is ignored.
            return Name;
            }        
        #endregion
        
        #region ISetNameHandler Members
        public virtual bool CanBeRenamed
            (
            NavigatorNode       nodeIn
            )
            {                
                // Always renameable; ModelRenameAction puts the first node into name editing.
                return true;                
            }
        #endregion

        #region IDisplayForeColorHandler References
        public virtual System.Drawing.Color GetForegroundColor
            (
            NavigatorNode       nodeIn
            )
            {
            // Unloaded models are gray whether or not they are active; a loaded active model is
            // dark cyan.
            if (false == IsLoaded)
                return System.Drawing.SystemColors.GrayText;
            
            if (true == IsActive)
                return System.Drawing.Color.DarkCyan;

            return System.Drawing.SystemColors.ControlText;
            }
        #endregion            

        #region IDisplayImageHandler Members
        public virtual int GetImageIndex
            (
            NavigatorNode       nodeIn,
            ImageType           imageTypeIn
            )
            {            
            // Default icon. Extended type 1 selects the sheet icon and 3 the drawing icon; any
            // other value, including 0 for a null reference, keeps the design icon.
            string  imageName   = "DesignModel";
            
            ModelReference  baseModelRef = ModelHandle.LightWeightModelReference;
            int     extendedType = (null == baseModelRef) ? 0 : baseModelRef.ExtendedType;
            if (1 == extendedType)
                imageName = "SheetModel";
            else if (3 == extendedType)
                imageName = "DrawingModel";
                        
                
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), imageName);            

            }        
        #endregion
        #region IClipboardSourceHandler Members
        public virtual List<string> GetDataObjectNames
            (
            NavigatorNode           nodeIn
            )
            {
            List<string>     objectNames = new List<string>();

            // Offers one data format name for this node.
            objectNames.Add("ModelDataObject");

            return objectNames;
            }
        #endregion

        #region IClipboardSourceHandler Members
        public virtual bool CanBeClipboardCopied
            (
            NavigatorNode       nodeIn
            )
            {               
            // Copy is always refused, so CanBeClipboardCut is also always false.
            return false;
            }

        public virtual bool CanBeClipboardCut
            (
            NavigatorNode       nodeIn
            )
            {
            // Because of the short-circuit &&, CanBeDeleted is never evaluated while copy is
            // refused.
            return (CanBeClipboardCopied (nodeIn) && CanBeDeleted (nodeIn)) ? true : false;
            }


        #endregion

        #region IDeleteHandler Members

        /// <summary>
        /// Deletable only when a native reference exists, the model is in the master file,
        /// mdlModelRef_isDefault returns 0, and mdlModelRef_areSame with the active model returns
        /// 0, so the active model can never be deleted.
        /// </summary>
        public virtual unsafe bool CanBeDeleted
            (
            NavigatorNode       nodeIn
            )
            {
            Bentley.Ustn.DgnModelRef*     modelRef    =   DgnModelRef;
			if (null == modelRef)
				return false;


            return (IsInMaster && 0 == mdlModelRef_isDefault (modelRef) && 0 == mdlModelRef_areSame (modelRef, mdlModelRef_getActive()))
                ? true : false;
            }

        public virtual unsafe int Delete
            (
            NavigatorNode       nodeIn
            )
            {
            // Passes the current native reference and 0 straight to mdlModelRef_deleteModel and
            // returns its status; CanBeDeleted is not checked again here.
            return mdlModelRef_deleteModel (DgnModelRef, 0);
            }
        #endregion


        } // NavRootModel
    } // namespace Bentley.DesignExplorer.ElementExplorer

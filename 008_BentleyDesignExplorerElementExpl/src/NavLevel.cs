/*
 * Adapters that present levels in the explorer tree: NavLevelHeader is the group node whose
 * children come from FillChildren, and NavLevel wraps one Level for its name, color, icon, check
 * state and properties. Display state is read for the view that mdlWindow_getSelectedViewIndex
 * returns, so icons, text color and check marks follow the selected view. Editing depends on the
 * level's model being the active model, and the default level also cannot be renamed. Color and
 * transparency changes go through native helpers; on success they collect the changed model
 * reference in a list supplied by the caller, and failures are sent to the message center.
 */
using static Module1;
using System;
using System.Collections.Generic;

using Bentley.MicroStation.InteropServices;

using Bentley.ECObjects.Instance;

using Bentley.Internal.MicroStation;
using Bentley.UI.Controls.WinForms;
using Bentley.DesignExplorer;

namespace Bentley.DesignExplorer.ElementExplorer
    {
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    public partial class NavLevelHeader : IChildHandler, IGetNameHandler, IDisplayImageHandler, IPropertyGenerator, IActionGenerator
        {
        /// <summary>
        /// Native model reference stored exactly as passed in; this class never frees it.
        /// </summary>
        unsafe Bentley.Ustn.DgnModelRef* m_modelRef;
        /// <summary>
        /// Backs ShowUsedLevelsOnly and starts as false.
        /// </summary>
        bool m_showUsedLevelsOnly;

        public unsafe NavLevelHeader
        (
        Bentley.Ustn.DgnModelRef*      modelRefIn
        )
            {
            m_modelRef  = modelRefIn;
            }

        /// <summary>
        /// Editable only when the model's file is not read-only and mdlModelRef_isActiveModel
        /// returns exactly 1; any other return value counts as not active.
        /// </summary>
        private unsafe bool IsEditable
            {
            get
                {
                if (0 != dgnFileObj_isReadOnly (mdlModelRef_getDgnFile (m_modelRef)))
			        return false;
		
			    return (1 == mdlModelRef_isActiveModel (m_modelRef)) ? true : false;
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


        /// <summary>
        /// Builds a new list on each call; typeIn is ignored and FillChildren always receives 0 as
        /// its third argument.
        /// </summary>
        public virtual List<NavigatorNode> GetChildren
            (
            NavigatorNode       nodeIn,
            ChildrenType        typeIn
            )
            {
            List<NavigatorNode>  navigatorNodesOut   =   new List<NavigatorNode>();

            FillChildren    (navigatorNodesOut, nodeIn, 0);        
            
            return  navigatorNodesOut;
            }
        #endregion

        #region IGetNameHandler Members

        public virtual string GetName
            (
            NavigatorNode       nodeIn
            )
            {
            // A null node gives a null name instead of the localized header label.
            if (null == nodeIn)
                return null;

            return ElementExplorer.Get().GetLocalizedString ("NODE_NAME_LevelHeaderName");
            
            }
        #endregion

        #region IDisplayImageHandler Members

        public virtual int GetImageIndex
            (
            NavigatorNode       nodeIn,
            ImageType           imageTypeIn
            )
            {
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "Level");            
            }
        #endregion

        #region IPropertyGenerator Members

        /// <summary>
        /// The header has no property list of its own and returns null.
        /// </summary>
        public virtual ECInstanceList GetPropertyList
            (
            NavigatorNode       nodeIn
            )
            {
            return  null;            
            }
        #endregion

        #region IPropertyGenerator Members


        /// <summary>
        /// Returns true, where NavLevel returns false.
        /// </summary>
        public virtual bool PassesThruChildrenProperties
            (
            NavigatorNode       nodeIn
            )
            {
            return true;
            }

        #endregion

        #region Action Names

        /// <summary>
        /// Identifiers for the level actions offered on the header node.
        /// </summary>
        public static string LEVEL_MANAGER_DIALOG_ACTION = "LevelManagerDialog";
        public static string LEVEL_DISPLAY_DIALOG_ACTION = "LevelDisplayDialog";
        public static string LEVEL_CREATE_ACTION         =  "LevelCreate";
        public static string LEVEL_LIBRARY_ATTACH_ACTION =  "LevelLibraryAttach";
        public static string LEVEL_LIBRARY_DETACH_ACTION =  "LevelLibraryDetach";
        public static string LEVEL_CSV_IMPORT_ACTION     =  "LevelCSVImport";
        public static string LEVEL_CSV_EXPORT_ACTION     =  "LevelCSVExport";
        public static string LEVEL_LIBRARY_SYNC_ACTION   =  "LevelLibrarySync";

        #endregion

        #region ShowUsedLevelsOnly

        /// <summary>
        /// Setting this only stores the value; nothing here refreshes the children.
        /// </summary>
        public bool ShowUsedLevelsOnly
            {
            get { return m_showUsedLevelsOnly; }
            set { m_showUsedLevelsOnly = value; }
            }
        #endregion
        }

     public partial class NavLevel :IGetNameHandler, ISetNameHandler, IDisplayForeColorHandler, IDisplayImageHandler,  IPropertyGenerator, IActionGenerator, IDomainObjectHandler, IItemCheckedHandler
         {
        /// <summary>
        /// Identifiers for commands on a single level.
        /// </summary>
        public static string LEVEL_ACTIVATE_ACTION          = "LevelActivate";
        public static string LEVEL_COPY_ACTION              = "LevelCopy";
        public static string LEVEL_RENAME_ACTION            = "LevelRename";
        public static string LEVEL_DELETE_ACTION            = "LevelDelete";
        public static string LEVEL_TURN_ON_DISPLAY_ACTION   = "LevelTurnOn";
        public static string LEVEL_TURN_OFF_DISPLAY_ACTION  = "LevelTurnOff";
        
        public static string LEVEL_SET_COLOR_ACTION         = "LevelColor";
        public static string LEVEL_SET_TRANSPARENCY_ACTION  = "LevelTransparency";
        public static string LEVEL_RESET_DISPLAY_ACTION     = "Reset Display";

        /// <summary>
        /// State names for level color and transparency; both groups use the same three strings.
        /// </summary>
        public static string LEVEL_COLOR_STATE_UNKNOWN      = "Unknown";
        public static string LEVEL_COLOR_STATE_SINGLE       = "Single";
        public static string LEVEL_COLOR_STATE_MIXED        = "Mixed";
        public static string LEVEL_TRANSPARENCY_STATE_UNKNOWN   = "Unknown";
        public static string LEVEL_TRANSPARENCY_STATE_SINGLE    = "Single";
        public static string LEVEL_TRANSPARENCY_STATE_MIXED     = "Mixed";

        /// <summary>
        /// The wrapped level; GetName, GetImageIndex and GetPropertyList return early when it is
        /// null.
        /// </summary>
        protected Bentley.Internal.MicroStation.Level  m_level;

        public NavLevel
        (
        Bentley.Internal.MicroStation.Level      levelIn
        )
            {
            m_level = levelIn;
            }
   
        #region ActionGenerators
        /// <summary>
        /// Reads the level number and native model reference from m_level and passes them with the
        /// view and on/off flag to TurnOnOffLevel, returning its status; the two out pointers are
        /// forwarded for that helper to fill.
        /// </summary>
        private unsafe int TurnOnOff 
            (
             Bentley.Ustn.DgnModelRefList* rewriteListOut,
            bool*                    viewDisplayChangedOut,
            int                     viewNumIn,
            bool                    turnOnIn
            )
            {
            Bentley.Internal.MicroStation.Level  level           =   m_level;
            
            uint                       levelNum        = (uint)level.Number;
            Bentley.Ustn.DgnModelRef* modelRef        = (Bentley.Ustn.DgnModelRef*)level.DgnModelRefPtr;            
            return  TurnOnOffLevel (rewriteListOut, viewDisplayChangedOut, modelRef, levelNum, viewNumIn, turnOnIn);
            }        

		/// <summary>
		/// Starts name editing on the first node only, so the list must contain at least one node.
		/// </summary>
		public static int RenameLevelAction
			(
			List<NavigatorNode>        navigatorNodesIn
			)
			{
			navigatorNodesIn [0].EditName();
			return SUCCESS;
			}

		/// <summary>
		/// Both display actions go through TurnOnOffDisplayAction and differ only in the on/off
		/// flag.
		/// </summary>
		public static int TurnOnDisplayAction
			(
			List<NavigatorNode>        navigatorNodesIn
			)
			{
			return TurnOnOffDisplayAction (navigatorNodesIn, true);
			}

		public static int TurnOffDisplayAction
			(
			List<NavigatorNode>        navigatorNodesIn
			)
			{
			return TurnOnOffDisplayAction (navigatorNodesIn, false);
			}

		#endregion ActionGenerators

        /// <summary>
        /// Editable whenever mdlModelRef_isActiveModel returns non-zero for the level's model;
        /// unlike the header, this does not check whether the file is read-only.
        /// </summary>
        public unsafe bool IsEditable
            {
            get
                {
                Bentley.Ustn.DgnModelRef* modelRef = (Bentley.Ustn.DgnModelRef*)m_level.DgnModelRefPtr;
                            
                if (0 == mdlModelRef_isActiveModel (modelRef))
                    return false;

                return true;            

                }
            }
        /// <summary>
        /// Visibility is read for the currently selected view index, so the same level can report
        /// differently when another view is selected.
        /// </summary>
        public bool IsDisplayed
            {
            get
                {
                int     viewNumber = mdlWindow_getSelectedViewIndex();
                return m_level.GetViewDisplay (viewNumber, Bentley.Internal.MicroStation.Level.ViewDisplayType.VisibleInView);
                }
            }

        /// <summary>
        /// True only when the level's model is the active model and mdlLevel_isActive returns
        /// exactly 1 for the level number, so levels of other models are never active.
        /// </summary>
        public unsafe bool IsActive
            {
            get
                {
                Bentley.Ustn.DgnModelRef* modelRef      = (Bentley.Ustn.DgnModelRef*)m_level.DgnModelRefPtr;

                if (0 == mdlModelRef_isActiveModel (modelRef))
                    return false;

                uint        levelId     = (uint) m_level.Number;

                return (1 == mdlLevel_isActive (levelId)) ? true : false;

                }
            }

        public bool IsDefaultLevel
            {
            get
                {
                uint        levelId     = (uint) m_level.Number;
                    
                // The level number is cast to uint and compared with LEVEL_DEFAULT_LEVEL_ID.
                return (LEVEL_DEFAULT_LEVEL_ID == levelId) ? true : false;
                }
            }

        /// <summary>
        /// Applies colorIn through SetLevelColor. On SUCCESS, and only when someWorkDoneOut is
        /// non-null, the level's model reference is added to modelRefListIn unless
        /// mdlModelRefList_find already finds it (-1 means not found), so repeated calls add no
        /// duplicates. Any failure status is reported through mdlLevelError_outputToMessageCenter.
        /// </summary>
        public unsafe int SetColor
            (
            Bentley.Ustn.DgnModelRefList*      modelRefListIn,
            bool*                       someWorkDoneOut,
            uint                       colorIn
            )
            {
            int         status;
            Bentley.Internal.MicroStation.Level  level           =   m_level;
            uint                    levelNum    = (uint) level.Number;
            Bentley.Ustn.DgnModelRef*      modelRef    = (Bentley.Ustn.DgnModelRef*) level.DgnModelRefPtr;
            status                              =   SetLevelColor (someWorkDoneOut, modelRef, levelNum, colorIn);

            if (SUCCESS == status && null != someWorkDoneOut)
                if (-1 == mdlModelRefList_find (modelRefListIn, modelRef))
                    mdlModelRefList_add (modelRefListIn, modelRef);
            
            
            if (SUCCESS != status)
                mdlLevelError_outputToMessageCenter (10, status);

            return  status;
            }

        /// <summary>
        /// Same flow as SetColor for transparencyIn, except the error report comes before the list
        /// update; the two branches test opposite statuses, so their order does not change the
        /// result.
        /// </summary>
        public unsafe int SetTransparency
            (
            Bentley.Ustn.DgnModelRefList*      modelRefListIn,
            bool*                       someWorkDoneOut,
            double                      transparencyIn
            )
            {
            Bentley.Internal.MicroStation.Level  level           =   m_level;
            uint                    levelNum    = (uint) level.Number;
            Bentley.Ustn.DgnModelRef*      modelRef    = (Bentley.Ustn.DgnModelRef*) level.DgnModelRefPtr;

            int     status = SetLevelTransparency (someWorkDoneOut, modelRef, levelNum, transparencyIn);
            
            if (SUCCESS != status)
                mdlLevelError_outputToMessageCenter (10, status);

            if (SUCCESS == status && null != someWorkDoneOut)
                if (-1 == mdlModelRefList_find (modelRefListIn, modelRef))
                    mdlModelRefList_add (modelRefListIn, modelRef);
                
            return status;
            }

        /// <summary>
        /// Gives other code in the assembly access to the wrapped Level.
        /// </summary>
        internal Bentley.Internal.MicroStation.Level Level
            {
            get { return m_level; }
            }


        #region IGetNameHandler members
		public virtual string GetName 
		    (
		    NavigatorNode       nodeIn
		    )
            {
            	// Returns null for a null node or level, and also when reading Name throws
            	// MdlLevelException, so the tree shows no name instead of failing.
            	if (null == nodeIn || null == m_level)
			        return null;

                try
                    {
			        return m_level.Name;
                    }
                catch (Bentley.MicroStation.Exceptions.MdlLevelException)
                    {}           

			    return null;
            }
        #endregion

        #region ISetNameHandler members
		/// <summary>
		/// Renaming needs an editable level (one whose model is active) and is always refused for
		/// the default level.
		/// </summary>
		public virtual bool CanBeRenamed
		    (
		    NavigatorNode       nodeIn
		    )
            {
            if (false == IsEditable)
                return false;

            return  (false == IsDefaultLevel);
            
            }
        #endregion

        #region IDisplayForeColorHandler members
		/// <summary>
		/// Order of checks: a hidden level is gray even if active, a displayed active level is dark
		/// cyan, and any other level uses the normal text color.
		/// </summary>
		public virtual System.Drawing.Color GetForegroundColor
		    (
		    NavigatorNode       nodeIn
		    )
            {
            if (false == IsDisplayed)
                return System.Drawing.SystemColors.GrayText;

            if (true == IsActive)
                return System.Drawing.Color.DarkCyan;

            return System.Drawing.SystemColors.ControlText;
            }
        #endregion  

        #region IDisplayImageHandler members
		public virtual int GetImageIndex
		    (
		    NavigatorNode       nodeIn,
		    ImageType           imageTypeIn
		    )
            {
            // Returns -1 when there is no level; otherwise it picks "LevelOff" or "Level" from
            // visibility in the selected view and ignores imageTypeIn.
            if (null == m_level)
                return -1;
            
            if (false == IsDisplayed)
                return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "LevelOff");            
                
            return DesignExplorer.Get().GetImageIndexFromName(nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), "Level");            
            }        
        #endregion

        #region IActionGenerator members


		/// <summary>
		/// Adds no actions and always reports SUCCESS.
		/// </summary>
		public virtual int GetActionList
		    (
		    NavigatorNode       nodeIn,
		    List<Action>        actionListOut
		    )
            {
            return SUCCESS;
            }
        #endregion
        
        #region IPropertyGenerator members
		/// <summary>
		/// Properties come from PropertyManager for the Level object itself; returns null when
		/// there is no level.
		/// </summary>
		public virtual ECInstanceList GetPropertyList
		    (
		    NavigatorNode       nodeIn
		    )
            {                        
			Bentley.Internal.MicroStation.Level   level       =   m_level;            
			if (null == level)
				return (null);

            return Bentley.Properties.PropertyManager.Instance.GetObjectProperties (level);                    
            }
        #endregion

        #region IPropertyGenerator Members


        public virtual bool PassesThruChildrenProperties
            (
            NavigatorNode       nodeIn
            )
            {
            // Returns false, where NavLevelHeader returns true.
            return false;
            }

        #endregion

        #region IDomainObjectHandler Members

        /// <summary>
        /// Returns the wrapped Level, which may be null.
        /// </summary>
        public virtual object GetDomainObject
            (
            NavigatorNode       nodeIn
            )
            {
            return m_level;
            }

        #endregion

        #region IItemCheckedHandler Members

        public virtual bool IsChecked
            (
            NavigatorNode       nodeIn
            )
            {
            
            // The check box mirrors IsDisplayed for the selected view.
            return (IsDisplayed) ? true : false;                        
            }



        #endregion
        }

    } // Bentley.DesignExplorer.ElementExplorer

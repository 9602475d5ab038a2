using System;
using System.Collections;
using System.Collections.Generic;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Elements;
    using Bentley.UI.Controls.WinForms;

    // Handler members the node classes declare through their interfaces. Actions that only open a
    // dialog send the dialog's keyin; the others run the node class's own action function.

    public partial class NavLevelHeader
    {
        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            Action manager = new KeyinMenuAction (LEVEL_MANAGER_DIALOG_ACTION, "ACTION_LevelManager", "Level", "LEVELMANAGER DIALOG", Action.ACTION_GROUP_1, 1, this);
            manager.IsDoubleClickAction = true;
            actionListOut.Add (manager);
            actionListOut.Add (new KeyinMenuAction (LEVEL_DISPLAY_DIALOG_ACTION, "ACTION_LevelDisplay", "Level", "DIALOG LEVELDISPLAY", Action.ACTION_GROUP_1, 2, this));
            return 0;
        }
    }

    public partial class NavLevel
    {
        /// <summary>
        /// Renames the level; ERROR (-1) when it cannot be renamed or the name is empty.
        /// </summary>
        public virtual int SetName (NavigatorNode nodeIn, string nameIn)
        {
            if (!CanBeRenamed (nodeIn) || String.IsNullOrEmpty (nameIn))
                return -1;
            m_level.Name = nameIn;
            return 0;
        }
    }

    public partial class NavLevel
    {
        /// <summary>
        /// Only ever disables: turn-on while the level is displayed, turn-off while it is not, and delete for the
        /// default level.
        /// </summary>
        public void SetActionFlag (NavigatorNode nodeIn, List<Action> actionArrayOut)
        {
            foreach (Action action in actionArrayOut)
            {
                if (action.Name == LEVEL_TURN_ON_DISPLAY_ACTION && IsDisplayed)
                    action.IsEnabled = false;
                else if (action.Name == LEVEL_TURN_OFF_DISPLAY_ACTION && !IsDisplayed)
                    action.IsEnabled = false;
                else if (action.Name == LEVEL_DELETE_ACTION && IsDefaultLevel)
                    action.IsEnabled = false;
            }
        }
    }

    public partial class NavModelItem
    {
        public virtual int SetName (NavigatorNode nodeIn, string nameIn)
        {
            if (!CanBeRenamed (nodeIn) || String.IsNullOrEmpty (nameIn))
                return -1;
            m_modelItem.ModelName = nameIn;
            return STATUS_SUCCESS;
        }

        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            ElementExplorer elementExplorer = ElementExplorer.Get ();
            Action setActive = new Action (MODEL_ITEM_SET_ACTIVE_ACTION, elementExplorer.GetLocalizedString ("ACTION_SetActive"), "Model", ActionType.Function, ActionItemType.TopMenu, SetActiveModelAction, Action.ACTION_GROUP_1, 1, null, elementExplorer, elementExplorer, this);
            setActive.IsDoubleClickAction = true;
            actionListOut.Add (setActive);
            return STATUS_SUCCESS;
        }
    }

    public partial class NavRootModel
    {
        public virtual int SetName (NavigatorNode nodeIn, string nameIn)
        {
            ModelReference modelReference = ModelHandle.LightWeightModelReference;
            if (null == modelReference || !CanBeRenamed (nodeIn) || String.IsNullOrEmpty (nameIn))
                return -1;
            modelReference.Name = nameIn;
            return 0;
        }
    }

    public partial class NavTextStyle
    {
        public virtual int SetName (NavigatorNode nodeIn, string nameIn)
        {
            if (null == m_textStyle || !CanBeRenamed (nodeIn) || String.IsNullOrEmpty (nameIn))
                return -1;
            m_textStyle.Name = nameIn;
            return 0;
        }

        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            ElementExplorer elementExplorer = ElementExplorer.Get ();
            if (CanBeRenamed (nodeIn))
                actionListOut.Add (new Action (TEXT_STYLE_RENAME_ACTION, elementExplorer.GetLocalizedString ("ACTION_Rename"), null, ActionType.Function, ActionItemType.TopMenu, TextStyleRenameAction, Action.ACTION_GROUP_2, 1, null, elementExplorer, elementExplorer, this));
            return 0;
        }
    }

    public partial class NavTextStyleHeader
    {
        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            Action dialog = new KeyinMenuAction (TEXT_STYLE_DIALOG_ACTION, "ACTION_TextStyleDialog", "TextStyle", "TEXTSTYLE DIALOG OPEN", Action.ACTION_GROUP_1, 1, this);
            dialog.IsDoubleClickAction = true;
            actionListOut.Add (dialog);
            return 0;
        }
    }

    public unsafe partial class NavDimStyle
    {
        /// <summary>
        /// The native style's name is a fixed buffer: the new name is copied in, cut to its length.
        /// </summary>
        public virtual int SetName (NavigatorNode nodeIn, string nameIn)
        {
            if (null == m_dimStyle || !CanBeRenamed (nodeIn) || String.IsNullOrEmpty (nameIn))
                return -1;
            int length = Math.Min (nameIn.Length, dgndimstyle.NameLength - 1);
            for (int i = 0; i < length; i++)
                m_dimStyle->name[i] = nameIn[i];
            m_dimStyle->name[length] = '\0';
            return 0;
        }

        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            ElementExplorer elementExplorer = ElementExplorer.Get ();
            if (CanBeRenamed (nodeIn))
                actionListOut.Add (new Action (DIMENSIONSTYLE_RENAME_ACTION, elementExplorer.GetLocalizedString ("ACTION_Rename"), null, ActionType.Function, ActionItemType.TopMenu, DimensionStyleRenameAction, Action.ACTION_GROUP_2, 1, null, elementExplorer, elementExplorer, this));
            return 0;
        }
    }

    public partial class NavDimStyleHeader
    {
        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            Action dialog = new KeyinMenuAction (DIMENSIONSTYLE_DIALOG_ACTION, "ACTION_DimensionStyleDialog", "DimensionStyle", "DIMSTYLE DIALOG OPEN", Action.ACTION_GROUP_1, 1, this);
            dialog.IsDoubleClickAction = true;
            actionListOut.Add (dialog);
            return 0;
        }
    }

    public partial class NavNamedGroup
    {
        public virtual int SetName (NavigatorNode nodeIn, string nameIn)
        {
            if (!CanBeRenamed (nodeIn) || String.IsNullOrEmpty (nameIn))
                return -1;
            m_namedGroup.Name = nameIn;
            return 0;
        }

        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            ElementExplorer elementExplorer = ElementExplorer.Get ();
            if (CanBeRenamed (nodeIn))
                actionListOut.Add (new Action (NAMED_GROUP_RENAME_ACTION, elementExplorer.GetLocalizedString ("ACTION_Rename"), null, ActionType.Function, ActionItemType.TopMenu, RenameNamedGroupAction, Action.ACTION_GROUP_2, 1, null, elementExplorer, elementExplorer, this));
            return 0;
        }
    }

    public partial class NavNamedGroupHeader
    {
        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            Action dialog = new KeyinMenuAction (NAMED_GROUP_DIALOG_ACTION, "ACTION_NamedGroupDialog", "NamedGroup", "GROUP DIALOG", Action.ACTION_GROUP_1, 1, this);
            dialog.IsDoubleClickAction = true;
            actionListOut.Add (dialog);
            return 0;
        }
    }

    public partial class NavView
    {
        public virtual int SetName (NavigatorNode nodeIn, string nameIn)
        {
            View view = m_element as View;
            if (null == view || !CanBeRenamed (nodeIn) || String.IsNullOrEmpty (nameIn))
                return ERROR;
            view.Name = nameIn;
            return SUCCESS;
        }
    }

    public partial class NavLevelMask
    {
        /// <summary>
        /// A level mask entry has no actions of its own.
        /// </summary>
        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            return 0;
        }
    }

    public partial class NavLevelMaskHeader
    {
        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            return 0;
        }
    }

    public partial class NavFileObj
    {
        /// <summary>
        /// The file name without its folder.
        /// </summary>
        public virtual string GetName (NavigatorNode nodeIn)
        {
            if (null == m_fileName)
                return null;
            return System.IO.Path.GetFileName (m_fileName);
        }

        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            return 0;
        }
    }

    public partial class NavRaster
    {
        /// <summary>
        /// The attachment's name as the element describes it.
        /// </summary>
        public virtual string GetName (NavigatorNode nodeIn)
        {
            if (null == m_element)
                return null;
            return m_element.Description;
        }
    }

    public partial class NavElementHeader
    {
        /// <summary>
        /// The organize sub menu: none, name, type, level, colour, style, weight.
        /// </summary>
        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            ElementExplorer elementExplorer = ElementExplorer.Get ();
            Action group = new Action (ELEMENT_HEADER_ORGANIZE_GROUP_ACTION, elementExplorer.GetLocalizedString ("ACTION_Organize"), null, ActionType.SubMenu, ActionItemType.TopMenu, null, Action.ACTION_GROUP_6, 0, null, elementExplorer, elementExplorer, this);
            actionListOut.Add (group);
            string[] names = { ELEMENT_HEADER_ORGANIZE_BY_NONE_ACTION, ELEMENT_HEADER_ORGANIZE_BY_NAME_ACTION, ELEMENT_HEADER_ORGANIZE_BY_TYPE_ACTION, ELEMENT_HEADER_ORGANIZE_BY_LEVEL_ACTION, ELEMENT_HEADER_ORGANIZE_BY_COLOR_ACTION, ELEMENT_HEADER_ORGANIZE_BY_STYLE_ACTION, ELEMENT_HEADER_ORGANIZE_BY_WEIGHT_ACTION };
            ActionFunction[] functions = { OrganizeByNoneAction, OrganizeByNameAction, OrganizeByTypeAction, OrganizeByLevelAction, OrganizeByColorAction, OrganizeByStyleAction, OrganizeByWeightAction };
            for (int i = 0; i < names.Length; i++)
                actionListOut.Add (new Action (names[i], elementExplorer.GetLocalizedString ("ACTION_" + names[i]), null, ActionType.Function, ActionItemType.SubMenu, functions[i], Action.ACTION_GROUP_6, (uint) i, group, elementExplorer, elementExplorer, this));
            return 0;
        }
    }

    public partial class NavSharedCellHeader
    {
        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            Action dialog = new KeyinMenuAction (SHARED_CELL_HEADER_DIALOG_FILE_ACTION, "ACTION_CellLibraryDialog", "Cell", "DIALOG CELLMAINTENANCE", Action.ACTION_GROUP_1, 1, this);
            dialog.IsDoubleClickAction = true;
            actionListOut.Add (dialog);
            return 0;
        }
    }

    public partial class NavTagHeader
    {
        public virtual List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn)
        {
            return new List<NavigatorNode> ();
        }

        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            Action define = new KeyinMenuAction (TAG_DEFINE_DIALOG_ACTION, "ACTION_TagDefine", "Tag", "DIALOG TAGSETS", Action.ACTION_GROUP_1, 1, this);
            define.IsDoubleClickAction = true;
            actionListOut.Add (define);
            return 0;
        }
    }

    public partial class NavAttachment
    {
        public virtual int GetActionList (NavigatorNode nodeIn, List<Action> actionListOut)
        {
            return 0;
        }

        /// <summary>
        /// The attached file's name.
        /// </summary>
        public virtual string GetToolTip (NavigatorNode nodeIn)
        {
            ModelReference modelReference = ModelHandle.LightWeightModelReference;
            return (null == modelReference) ? null : modelReference.Name;
        }

        /// <summary>
        /// Nothing is drawn by the stand-in's views; the attachment stays as it is.
        /// </summary>
        public virtual void Hilite ()
        {
        }
    }

    public partial class NavActiveViewHeader
    {
        /// <summary>
        /// The elements of the active model, one node each, made by the node creators.
        /// </summary>
        public virtual List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn)
        {
            m_nodeIn = nodeIn;
            m_creatorManager = DgnNavigatorNodeCreatorManager.Get ();
            m_childNodeArray = new List<NavigatorNode> ();
            if (null == m_creatorManager)
                return m_childNodeArray;
            foreach (Element element in ModelReference.Active.GetElements ())
            {
                NavigatorNode node = m_creatorManager.CreateNavigatorNodeForElement (nodeIn.Provider, element);
                if (null != node)
                    m_childNodeArray.Add (node);
            }
            return m_childNodeArray;
        }
    }

    public partial class NavSelectionHeader
    {
        /// <summary>
        /// The override set when one is given, else the session's selection set.
        /// </summary>
        public virtual List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn)
        {
            if (null != m_overrideSelectionSet)
                return GetOverrideSelectionSetChildren (nodeIn, typeIn);
            m_overrideSelectionSet = new ArrayList ((ICollection) SelectionSet.Elements);
            try
            {
                return GetOverrideSelectionSetChildren (nodeIn, typeIn);
            }
            finally
            {
                m_overrideSelectionSet = null;
            }
        }
    }
}

namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Collections.Generic;
    using Bentley.Internal.MicroStation;
    using Bentley.UI.Controls.WinForms;

    public partial class NavLevel
    {
        protected const int SUCCESS = 0;
        protected const int ERROR = 32768;
        const uint LEVEL_DEFAULT_LEVEL_ID = (uint) LevelID.Default;

        /// <summary>
        /// The model's own level of that number; null when the model or the level is gone.
        /// </summary>
        static unsafe Level FindModelLevel (Bentley.Ustn.DgnModelRef* modelRefIn, uint levelNumIn)
        {
            ModelReference model = ModelReference.FromHandle ((IntPtr) modelRefIn);
            return (null == model) ? null : model.FindLevel ((LevelID) levelNumIn);
        }

        /// <summary>
        /// Turns the display of each level node's level on or off in the selected view.
        /// </summary>
        static unsafe int TurnOnOffDisplayAction (List<NavigatorNode> navigatorNodesIn, bool turnOnIn)
        {
            int viewNumber = Module1.mdlWindow_getSelectedViewIndex ();
            foreach (NavigatorNode node in navigatorNodesIn)
            {
                NavLevel navLevel = node.DomainAdapter as NavLevel;
                if (null == navLevel)
                    continue;
                bool viewDisplayChanged = false;
                navLevel.TurnOnOff (null, &viewDisplayChanged, viewNumber, turnOnIn);
                if (viewDisplayChanged)
                    node.Refresh ();
            }
            return SUCCESS;
        }

        /// <summary>
        /// Sets the level's display in the view; the flag tells whether it changed.
        /// </summary>
        static unsafe int TurnOnOffLevel (Bentley.Ustn.DgnModelRefList* rewriteListOut, bool* viewDisplayChangedOut, Bentley.Ustn.DgnModelRef* modelRefIn, uint levelNumIn, int viewNumIn, bool turnOnIn)
        {
            Level level = FindModelLevel (modelRefIn, levelNumIn);
            if (null == level)
                return ERROR;
            bool changed = turnOnIn != level.GetViewDisplay (viewNumIn, Level.ViewDisplayType.VisibleInView);
            level.SetViewDisplay (viewNumIn, Level.ViewDisplayType.VisibleInView, turnOnIn);
            if (null != viewDisplayChangedOut)
                *viewDisplayChangedOut = changed;
            return SUCCESS;
        }

        static unsafe int SetLevelColor (bool* someWorkDoneOut, Bentley.Ustn.DgnModelRef* modelRefIn, uint levelNumIn, uint colorIn)
        {
            Level level = FindModelLevel (modelRefIn, levelNumIn);
            if (null == level)
                return ERROR;
            level.ElementColor = new Bentley.Internal.MicroStation.Elements.ElementColor ((int) colorIn);
            if (null != someWorkDoneOut)
                *someWorkDoneOut = true;
            return SUCCESS;
        }

        static unsafe int SetLevelTransparency (bool* someWorkDoneOut, Bentley.Ustn.DgnModelRef* modelRefIn, uint levelNumIn, double transparencyIn)
        {
            Level level = FindModelLevel (modelRefIn, levelNumIn);
            if (null == level || transparencyIn < 0.0 || transparencyIn > 1.0)
                return ERROR;
            level.Transparency = transparencyIn;
            if (null != someWorkDoneOut)
                *someWorkDoneOut = true;
            return SUCCESS;
        }
    }

    public partial class NavRootModel
    {
        protected const int SUCCESS = 0;
        protected const int ERROR = 32768;

        /// <summary>
        /// The model's name.
        /// </summary>
        public string Name
        {
            get
            {
                ModelReference model = (null == ModelHandle) ? null : ModelHandle.LightWeightModelReference;
                return (null == model) ? null : model.Name;
            }
        }

        /// <summary>
        /// Set active (the double-click action) and, where allowed, rename.
        /// </summary>
        unsafe int GetActionList (List<Action> actionListOut, Bentley.Ustn.DgnModelRef* modelRefIn, IActionGenerator actionGeneratorIn)
        {
            ElementExplorer elementExplorer = ElementExplorer.Get ();
            Action setActive = new Action (ROOT_MODEL_SET_ACTIVE_ACTION, elementExplorer.GetLocalizedString ("ACTION_SetActive"), "Model", ActionType.Function, ActionItemType.TopMenu, ModelActivateAction, Action.ACTION_GROUP_1, 1, null, elementExplorer, elementExplorer, actionGeneratorIn);
            setActive.IsDoubleClickAction = true;
            actionListOut.Add (setActive);
            if (CanBeRenamed (null))
                actionListOut.Add (new Action ("RootModelRename", elementExplorer.GetLocalizedString ("ACTION_Rename"), null, ActionType.Function, ActionItemType.TopMenu, ModelRenameAction, Action.ACTION_GROUP_2, 1, null, elementExplorer, elementExplorer, actionGeneratorIn));
            return SUCCESS;
        }
    }

    public partial class NavModelItem
    {
        /// <summary>
        /// The model's handle; made on first use from the item's model.
        /// </summary>
        public ModelHandle ModelHandle
        {
            get
            {
                if (null == m_modelHandle && null != m_modelItem)
                    m_modelHandle = new ModelHandle (m_modelItem.DgnModelRef, false);
                return m_modelHandle;
            }
        }

        internal unsafe Bentley.Ustn.DgnModelRef* DgnModelRef
        {
            get { return (null == m_modelItem) ? null : (Bentley.Ustn.DgnModelRef*) m_modelItem.DgnModelRef.ToPointer (); }
        }

        /// <summary>
        /// Makes the item's model the active one.
        /// </summary>
        public void SetActive (bool inRootFileIn)
        {
            if (null != m_modelItem)
                m_modelItem.SetActive (inRootFileIn);
        }
    }

    public partial class NavAttachment
    {
        ReferenceAttachment Attachment
        {
            get { return (null == ModelHandle) ? null : ModelHandle.LightWeightModelReference as ReferenceAttachment; }
        }

        /// <summary>
        /// Shown in the views; a model that is no attachment is always shown.
        /// </summary>
        public bool IsVisible
        {
            get { return (null == Attachment) ? true : Attachment.IsDisplayed; }
        }

        /// <summary>
        /// The attached file was found; a model that is no attachment always is.
        /// </summary>
        public bool IsFound
        {
            get { return (null == Attachment) ? true : Attachment.IsFound; }
        }
    }

    public unsafe partial class NavDimStyle
    {
        /// <summary>
        /// Lets the native style go: the node no longer points at it.
        /// </summary>
        void xh ()
        {
            m_dimStyle = null;
        }
    }
}

namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Collections.Generic;
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Elements;
    using Bentley.UI.Controls.WinForms;

    public partial class NavSharedCellHeader
    {
        /// <summary>
        /// Shared cell definitions are in the master file's active model.
        /// </summary>
        unsafe Bentley.Ustn.DgnModelRef* DgnModelRef
        {
            get { return Module1.mdlModelRef_getActive (); }
        }

        static unsafe bool IsDgnFileReadOnly (Bentley.DgnFile* dgnFileIn)
        {
            return 0 != Module1.dgnFileObj_isReadOnly (dgnFileIn);
        }

        static unsafe Bentley.DgnFile* GetMasterDgnFile ()
        {
            return Module1.mdlDgnFileObj_getMasterFile ();
        }

        /// <summary>
        /// A node for each shared cell definition of the model.
        /// </summary>
        unsafe void FillSharedCellDefinitions (List<NavigatorNode> cellsOut, Bentley.Ustn.DgnModelRef* modelRefIn, NavigatorNode nodeIn)
        {
            ModelReference model = ModelReference.FromHandle ((System.IntPtr) modelRefIn);
            if (null == model)
                return;
            foreach (Element element in model.GetElements ())
                if (SharedCellDefinitionType == (int) element.Type)
                    cellsOut.Add (new NavigatorNode (nodeIn.Provider, new NavSharedCellDef (element)));
        }

        /// <summary>The element type of a shared cell definition.</summary>
        const int SharedCellDefinitionType = 34;
    }

    public partial class NavSharedCell
    {
        /// <summary>
        /// Writes the cell's name, ended by a zero byte, into the caller's buffer.
        /// </summary>
        unsafe void GetCharCellName (sbyte* cellNameOut)
        {
            Cell cell = m_element as Cell;
            string name = (null == cell) ? "" : cell.CellName ?? "";
            int i = 0;
            foreach (byte b in System.Text.Encoding.Default.GetBytes (name))
                cellNameOut[i++] = (sbyte) b;
            cellNameOut[i] = 0;
        }
    }

    public partial class NavTagHeader
    {
        static unsafe bool IsDgnFileReadOnly (Bentley.DgnFile* dgnFileIn)
        {
            return 0 != Module1.dgnFileObj_isReadOnly (dgnFileIn);
        }

        static unsafe Bentley.DgnFile* GetMasterDgnFile ()
        {
            return Module1.mdlDgnFileObj_getMasterFile ();
        }
    }

    public partial class NavDimStyleHeader
    {
        /// <summary>
        /// The file's dimension styles, as the host gives them: the active one.
        /// </summary>
        unsafe void FillDimStyles (List<NavigatorNode> childNodeArrayOut, NavigatorNode nodeIn)
        {
            dgndimstyle* activeStyle = Module1.mdlDimStyle_getActive ();
            if (null != activeStyle)
                childNodeArrayOut.Add (new NavigatorNode (nodeIn.Provider, new NavDimStyle (activeStyle)));
        }
    }

    public partial class NavFileObj
    {
        /// <summary>
        /// The file's default model: the model whose handle the file pointer is.
        /// </summary>
        unsafe Bentley.Ustn.DgnModelRef* GetDefaultModelRefOfDgnFile (Bentley.DgnFile* dgnFileIn)
        {
            return (Bentley.Ustn.DgnModelRef*) dgnFileIn;
        }

        /// <summary>
        /// The file's project (design links) tree as one header node.
        /// </summary>
        void AddProjectTree (List<NavigatorNode> childNodeArrayOut, NavigatorNode nodeIn)
        {
            Bentley.DesignLinks.IBookmarkProvider bookmarkProvider = nodeIn.Provider as Bentley.DesignLinks.IBookmarkProvider;
            if (null != bookmarkProvider)
                childNodeArrayOut.Add (new NavigatorNode (nodeIn.Provider, new NavDgnLinkHeader (bookmarkProvider, false)));
        }
    }

    public partial class NavElement
    {
        /// <summary>
        /// Adds the nodes' elements to the views' display set, or takes them out of it.
        /// </summary>
        static unsafe int AddOrRemoveDisplaySetAction (List<NavigatorNode> navigatorNodesIn, bool addIn)
        {
            foreach (NavigatorNode node in navigatorNodesIn)
            {
                NavElement navElement = node.DomainAdapter as NavElement;
                if (null == navElement || null == navElement.m_element)
                    continue;
                if (addIn)
                    Module1.mdlDisplaySet_addElement (navElement.DgnElementRef, navElement.DgnModelRef);
                else
                    Module1.mdlDisplaySet_removeElement (navElement.DgnElementRef, navElement.DgnModelRef);
            }
            return 0;
        }
    }
}

namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Collections.Generic;
    using Bentley.Internal.MicroStation.Elements;
    using Bentley.UI.Controls.WinForms;

    public partial class ReferenceToolBoxHandler
    {
        /// <summary>
        /// Opens the host's attach dialog.
        /// </summary>
        int AttachReferenceAction (List<NavigatorNode> navigatorNodesIn)
        {
            return KeyinSender.Send ("REFERENCE ATTACH");
        }

        /// <summary>
        /// Opens the host's reference dialog on the selected attachments.
        /// </summary>
        int PropertiesReferenceAction (List<NavigatorNode> navigatorNodesIn)
        {
            return KeyinSender.Send ("REFERENCE DIALOG");
        }
    }

    public partial class SavedViewToolBoxHandler
    {
        /// <summary>
        /// Deletes the saved views of the nodes from their models; other nodes are skipped.
        /// </summary>
        static public int DeleteSavedViewAction (List<NavigatorNode> navigatorNodesIn)
        {
            if (null == navigatorNodesIn)
                return 32768;
            foreach (NavigatorNode node in navigatorNodesIn)
            {
                NavView navView = node.DomainAdapter as NavView;
                if (null == navView || null == navView.Element)
                    continue;
                navView.Element.GetModelReference ().Elements.Remove (navView.Element);
                if (null != node.NavigatorTree)
                    node.NavigatorTree.RemoveNavigatorNode (node);
            }
            return 0;
        }
    }

    public partial class NavView
    {
        /// <summary>
        /// Applies the saved view to the selected view by the host's keyin.
        /// </summary>
        public void SetActive ()
        {
            View view = m_element as View;
            if (null != view)
                KeyinSender.Send ("VIEW APPLY " + view.Name);
        }
    }
}

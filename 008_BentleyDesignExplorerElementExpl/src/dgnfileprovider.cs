using Bentley.UI.Controls.WinForms;
using System.Collections.Generic;

using System;

using Bentley.MicroStation;
using Bentley.DesignExplorer;

using ustationNET;
using IProvider = Bentley.MicroStation.General.IProvider;
using ModelReference = Bentley.Internal.MicroStation.ModelReference;
using Level = Bentley.Internal.MicroStation.Level;
using Element = Bentley.Internal.MicroStation.Elements.Element;
using DgnFileObject = Bentley.Internal.MicroStation.DgnFileObject;
using DgnModelRef = Bentley.Ustn.DgnModelRef;

namespace Bentley.DesignExplorer.ElementExplorer
{
    /// <summary>
    /// DgnFileProvider class
    /// </summary>
    public partial class DgnFileProvider : 
        DgnProvider,
        IProviderEventTracking,
        IModelHints, 
        IAttachmentHints, 
        ISavedViewHints,
        INamedGroupHints, 
        IFileLevelHints,
        IModelLevelHints, 
        IElementHints, 
        IRasterHints, 
        IPointCloudHints,
        IElementOrganizeByHints,
        ISharedCellDefHints,
        ITextStyleHints,
        IDimStyleHints,
        ITagSetDefHints,
        ISelectionHandler
    {
        private const int TableElementType = 96;
        private const uint DimensionStylesLevel = 5;
        private const uint XAttributeHandlerType = 3;

        private string m_dgnFileName;
        private DgnFileObject m_dgnFileObject;
        private bool m_respondsToActiveFileChange;
        private bool m_inTreeSelectChange;
        private string m_tmpCompressDgnFileName;
        private IProvider m_selectionProvider;
        private bool m_synchronousNodeSelection;
        private ValueType m_activeMissingHdlrTransactionPair;
        private bool m_duringSelectionChange;
        private uint m_lastActiveDimStyle;
        private unsafe DgnModelRef* m_lastActiveModel;
        private NavigatorOrganizeStyle m_elementOrganizeStyle;

        /// <summary>
        /// Construct a new object
        /// </summary>
        /// <param name="addIn">AddIn instance</param>
        /// <param name="nameIn">Name of new provider</param>
        /// <param name="stringLocalizerIn">String Localizer instance. May be NULL.</param>
        /// <param name="dgnFileObjectIn">The DgnFileObject for the provider</param>
        public unsafe DgnFileProvider (AddIn addIn,
              string nameIn,
              IStringLocalizer stringLocalizerIn,
              Bentley.Internal.MicroStation.DgnFileObject dgnFileObjectIn) : base (addIn, nameIn, stringLocalizerIn, "V8File")
        {
            // These fields are set before the try block because they need no cleanup if
            // construction fails part way.
            m_activeMissingHdlrTransactionPair = null;
            m_duringSelectionChange = false;
            m_lastActiveDimStyle = 0;
            m_lastActiveModel = null;

            // Stays false until every step of construction has succeeded; if anything throws
            // first, the finally block disposes the base so a half-built provider does not stay
            // registered.
            bool ok = false;
            try
            {
                m_dgnFileObject = dgnFileObjectIn;
                m_dgnFileName = null;
                m_respondsToActiveFileChange = false;
                m_synchronousNodeSelection = true;
                m_tmpCompressDgnFileName = null;
                
                // The registries map models, model refs, elements, levels and caches to their tree
                // nodes. They are created before any tree setting or show flag is touched, so
                // nothing can look a node up in a registry that does not exist yet.
                CreateModelIDRegistry ();
                CreateModelRefRegistry ();
                CreateElementRefRegistry ();
                CreateLevelRegistry ();
                CreateDgnCacheRegistry ();

                NavigatorTree navigatorTree = this.NavigatorTree;
                // Expansion and selection are not rebuilt automatically on reload; Reload
                // resynchronizes selection from the drawing's selection set instead.
                navigatorTree.RebuildExpansionOnReload = false;
                navigatorTree.RebuildSelectionOnReload = false;

                // Initialize all of the provider booleans
                ShowModels = true;
                OrganizeModelsByHeader = true;
                FillActiveModel = true;
                ShowAttachments = true;
                ShowNestedAttachments = true;
                OrganizeAttachmentsByHeader = true;
                ShowFileLevels = true;
                OrganizeFileLevelsByHeader = true;
                ShowModelLevels = true;
                ShowUsedModelLevelsOnly = true;
                OrganizeModelLevelsByHeader = true;
                ShowSavedViews = true;
                OrganizeSavedViewsByHeader = true;
                ShowNamedGroups = true;
                ShowNamedGroupElements = true;
                OrganizeNamedGroupsByHeader = true;
                ShowElements = true;
                OrganizeElementsByHeader = true;
                ShowRasters = true;
                OrganizeRastersByHeader = true;
                ShowPointClouds = true;
                OrganizePointCloudsByHeader = true;
                ShowTextStyles = true;
                ShowDimStyles = true;
                ShowSharedCellDefs = true;
                ShowTagSetDefs = true;

                // Initialize the element branch provider properties
                m_elementOrganizeStyle = NavigatorOrganizeStyle.Undefined;
                ElementOrganizePropertyName = null;

                ok = true;
            }
            finally
            {
                // On failure only base.Dispose(true) runs, not Cleanup, so no event tracking is
                // unhooked and no file release is attempted for an object that never finished
                // construction.
                if (!ok)
                    base.Dispose (true);
            }
        }

        /// <summary>
        /// Disposing releases the file reference and unhooks events before the base tears down the
        /// tree; the finally makes sure the base still disposes if Cleanup throws. On the finalizer
        /// path only the base is called, because managed members must not be touched there.
        /// </summary>
        protected override void Dispose (bool isDisposing)
        {
            if (isDisposing)
            {
                try
                {
                    Cleanup();
                }
                finally
                {
                    base.Dispose(true);
                }
                return;
            }

            base.Dispose (false);
        }

        /// <summary>
        /// Disable comes before the release so no event callback can run against a file reference
        /// that is already gone.
        /// </summary>
        private void Cleanup()
        {
            Disable ();

            // Release the reference to the DgnFile (that was added in the constructor)...
            ReleaseDgnFileObj ();
        }

        #region Overrides from DgnProvider

        /// <summary>
        /// Calling this a second time while enabled does nothing, so events are never subscribed
        /// twice.
        /// </summary>
        public override void Enable ()
        {
            if (IsEnabled)
                return;     // nothing to do

            // A provider that follows the active file rebinds to the current master file before it
            // subscribes. Assigning the property releases any file it held before.
            if (RespondsToActiveFileChange)
            {
                DgnFileObject = Bentley.Internal.RealDwg.DwgFileWrapper.GetMasterFile (); // for dwg
            }

            EnableEventTracking ();

            base.Enable ();
        }

        /// <summary>
        /// The base is disabled before the events are unhooked. Calling this while already disabled
        /// does nothing.
        /// </summary>
        public override void Disable ()
        {
            if (!IsEnabled)
                return;     // nothing to do

            base.Disable ();

            DisableEventTracking ();
        }

        /// <summary>
        /// A cached selection provider belongs to the old tree. It is disposed and cleared so
        /// GetSelectionProvider builds a new one, and the selection is then rebuilt from the
        /// drawing's selection set. None of this happens while the provider is disabled.
        /// </summary>
        public override void Reload ()
        {
            base.Reload ();

            if (IsEnabled)
            {
                IDisposable disposable = m_selectionProvider as IDisposable;
                if (null != disposable)
                    disposable.Dispose ();

                m_selectionProvider = null;
                SynchToSelectionSet ();
            }
        }

        protected override void EnableNavigatorTreeSelectionEvents()
        {
            this.NavigatorTree.SelectChanging += new NavigatorTreeEventHandler(TreeSelectChangingCallback);
            this.NavigatorTree.SelectChanged += new NavigatorTreeEventHandler(TreeSelectChangedCallback);
            this.NavigatorTree.SelectClear += new NavigatorTreeEventHandler(TreeSelectClearCallback);
            this.NavigatorTree.SelectAdd += new NavigatorTreeEventHandler(TreeSelectAddCallback);
            this.NavigatorTree.SelectRemove += new NavigatorTreeEventHandler(TreeSelectRemoveCallback);
        }

        protected override void DisableNavigatorTreeSelectionEvents()
        {
            this.NavigatorTree.SelectChanging -= new NavigatorTreeEventHandler(TreeSelectChangingCallback);
            this.NavigatorTree.SelectChanged -= new NavigatorTreeEventHandler(TreeSelectChangedCallback);
            this.NavigatorTree.SelectClear -= new NavigatorTreeEventHandler(TreeSelectClearCallback);
            this.NavigatorTree.SelectAdd -= new NavigatorTreeEventHandler(TreeSelectAddCallback);
            this.NavigatorTree.SelectRemove -= new NavigatorTreeEventHandler(TreeSelectRemoveCallback);
        }

        /// <summary>
        /// Reference attachment and tag elements never get an element node. Shared cells, saved
        /// views and groups follow their own show flags, and text follows ShowTextStyles only when
        /// its handler type equals XAttributeHandlerType. All other elements, including text with
        /// another handler type, follow ShowElements.
        /// </summary>
        protected override unsafe bool AllowToCreateNavigatorNode(Element elementIn)
        {
            if (Element.ElementType.ReferenceAttachment == elementIn.Type || Element.ElementType.Tag == elementIn.Type)
                return false;

            switch (elementIn.Type)
            {
            case Element.ElementType.SharedCell:
                return this.ShowSharedCellDefs;

            case Element.ElementType.Text:
                IElementRef* elementRef = (IElementRef*) elementIn.ElemRef;
                if (XAttributeHandlerType == elementRef->GetHandlerType ())
                    return this.ShowTextStyles;
                break;

            case Element.ElementType.SavedView:
                return this.ShowSavedViews;

            case Element.ElementType.Group:
                return this.ShowNamedGroups;
            }

            //  Its just an element ...
            return this.ShowElements;
        }

        /// <summary>
        /// The element is removed from the tree first, and then the level nodes are refilled,
        /// because removing an element can change which levels count as used.
        /// </summary>
        protected override unsafe void RemoveElement (DgnModelRef* modelRefIn, IElementRef* elementRefIn)
        {
            //  Set the pair to NULL so that if we loose and regain focus on the Active Missing Attachments Dialog, it will query for the dependencies
            //  of the missing attachment again.  The pair may be stale
            m_activeMissingHdlrTransactionPair = null;

            base.RemoveElement (modelRefIn, elementRefIn);

            UpdateForLevelUsage (modelRefIn);
        }

        /// <summary>
        /// Element types that equal TableElementType skip the level usage update; they are checked
        /// only for dimension style changes.
        /// </summary>
        protected override unsafe void ReplaceElement (DgnModelRef* oldModelRefIn,
                                                IElementRef* oldElementRefIn,
                                                DgnModelRef* newModelRefIn,
                                                IElementRef* newElementRefIn,
                                                Element newElementIn)
        {
            //  Set the pair to NULL so that if we loose and regain focus on the Active Missing Attachments Dialog, it will query for the dependencies
            //  of the missing attachment again.  The pair may be stale
            m_activeMissingHdlrTransactionPair = null;

            base.ReplaceElement (oldModelRefIn, oldElementRefIn, newModelRefIn, newElementRefIn, newElementIn);

            if (TableElementType != newElementRefIn->GetElementType ())
                UpdateForLevelUsage (newModelRefIn);

            UpdateDimensionStyleNodes (newModelRefIn, newElementRefIn, oldElementRefIn);
        }

        #endregion

        #region private methods

        private void ReleaseDgnFileObj ()
        {
            DgnFileObject dgnFileObject = m_dgnFileObject;

            if (null == dgnFileObject)
                return;

            // Release the current file reference (if any)...
            dgnFileObject.ReleaseFile ();

            m_dgnFileObject = null;
            m_dgnFileName = null;
        }

        /// <summary>
        /// XAttribute changes and their undo or redo share one handler, so both paths update the
        /// tree the same way.
        /// </summary>
        private void XattributeChangeCallback(Bentley.MicroStation.AddIn addIn, AddIn.XAttributeChangedEventArgs eventArgsIn)
        {
            OnXattributeChange(eventArgsIn.XAttribute, eventArgsIn.Change);
        }

        private void XattributeUndoRedoCallback(Bentley.MicroStation.AddIn addIn, AddIn.XAttributeUndoRedoEventArgs eventArgsIn)
        {
            OnXattributeChange(eventArgsIn.XAttribute, eventArgsIn.Change);
        }

        /// <summary>
        /// Every change goes through ChangeTrackUpdate. A drop also passes the element descriptors
        /// from before and after the change, so the pieces the drop produced can be handled.
        /// </summary>
        private unsafe void ElementChangeCallback(Bentley.MicroStation.AddIn addIn, AddIn.ElementChangedEventArgs eventArgsIn)
        {
            DgnModelRef* modelRef = (DgnModelRef*) eventArgsIn.OldModelRef.ToPointer();
            this.ChangeTrackUpdate (eventArgsIn.NewElement, 
                                    modelRef, 
                                    (IElementRef*) eventArgsIn.OldElementRef.ToPointer(), 
                                    eventArgsIn.Change);
            if (AddIn.ChangeTrackKind.Drop == eventArgsIn.Change)
            {
                msElementDescr* postElemDscrP = (msElementDescr*) eventArgsIn.NewElemDescr.ToPointer();
                msElementDescr* preElemDscrP = (msElementDescr*) eventArgsIn.OldElemDescr.ToPointer();
                ChangeTrackUpdateForDropAction (postElemDscrP, preElemDscrP);
            }
        }

        /// <summary>
        /// Undo and redo take the same route as a direct change, drops included, so the tree ends
        /// in the same state either way.
        /// </summary>
        private unsafe void UndoRedoCallback(Bentley.MicroStation.AddIn addIn, AddIn.ElementUndoRedoEventArgs eventArgsIn)
        {
            DgnModelRef* modelRef = (DgnModelRef*) eventArgsIn.OldModelRef.ToPointer();
            this.ChangeTrackUpdate (eventArgsIn.NewElement, 
                                    modelRef, 
                                    (IElementRef*) eventArgsIn.OldElementRef.ToPointer(), 
                                    eventArgsIn.Change);
            if (AddIn.ChangeTrackKind.Drop == eventArgsIn.Change)
            {
                msElementDescr* postElemDscrP = (msElementDescr*) eventArgsIn.NewElemDescr.ToPointer();
                msElementDescr* preElemDscrP = (msElementDescr*) eventArgsIn.OldElemDescr.ToPointer();
                ChangeTrackUpdateForDropAction (postElemDscrP, preElemDscrP);
            }
        }

        /// <summary>
        /// If the modified attachment has no node (for example, because attachments are not shown),
        /// nothing is refreshed.
        /// </summary>
        private unsafe void ReferenceModifiedCallback (AddIn addIn, AddIn.ReferenceModifiedEventArgs eventArgsIn)
        {
            DgnModelRef* modelRef = (DgnModelRef*)eventArgsIn.ReferenceAttachment.DgnModelRefPtr;
            NavigatorNode navigatorNode = GetNavigatorNodeForModelRef (modelRef);
            if (null == navigatorNode)
                return;

            navigatorNode.Refresh ();
        }

        /// <summary>
        /// Activate only records the style id. A later Modify, which may come from undo or redo,
        /// then refreshes the node of that remembered style as well as the node of the style named
        /// in the event. No refresh happens while the header has no children or is being edited.
        /// </summary>
        private void DimensionStyleChangedCallBack(AddIn addIn, AddIn.DimensionStyleChangeEventArgs eventArgsIn)
        {
            NavFileObj fileAdapter = this.FileAdapter;
            if (null == fileAdapter)
                return;

            NavigatorNode dimParentNode = fileAdapter.DimensionStyleParentNode;
            if (null == dimParentNode)
                return;

            if (eventArgsIn.ChangeType == AddIn.DimensionStyleChangeEventArgs.StyleChangedTypes.Activate)  // logging who is active now for check undo/redo change
            {
                m_lastActiveDimStyle = eventArgsIn.Style;
            }
            else if (eventArgsIn.ChangeType == AddIn.DimensionStyleChangeEventArgs.StyleChangedTypes.Modify)
            {
                if (0 == dimParentNode.ChildCount || dimParentNode.IsBeingEdited())
                    return;

                foreach (NavigatorNode dimNode in dimParentNode.Children)
                {
                    NavDimStyle dimStyle = dimNode.DomainAdapter as NavDimStyle;
                    if (!(null != dimStyle))
                        continue;

                    if (dimStyle.StyleId == m_lastActiveDimStyle || dimStyle.StyleId == eventArgsIn.Style)
                        dimNode.Refresh();
                }
            }

        }

        /// <summary>
        /// Editor model refs and the types after DIALOGITEM up to MULTITHREADED_REFERENCE are
        /// ignored. For every other model ref, the named groups are refilled first and then the
        /// parent of its node, meaning the models or file header node, is refilled.
        /// </summary>
        private unsafe void ModelRefDestroyedCallBack(Bentley.MicroStation.AddIn addIn, AddIn.ModelRefDestroyedEventArgs eventArgsIn)
        {
            DgnModelRef* modelRef = (DgnModelRef*) eventArgsIn.ModelRef.ToPointer ();
            if (null == modelRef)
                return;

            DgnModelRefType modelRefType = modelRef->GetModelRefType ();
            if (modelRefType == DgnModelRefType.EDITOR)
                return;

            if ((modelRefType > DgnModelRefType.DIALOGITEM) && (modelRefType <= DgnModelRefType.MULTITHREADED_REFERENCE))
                return;

            // Named Groups/Element Templates don't get updated when their member is referenced
            this.RefillNamedGroups (modelRef);

            // Get the model or attachment node
            NavigatorNode navigatorNode = GetNavigatorNodeForModelRef (modelRef);
            if (null != navigatorNode)
            {
                //  Get the models or file header element node
                NavigatorNode parentNavigatorNode = navigatorNode.Parent;
                if (null != parentNavigatorNode)
                    parentNavigatorNode.RefillChildren ();
            }
        }                                            

        /// <summary>
        /// Only elements that are on DimensionStylesLevel and have type TableElementType cause a
        /// refill. Headers that have never been filled, or that are being edited, are left alone.
        /// </summary>
        private unsafe void UpdateDimensionStyleNodes (DgnModelRef* newModelRefIn, IElementRef* newElementRefIn, IElementRef* oldElementRefIn)
        {
            if (DimensionStylesLevel != newElementRefIn->GetLevel() || TableElementType != newElementRefIn->GetElementType())
                return;

            NavFileObj fileAdapter = this.FileAdapter;
            if (null == fileAdapter)
                return;

            NavigatorNode dimParentNode = fileAdapter.DimensionStyleParentNode;
            if (null == dimParentNode || !dimParentNode.AreChildrenFilled || dimParentNode.IsBeingEdited())
                return;

            dimParentNode.RefillChildren ();
        }

        #endregion

        #region Navigator tree event callbacks

        /// <summary>
        /// This flag marks that the tree itself started the selection change, so the selection
        /// callbacks can tell it apart from a drawing-driven change.
        /// </summary>
        private void TreeSelectChangingCallback(object senderIn, NavigatorTreeEventArgs eventArgsIn)
        {
            m_inTreeSelectChange = true;
        }

        /// <summary>
        /// Clearing the selection is handled as removing every node in the event.
        /// </summary>
        private void TreeSelectClearCallback(object senderIn, NavigatorTreeEventArgs eventArgsIn)
        {
            this.TreeSelectRemoveCallback (senderIn, eventArgsIn);
        }

        /// <summary>
        /// Element nodes are skipped here because their highlighting follows the drawing's
        /// selection set. Attachments also send a reference-focused dialog message before the node
        /// is highlighted.
        /// </summary>
        private unsafe void TreeSelectAddCallback(object senderIn, NavigatorTreeEventArgs eventArgsIn)
        {
            List<NavigatorNode> selectedNodes = eventArgsIn.Nodes;
            if (null == selectedNodes || 0 == selectedNodes.Count)
                return;
                
            foreach (NavigatorNode navigatorNode in selectedNodes)
            {
                NavigatorNode aNavigatorNode = navigatorNode;
                
                // Is this an element?
                if (null != (aNavigatorNode.DomainAdapter as NavElement))
                {
                    continue;
                }
                
                // Is this an attachment?
                NavAttachment navAttachment = aNavigatorNode.DomainAdapter as NavAttachment;
                
                if (null != navAttachment)
                {
                    DgnMacroMessagePublisher.SendDialogMessage (DgnMacroMessagePublisher.DialogMessagePublishKinds.ReferenceFileFocused, 
                                                                   navAttachment.DgnModelRef);
                }
                
                aNavigatorNode.HiliteDomainObject ();
            }
        }

        /// <summary>
        /// This mirrors TreeSelectAddCallback: element nodes are skipped, attachments send a
        /// lost-focus message, and every other node is dehighlighted.
        /// </summary>
        private unsafe void TreeSelectRemoveCallback(object senderIn, NavigatorTreeEventArgs eventArgsIn)
        {
            List<NavigatorNode> selectedNodes = eventArgsIn.Nodes;
            if (null == selectedNodes || 0 == selectedNodes.Count)
                return;
                
            foreach (NavigatorNode navigatorNode in selectedNodes)
            {
                NavigatorNode aNavigatorNode = navigatorNode;
                
                // Is this an element?
                if (null != (aNavigatorNode.DomainAdapter as NavElement))
                    continue;

                // Is this an attachment?
                NavAttachment navAttachment = aNavigatorNode.DomainAdapter as NavAttachment;

                if (null != navAttachment)
                {
                    DgnMacroMessagePublisher.SendDialogMessage (DgnMacroMessagePublisher.DialogMessagePublishKinds.ReferenceModelLostFocus, 
                                                                  navAttachment.DgnModelRef);
                }

                aNavigatorNode.DehiliteDomainObject();
            }
        }

        /// <summary>
        /// When a node expands, each child element that is already in the drawing's selection set
        /// is marked selected, without raising tree selection events. Secondary references, which
        /// have a PrimaryNode, are skipped. Nothing is added while the tree ignores selection state
        /// changes.
        /// </summary>
        private unsafe void TreeExpandCallback(object senderIn, NavigatorTreeEventArgs eventArgsIn)
        {
            NavigatorNode parentNode = eventArgsIn.Nodes[ 0 ];
            if (null == parentNode.Children)
                return;

            // We need to check for "selected" we may not want to hilite all the expanded children.

            NavigatorTree navigatorTree = this.NavigatorTree;
            foreach(NavigatorNode childNode in parentNode.Children)
            {
                // Need to check pritimary node to handle a bug that occurs when a tree node is a secondary reference of another node.
                // The secondary reference is always show as being unselected.
                if (null != childNode.PrimaryNode)
                    continue;

                NavElement navElement = childNode.DomainAdapter as NavElement;
                if (null == navElement)
                    continue;

                if (DgnMSFind.IsInSelectionSet (navElement.DgnElementRef, navElement.DgnModelRef) != 0 
                    && !navigatorTree.IgnoreSelectStateChange)
                {
                    navigatorTree.AddNavigatorNodeToSelectionRaw (childNode);
                }
            }
        }

        #endregion Navigator tree event callbacks

        #region Model, Attachment, and Level handlers

        /// <summary>
        /// This method is called when the current model changes.  When the new active model lives in another file than the old one,
        /// the text style, dimension style, tag set and shared cell nodes are refilled.
        /// </summary>
        /// <param name="oldModelRefIn">The model that is no longer active</param>
        /// <param name="newModelRefIn">The new active model</param>
        protected virtual unsafe void OnModelActivation (DgnModelRef* oldModelRefIn, DgnModelRef* newModelRefIn)
        {
            // The style, tag set and shared cell nodes are refilled only when both models are
            // known and their resource files differ. Switching between models of the same file
            // keeps the existing nodes.
            if (null != oldModelRefIn && null != newModelRefIn &&
                    DgnModelApi.RscFileOfModelCP (oldModelRefIn) != DgnModelApi.RscFileOfModelCP (newModelRefIn))
            {
                NavFileObj navFileObj = this.FileAdapter;
                if (null != navFileObj)
                {
                    NavigatorNode textStyleParent = navFileObj.TextStyleParentNode;
                    if (null != textStyleParent)
                        textStyleParent.RefillChildren();

                    NavigatorNode dimStyleParent = navFileObj.DimensionStyleParentNode;
                    if (null != dimStyleParent)
                        dimStyleParent.RefillChildren();

                    NavigatorNode tagSetParent = navFileObj.TagSetParentNode;
                    if (null != tagSetParent)
                        tagSetParent.RefillChildren ();

                    NavigatorNode sharedCellParent = navFileObj.SharedCellParentNode;
                    if (null != sharedCellParent)
                        sharedCellParent.RefillChildren();
                }
            }
        }

        /// <summary>
        /// Reloads the File Level parent node to reflect any changes in the level table
        /// </summary>
        private void ReloadFileLevels ()
        {
            NavFileObj navFileObj = this.FileAdapter;
            if (null == navFileObj)
                return;

            // Get the File Level parent node
            NavigatorNode levelParent = navFileObj.LevelParentNode;
            // A header that is being edited is not reloaded, so the user's in-place edit is not
            // thrown away.
            if (null == levelParent || levelParent.IsBeingEdited())
                return;


            levelParent.Reload();
        }

        /// <summary>
        /// Add a File Level node for the given level
        /// </summary>
        /// <param name="levelIn">LevelObj for the newly added elevel</param>
        /// <param name="positionIn">position in the file that the element was added</param>
        private unsafe void AddFileLevel (Level levelIn, int positionIn)
        {
            NavFileObj navFileObj = this.FileAdapter;
            if (null == navFileObj)
                return;

            // Get the model or attachment
            DgnModelRef* modelRef = (DgnModelRef*) levelIn.DgnModelRefPtr;
            if (null == modelRef)
                return;

            // Get the parent level node
            NavigatorNode parent;

            // Levels of this file go under the file level header. Levels of any other file go
            // under the node of that file's model or attachment.
            if (DgnFile.GetFileOfModel(modelRef) == navFileObj.DgnFileObject.NativeDgnFile)
                parent = navFileObj.LevelParentNode;
            else
                parent = GetNavigatorNodeForModelRef (modelRef);

            // Nodes are added only under parents whose children are already filled; an unfilled
            // parent picks the level up when it fills.
            if (null == parent || !parent.AreChildrenFilled)
                return;

            // Add the level
            NavLevel navLevel = new NavLevel (levelIn);
            NavigatorNode navigatorNode = new NavigatorNode (this, navLevel);
            this.NavigatorTree.AddNavigatorNode (parent, navigatorNode, positionIn);
        }

        /// <summary>
        /// Remove the nodes of the given level
        /// </summary>
        /// <param name="levelIn">Level to be removed</param>
        private void RemoveLevel (Level levelIn)
        {
            NavigatorTree navigatorTree = this.NavigatorTree;

            // One level can show up under more than one node, so every registered node for it is
            // removed.
            List<NavigatorNode> navigatorNodes = RegistryLevel.GetNodes (levelIn);
            if (null != navigatorNodes)
                navigatorTree.RemoveNavigatorNodes (navigatorNodes);
        }

        /// <summary>
        /// Only the active model's level header is refilled. It is skipped while it is being
        /// edited.
        /// </summary>
        private unsafe void UpdateForLevelUsage (DgnModelRef* modelRefIn)
        {
            // Don't update the other models (Make it faster)
            if (modelRefIn != DgnModelApi.MdlGetActiveModelRef())
                return;

            // Get the model or attachment node
            NavigatorNode modelNode = GetNavigatorNodeForModelRef (modelRefIn);
            if (null == modelNode)
                return;

            NavModel navModel = modelNode.DomainAdapter as NavModel;
            if (null == navModel)
                return;

            NavigatorNode parentNode = navModel.LevelParentNode;
            if (null == parentNode)
                return;

            if (parentNode.IsBeingEdited())
                return;

            parentNode.RefillChildren();
        }

        /// <summary>
        /// The model node is rebuilt in the same place: its index and parent are read before
        /// removal, and AddModel reinserts it there.
        /// </summary>
        private unsafe void ReplaceModelNode(DgnModelRef* modelRefIn)
        {
            NavigatorNode existingModelNode = GetNavigatorNodeForModelRef(modelRefIn);
            if (null == existingModelNode)
                return;

            int modelIndex = existingModelNode.IndexUnderParent;
            NavigatorNode parentNode = existingModelNode.Parent;
            this.NavigatorTree.RemoveNavigatorNode(existingModelNode);

            AddModel (parentNode, modelRefIn, modelIndex, modelRefIn->IsActive());
        }

        /// <summary>
        /// A refill is needed when the model that is now active is a FILE model ref, or when both
        /// the old and the new model refs are FILE model refs. A null on either side never needs a
        /// refill.
        /// </summary>
        private unsafe bool NeedsRefill (DgnModelRef* before, DgnModelRef* after)
        {
            // only have to refill if due to name change of the model named "Default"
            if (null == before || null == after)
                return false;

            // see if the activated model's name changed
            if (after->IsActive() && (DgnModelRefType.FILE == after->GetModelRefType()))
                return true;

            // if it was name default before and was not the file, don't need refill
            if (DgnModelRefType.FILE != before->GetModelRefType())
                return false;

            // if it was named default and now is the active model, we need to refill
            return DgnModelRefType.FILE == after->GetModelRefType();
        }

        /// <summary>
        /// Replace or refresh the model and/or attachment node that changed from Default being the active model
        /// </summary>
        /// <param name="modelRefIn">The modelref that changed from active to inactive due to the name changing</param>
        private unsafe void RefillOrRefreshActiveModel(DgnModelRef* modelRefIn)
        {
            // Both nodes are looked up before anything is replaced, so later calls can tell
            // whether the active model already had a node.
            if (null == this.NavigatorTree)
                return;

            // get the navigator node for the name-changed model
            NavigatorNode existingModelNode = GetNavigatorNodeForModelRef(modelRefIn);

            // Get the current active model node; this Should have Been the file node or the attachment node (the "Default" model was made active)
            NavigatorNode aModelNode = GetNavigatorNodeForModelRef(DgnModelApi.MdlGetActiveModelRef());

            // if the active model is not filled we should only refresh the old and new models
            if (false == this.FillActiveModel)
            {
                if (null != existingModelNode)
                    existingModelNode.Refresh();

                if (null != aModelNode)
                    aModelNode.Refresh();

                return;
            }

            // The old node is replaced first. If the active model had no node, one is added at the
            // end, and then the active model's node is replaced as well, so it comes out with the
            // correct active state.
            if (NeedsRefill(modelRefIn, DgnModelApi.MdlGetActiveModelRef()))
            {
                ReplaceModelNode (modelRefIn);
                        
                // we couldn't find the active one, so add it
                if (null == aModelNode)
                {
                    AddModel (null, DgnModelApi.MdlGetActiveModelRef(), -1, false);
                }

                ReplaceModelNode (DgnModelApi.MdlGetActiveModelRef()); // replace the "default" model node with the new model node
                this.OnModelActivation (modelRefIn, DgnModelApi.MdlGetActiveModelRef());
            }
            else
            {
                // Because some somtimes current modelRef might not be yet found. We will just found its parent and call RefillChildren.
                if (null != existingModelNode && null != existingModelNode.DomainAdapter as NavAttachment && null != existingModelNode.Parent)
                    existingModelNode.Parent.RefillChildren ();

                // Attachment nodes are refreshed through their parent, because the node for the
                // model ref may not exist yet.
                if (null != aModelNode && null != aModelNode.DomainAdapter as NavAttachment && null != aModelNode.Parent)
                    aModelNode.Parent.RefillChildren ();

                this.OnModelActivation (modelRefIn, DgnModelApi.MdlGetActiveModelRef());
            }
        }

        /// <summary>
        /// This method synchronizes the selection state of this provider with the current dgn selection for the provider.  
        /// Every other node that shows the same element or level as a newly selected node is added to the selection.
        /// </summary>
        /// <param name="navigatorTreeIn">NavigatorTree where the nodes should be selected</param>
        /// <param name="nodesIn">A list of NavigatorNodes that were recently added to the selection</param>
        private unsafe void AddSynchronousSelectionNodes(NavigatorTree navigatorTreeIn, List<NavigatorNode> nodesIn)
        {
            // Every other node of the same element or level is collected and added in one raw
            // call, which raises no selection events. Nodes already selected and the source node
            // itself are skipped, so there are no duplicates.
            if (false == this.SynchronousNodeSelection || null == nodesIn)
                return;

            // Map the native selection into the Navigator selection, if the SynchronousNodeSelection property is true
            List<NavigatorNode> navigatorNodes;
            List<NavigatorNode> relatedNodes = new List<NavigatorNode>();
            foreach (NavigatorNode aNavigatorNode in nodesIn)
            {
                navigatorNodes = null;

                // Is this an element?
                NavElement navElement = aNavigatorNode.DomainAdapter as NavElement;

                if (null != navElement)
                {
                    IElementRef* elementRef = navElement.DgnElementRef;
                    navigatorNodes = GetNavigatorNodesForElementRef(elementRef);
                }
                else
                {
                    // Is this a level?
                    NavLevel navLevel = aNavigatorNode.DomainAdapter as NavLevel;
                    if (null != navLevel)
                    {
                        Level level = navLevel.Level;
                        navigatorNodes = GetNavigatorNodesForLevel (level);
                    }
                    else
                    {
                        navigatorNodes = null;
                    }
                }

                if (null != navigatorNodes)
                {
                    foreach (NavigatorNode aRelatedNode in navigatorNodes)
                    {
                        if (ReferenceEquals (aRelatedNode, aNavigatorNode))
                            continue;

                        if (!aRelatedNode.IsSelected)
                            relatedNodes.Add (aRelatedNode);
                    }
                }
            }
            navigatorTreeIn.AddNavigatorNodesToSelectionRaw (relatedNodes);
        }

        /// <summary>
        /// Refills the named group nodes of the active model when one of their members belongs to the given model.
        /// </summary>
        private unsafe void RefillNamedGroups(DgnModelRef* modelRef)
        {
            // The named group header is refilled only if some group under the active model has a
            // member element from the given model ref. The search stops at the first match.
            NavigatorNode activeNode = this.GetNavigatorNodeForModelRef(DgnModelApi.MdlGetActiveModelRef());
            NavModel activeModel;
            if (null == activeNode || null == (activeModel = activeNode.DomainAdapter as NavModel))
                return;

            NavigatorNode namedGroupParentNode = activeModel.NamedGroupParentNode;
            if (null == namedGroupParentNode || null == namedGroupParentNode.DomainAdapter as NavNamedGroupHeader)
                return;

            List<NavigatorNode> groupNodes = namedGroupParentNode.Children;
            if (null == groupNodes)
                return;

            bool lookForChild = false;
            foreach (NavigatorNode groupNode in groupNodes)
            {
                List<NavigatorNode> children = groupNode.Children;
                if (null == children)
                    continue;

                foreach (NavigatorNode childNode in children)
                {
                    NavElement child = childNode.DomainAdapter as NavElement;
                    if (null == child)
                        continue;

                    if (child.DgnModelRef == modelRef)
                    {
                        lookForChild = true;
                        break;
                    }
                }
                if (lookForChild)
                    break;
            }

            if (lookForChild)
                namedGroupParentNode.RefillChildren();
        }

        #endregion Model, Attachment, and Level handlers

        #region Properties

        /// <summary>
        /// Get/Set the DgnFileObject associated with this provider.  Setting this property will release the existing file (if any).
        ///
        /// The file reference (#addRefs) associated with the DgnFileObject is "kept" while the DgnFileObject is "owned" by the DgnFileProvider.
        /// When it ia replaced it will be released.
        /// </summary>
        protected DgnFileObject DgnFileObject
        {
            get
            {
                // The file is loaded lazily from DgnFileName: the DWG loader is tried first, and
                // if it returns null the file is loaded as a DGN file.
                if (null == m_dgnFileObject && null != this.DgnFileName)
                {
                    DgnFileObject dgnFileObject = Bentley.Internal.RealDwg.DwgFileWrapper.LoadMasterDwgFile (this.DgnFileName); // DWG
                    m_dgnFileObject = dgnFileObject;

                    if (null == dgnFileObject)
                        m_dgnFileObject = Bentley.Internal.MicroStation.DgnFileObject.LoadFile (this.DgnFileName, 1, false); // DGN
                }

                return m_dgnFileObject;
            }

            set
            {
                // Assigning the same object does nothing, so the provider's own file reference is
                // not released by mistake. Any other assignment releases the previous file and
                // takes the file name from the new object, or null.
                if (m_dgnFileObject == value)
                    return;    // nothing to do

                // Release any current file reference...
                ReleaseDgnFileObj ();

                m_dgnFileObject = value;

                // If setting the DgnFileObject to null, reset the cache file name too
                m_dgnFileName = (null != value) ? value.Filename : null;
            }
        }

        /// <summary>
        /// Get the <see cref="NavFileObj"/> associated with this provider 
        /// </summary>
        private NavFileObj FileAdapter
        {
            get
            {
                NavigatorTree navigatorTree = this.NavigatorTree;
                if (null == navigatorTree)
                    return null;

                NavigatorNode rootNode = navigatorTree.RootNavigatorNode;
                if (null == rootNode)
                    return null;

                return rootNode.DomainAdapter as NavFileObj;
            }
        }

        /// <summary>
        /// This method will return the name of the opened dgnFile
        /// </summary>
        public string DgnFileName
        {
            get
            {
                return m_dgnFileName;
            }

            set
            {
                // Changing the name drops the current file, which the DgnFileObject getter then
                // loads again lazily on Reload. Setting the same name does nothing and causes no
                // reload.
                if (m_dgnFileName == value)
                    return;     // nothing to do

                // If the name is not changing 
                if (m_dgnFileName != null && m_dgnFileName.Equals (value)) 
                    return;

                // Release any current file reference...
                ReleaseDgnFileObj ();

                m_dgnFileName = value;

                Reload ();  // reopen the provider
            }
        }

        /// <summary>
        /// Returns true if the currently opened DgnFile allows write/update.
        /// </summary>
        public unsafe bool IsEditable
        {
            // A file access value of 0 means the file can be edited. Reading this property may
            // load the file.
            get { return (0 == DgnFile.GetFileAccess(this.DgnFileObject.NativeDgnFile)) ? true : false; }
        }

        /// <summary>
        /// A provider instance can respond or not to active dgnFile changes. Currently only, single-file instances respond to 
        /// active dgnFile changes.
        /// </summary>
        public bool RespondsToActiveFileChange
        {
            get
            {
                return m_respondsToActiveFileChange;
            }

            set
            {
                if (m_respondsToActiveFileChange != value)
                {
                    m_respondsToActiveFileChange = value;
                }
            }
        }

        /// <summary>
        /// Gets and sets whether to highlight/hilite the corresponding MicroStation
        /// element in the view when a <see cref="NavElement"/> is selected in the Navigator tree
        /// </summary>
        public bool SynchronousNodeSelection
        {
            get
            {
                return m_synchronousNodeSelection;
            }

            set
            {
                if (m_synchronousNodeSelection != value)
                {
                    m_synchronousNodeSelection = value;
                }
            }
        }

        public virtual bool ShowFileLevels { get; set; }

        public virtual bool OrganizeFileLevelsByHeader { get; set; }

        public virtual bool ShowUsedFileLevelsOnly { get; set; }

        public virtual bool ShowModelLevels { get; set; }

        public virtual bool OrganizeModelLevelsByHeader { get; set; }

        public virtual bool ShowUsedModelLevelsOnly { get; set; }

        public virtual bool ShowModels { get; set; }

        public virtual bool OrganizeModelsByHeader { get; set; }

        public virtual bool FillActiveModel { get; set; }

        public virtual bool ShowAttachments { get; set; }

        public virtual bool ShowNestedAttachments { get; set; }

        public virtual bool OrganizeAttachmentsByHeader { get; set; }

        public virtual bool ShowSavedViews { get; set; }

        public virtual bool OrganizeSavedViewsByHeader { get; set; }

        public virtual bool ShowNamedGroups { get; set; }

        public virtual bool OrganizeNamedGroupsByHeader { get; set; }

        public virtual bool ShowNamedGroupElements { get; set; }

        public virtual bool ShowElements { get; set; }

        public virtual bool OrganizeElementsByHeader { get; set; }

        public virtual bool ShowRasters { get; set; }

        public virtual bool OrganizeRastersByHeader { get; set; }

        public virtual bool ShowPointClouds { get; set; }

        public virtual bool OrganizePointCloudsByHeader { get; set; }

        public virtual NavigatorOrganizeStyle ElementOrganizeStyle
        {
            get
            {
                return m_elementOrganizeStyle;
            }
            set
            {
                m_elementOrganizeStyle = value;
            }
        }

        public virtual string ElementOrganizePropertyName { get; set; }

        public virtual bool ShowSharedCellDefs { get; set; }

        public virtual bool ShowTextStyles { get; set; }

        public virtual bool ShowDimStyles { get; set; }

        public virtual bool ShowTagSetDefs { get; set; }

        #endregion Properties

        #region Event tracking

        /// <summary>
        /// What gets subscribed depends on RespondsToActiveFileChange and the show flags at the
        /// moment of the call. DisableEventTracking reads the same flags, so changing a flag while
        /// enabled leaves the subscribe and unsubscribe calls out of step.
        /// </summary>
        public virtual void EnableEventTracking ()
        {
            if (RespondsToActiveFileChange)
                AddIn.NewDesignFileEvent += new AddIn.NewDesignFileEventHandler (FileChangeCallback);

            AddIn.CompressDesignFileEvent += new AddIn.CompressDesignFileEventHandler (CompressFileCallback);

            if (ShowModels || ShowAttachments)
                AddIn.ModelRefDestroyedEvent += new AddIn.ModelRefDestroyedEventHandler (ModelRefDestroyedCallBack);

            if (ShowModels)
                AddIn.ModelChangedEvent += new AddIn.ModelChangedEventHandler (ModelChangedCallback);

            if (ShowAttachments)
            {
                AddIn.ReferenceAttachedEvent += new AddIn.ReferenceAttachedEventHandler (ReferenceAttachedCallback);
                AddIn.ReferenceDetachedEvent += new AddIn.ReferenceDetachedEventHandler (ReferenceDetachedCallback);
                AddIn.ReferenceModifiedEvent += new AddIn.ReferenceModifiedEventHandler (ReferenceModifiedCallback);
            }

            // Element and XAttribute events are needed whenever elements, saved views or
            // used-level filters are shown, because any of those can change when an element
            // changes.
            if (ShowElements || ShowSavedViews || ShowUsedModelLevelsOnly || ShowUsedFileLevelsOnly)
            {
                AddIn.ElementChangedEvent += new AddIn.ElementChangedEventHandler (ElementChangeCallback);
                AddIn.ElementUndoRedoEvent += new AddIn.ElementUndoRedoEventHandler (UndoRedoCallback);
                AddIn.XAttributeChangedEvent += new AddIn.XAttributeChangedEventHandler (XattributeChangeCallback);
                AddIn.XAttributeUndoRedoEvent += new AddIn.XAttributeUndoRedoEventHandler (XattributeUndoRedoCallback);
            }

            if (ShowElements)
            {
                AddIn.SelectionChangedEvent += new AddIn.SelectionChangedEventHandler (ElementSelectionCallback);
                // The expand handler is subscribed here, but DisableEventTracking does not
                // unsubscribe it.
                this.NavigatorTree.ExpandNode += new NavigatorTreeEventHandler (TreeExpandCallback);
                EnableNavigatorTreeSelectionEvents ();
            }

            if (ShowFileLevels)
                AddIn.LevelChangeEvent += new AddIn.LevelChangeEventHandler (LevelChangeCallback);

            if (ShowTextStyles)
                AddIn.TextStyleChangedEvent += new AddIn.TextStyleChangeEventHandler (TextStyleChangedCallBack);

            if (ShowDimStyles)
                AddIn.DimensionStyleChangeEvent += new AddIn.DimensionStyleChangeEventHandler (DimensionStyleChangedCallBack);
        }

        public virtual void DisableEventTracking ()
        {
            if (RespondsToActiveFileChange)
                AddIn.NewDesignFileEvent -= new AddIn.NewDesignFileEventHandler (FileChangeCallback);

            AddIn.CompressDesignFileEvent -= new AddIn.CompressDesignFileEventHandler (CompressFileCallback);

            if (ShowModels || ShowAttachments)
                AddIn.ModelRefDestroyedEvent -= new AddIn.ModelRefDestroyedEventHandler (ModelRefDestroyedCallBack);

            if (ShowModels)
                AddIn.ModelChangedEvent -= new AddIn.ModelChangedEventHandler (ModelChangedCallback);

            if (ShowAttachments)
            {
                AddIn.ReferenceAttachedEvent -= new AddIn.ReferenceAttachedEventHandler (ReferenceAttachedCallback);
                AddIn.ReferenceDetachedEvent -= new AddIn.ReferenceDetachedEventHandler (ReferenceDetachedCallback);
                AddIn.ReferenceModifiedEvent -= new AddIn.ReferenceModifiedEventHandler (ReferenceModifiedCallback);
            }

            if (ShowElements || ShowSavedViews || ShowUsedModelLevelsOnly || ShowUsedFileLevelsOnly)
            {
                AddIn.ElementChangedEvent -= new AddIn.ElementChangedEventHandler (ElementChangeCallback);
                AddIn.ElementUndoRedoEvent -= new AddIn.ElementUndoRedoEventHandler (UndoRedoCallback);
                AddIn.XAttributeChangedEvent -= new AddIn.XAttributeChangedEventHandler (XattributeChangeCallback);
                AddIn.XAttributeUndoRedoEvent -= new AddIn.XAttributeUndoRedoEventHandler (XattributeUndoRedoCallback);
            }

            if (ShowElements)
            {
                AddIn.SelectionChangedEvent -= new AddIn.SelectionChangedEventHandler (ElementSelectionCallback);
                DisableNavigatorTreeSelectionEvents ();
            }

            if (ShowFileLevels)
                AddIn.LevelChangeEvent -= new AddIn.LevelChangeEventHandler (LevelChangeCallback);

            if (ShowTextStyles)
                AddIn.TextStyleChangedEvent -= new AddIn.TextStyleChangeEventHandler (TextStyleChangedCallBack);

            if (ShowDimStyles)
                AddIn.DimensionStyleChangeEvent -= new AddIn.DimensionStyleChangeEventHandler (DimensionStyleChangedCallBack);
        }

        #endregion Event tracking

        #region Overrides from NavigatorTreeProviderBase

        /// <summary>
        /// Create a new root node.
        /// </summary>
        /// <returns>The root NavigatorNode</returns>
        public override NavigatorNode CreateRoot()
        {
            DgnNavigatorNodeCreatorManager factory = DgnNavigatorNodeCreatorManager.Get ();
            if (null == factory)
                return null;

            return factory.CreateNavigatorNodeForFile (this, this.DgnFileObject);
        }

        /// <summary>
        /// This provider "owns" the (root) nodes that it produces. This method indicates that the node provided by the node provider allow children, so
        /// do not call the GetRootNode method to see if any exist
        /// </summary>
        /// <param name="nodeIn">The node that we are considering not to add children</param>
        /// <returns>True</returns>
        public override bool DoesAllowChildren (NavigatorNode nodeIn)
        {
            return true;
        }
        #endregion Overrides from NavigatorTreeProviderBase

        #region DgnFileSelectionProvider stuff

        /// <summary>
        /// Returns a ISelectionProvider associated with this ITreeNodeProvider.
        /// </summary>
        /// <param name="addIn">AddIn instance</param>
        /// <param name="__unnamed001"></param>
        public override IProvider GetSelectionProvider(object addIn, IStringLocalizer __unnamed001)
        {
            // Only a MicroStation add-in gets the file selection provider; any other host falls
            // back to the base. The instance is cached until Reload disposes it.
            AddIn microstationAddIn = addIn as AddIn;
            if (null == microstationAddIn)
                return base.GetSelectionProvider(addIn, __unnamed001);

            if (null == m_selectionProvider)
                m_selectionProvider = new DgnFileSelectionProvider (microstationAddIn, "Selection Nodes", this.StringLocalizer, this);

            return m_selectionProvider;
        }
        #endregion DgnFileSelectionProvider stuff

        #region ISelectionHandler

        public virtual void ClearSelection (NavigatorTree treeIn, List<NavigatorNode> navigatorNodesIn)
        {
            _ClearSelection (treeIn, navigatorNodesIn);
        }

        public virtual void AddToSelection (NavigatorTree treeIn, List<NavigatorNode> navigatorNodesIn)
        {
            _AddToSelection (treeIn, navigatorNodesIn);
        }

        public virtual void RemoveFromSelection (NavigatorTree treeIn, List<NavigatorNode> navigatorNodesIn)
        {
            _RemoveFromSelection (treeIn, navigatorNodesIn);
        }

        public virtual void SynchToSelectionSet ()
        {
            _SynchToSelectionSet ();
        }

        #endregion ISelectionHandler

        private static List<NavigatorNode> s_preChangeActiveNodes = null;
    }
}

using System;
using System.Collections.Generic;
using Bentley.UI.Controls.WinForms;
using Bentley.MicroStation.InteropServices;
using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
using Bentley.Internal.MicroStation.Elements;
using Bentley.Internal.MicroStation;
using Bentley.Ustn;
using Bentley.Ustn.ElementManager;
using Bentley.Globalization;
using System.Runtime.InteropServices;

namespace Bentley.DesignExplorer.ElementExplorer
{
    /// <summary>
    /// Manages DgnElement navigator node providers.
    /// </summary>
    public abstract partial class DgnProvider : AbstractTreeProvider, IDisplayImageHandler, IElementRefRegistryHolder, IModelRefRegistryHolder, IModelIDRegistryHolder, IDgnCacheRegistryHolder, IDgnFileRegistryHolder, ILevelRegistryHolder, IECQueryHints
        {
        #region Properties
        public static string    PROPERTY_NAME   = "Name";
        public static string    PROPERTY_TYPE   = "Type";
        public static string    PROPERTY_LEVEL  = "Level";
        public static string    PROPERTY_COLOR  = "Color";
        public static string    PROPERTY_STYLE  = "Style";
        public static string    PROPERTY_WEIGHT = "Weight";

        // class segment
        private Bentley.MicroStation.AddIn               m_addIn;
        public Bentley.MicroStation.AddIn                AddIn         { get { return m_addIn; } }

        // element reference to navigator node registry
        private ElementRefRegistry              m_elementRefRegistry;

        // modelref to navigator node registry
        private ModelRefNodeRegistry                m_modelRefRegistry;
        
        // modelid to navigator node registry
        private GenericRegistry<Int32>          m_modelIDRegistry;
        
        // dgncache ptr to navigator node registry
        private DgnCacheNodeRegistry                m_dgnCacheRegistry;

        // dgnfile to navigator node registry
        private DgnFileRegistry                 m_dgnFileRegistry;

        // level to navigator node registry
        private GenericRegistry<Bentley.Internal.MicroStation.Level>    m_levelRegistry;

        // text style to navigator node registry
        private GenericRegistry<Bentley.Internal.MicroStation.TextStyle>    m_textStyleRegistry;

        // true if we display elements as EC Instances.
        private Boolean                         m_showECInstances;

        public virtual Boolean ShowECInstances
            {
            // The Boolean is marshalled as a single byte for native callers.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return this.m_showECInstances; }
            [param: MarshalAs(UnmanagedType.U1)] set { this.m_showECInstances = value; }
            }
        #endregion //Properties

        #region Constructor/Destructor

        /*---------------------------------------------------------------------------------**//**
        * init the DgnProvider instance, enable EC Instance display
        * @param add-in object which is exposed to LC2
        * @param name of the provider
        * @param string localizer, localization in resource files.
        * @param image name - will use vendor's images dir provider to locate this.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public DgnProvider (Bentley.MicroStation.AddIn addIn, String nameIn, IStringLocalizer stringLocalizerIn, String imageNameIn) : base (addIn, nameIn, stringLocalizerIn, imageNameIn)
            {
            m_addIn = addIn;
            // EC instance display is on by default for both constructors.
            this.ShowECInstances = true;
            }

        /*---------------------------------------------------------------------------------**//**
        * Construct the AbstractFederatedData object with the given name using the vendors directory
        * for images.
        * @param addIn The vendor which owns this AbstractFederatedData.
        * @param nameIn The name of this data instance.
        * @param stringLocalizerIn The object used to localize Strings. (cannot be null)
        * @remark You should generally use the constructor where you explicitly supply the imagename
        * because otherwise you can't control the path for your AbstractFederatedData's image or get
        * a localized name.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public DgnProvider (Bentley.MicroStation.AddIn addIn, String nameIn, IStringLocalizer stringLocalizerIn) : base (addIn, nameIn, stringLocalizerIn)
            {
            m_addIn = addIn;
            this.ShowECInstances = true;
            }
        #endregion //Constructor/Destructor

        #region Utilities

        /*---------------------------------------------------------------------------------**//**
        * Remove the registries, called when files close.
        +---------------+---------------+---------------+---------------+---------------+------*/
         private void Cleanup ()
            {
            // Every registry except the text-style one is torn down here.
            this.DeleteElementRefRegistry ();
            this.DeleteModelRefRegistry ();
            this.DeleteModelIDRegistry ();
            this.DeleteDgnCacheRegistry ();
            this.DeleteDgnFileRegistry ();
            this.DeleteLevelRegistry ();
            }

        /*---------------------------------------------------------------------------------**//**
        * Name      : GetImageIndexForProperty
        * 
        * Description: Internal utility function that returns the index of the correct image
        * for a given property type.
        *
        * Params     : nodeIn - The node the image index is requested for.
        *              imageTypeIn - Normal, Selected or Expanded.
        *              propertyNameIn - Name of the navigator property node.
        *
        * Returns    : index as shown.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private Int32 GetImageIndexForProperty (NavigatorNode nodeIn, ImageType imageTypeIn, String propertyNameIn)
            {
            DesignExplorerPackage.DesignExplorer designExplorer;
            ElementExplorer elementExplorer;
            String imageName;

            designExplorer  = DesignExplorerPackage.DesignExplorer.Get ();
            elementExplorer = ElementExplorer.Get ();
            imageName = "Properties";
            
            // Name and Type organizers borrow the image of their first child so the group looks
            // like what it holds. With no child, the code falls through and uses the generic
            // "Properties" image.
            if (propertyNameIn.Equals (PROPERTY_NAME) || propertyNameIn.Equals (PROPERTY_TYPE))
                {
                // use the image of the first child (if there is one) - for name and type properties

                NavigatorNode firstChild;

                firstChild = nodeIn.GetChild (0);
                if (null != firstChild)
                    return GetImageIndex (firstChild, imageTypeIn);
                }
            
            else if (propertyNameIn.Equals (PROPERTY_LEVEL))
                {
                imageName = "Level";
                }
            else if (propertyNameIn.Equals (PROPERTY_COLOR))
                {
                imageName = "IndexColor";
                }
            else if (propertyNameIn.Equals (PROPERTY_STYLE))
                {
                imageName = "LineStyle";
                }
            else if (propertyNameIn.Equals (PROPERTY_WEIGHT))
                {
                imageName = "LineWeight";
                }
                    
            // Every property branch that does not return early ends here. Level, Color, Style and
            // Weight get their own image name; any other property name keeps "Properties".
            return (designExplorer.GetImageIndexFromName (nodeIn.NavigatorTree.NamedImageList, elementExplorer, imageName));
            }

        /*---------------------------------------------------------------------------------**//**
        * Create a navigator node for an element below the given parent node.
        * @remark returns null if no node creator manager is available.
        +---------------+---------------+---------------+---------------+---------------+------*/
        private NavigatorNode CreateNavigatorNodeForElement (NavigatorNode parentRefIn, Bentley.Internal.MicroStation.Elements.Element elementIn)
            {
            DgnNavigatorNodeCreatorManager managerInstance;

            managerInstance = DgnNavigatorNodeCreatorManager.Get ();

            if (null == managerInstance)
                return null;

            // The node is created for the parent's provider, not necessarily this one.
            return managerInstance.CreateNavigatorNodeForElement (parentRefIn.Provider, elementIn);
            }

        /*---------------------------------------------------------------------------------**//**
        * Creates the elementref to navigator node registry. The registry need to be cleaned up on project
        * close.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void CreateElementRefRegistry ()
            {
                this.m_elementRefRegistry = new ElementRefRegistry();
            }
        
        /*---------------------------------------------------------------------------------**//**
        * Creates the modelref to navigator node registry. The registry need to be cleaned up on project
        * close.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void CreateModelRefRegistry ()
            {
            this.m_modelRefRegistry = new ModelRefNodeRegistry ();
            }

        /*---------------------------------------------------------------------------------**//**
        * Creates the modelid to navigator node registry. The registry need to be cleaned up on project
        * close.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void CreateModelIDRegistry ()
            {
            this.m_modelIDRegistry = new GenericRegistry<Int32> ();
            }

        /*---------------------------------------------------------------------------------**//**
        * Creates the dgncache ptr to navigator node registry. The registry need to be cleaned up on project
        * close.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void CreateDgnCacheRegistry ()
            {
            this.m_dgnCacheRegistry = new DgnCacheNodeRegistry ();
            }

        /*---------------------------------------------------------------------------------**//**
        * Creates the dgnfile to navigator node registry. The registry need to be cleaned up on project
        * close.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void CreateDgnFileRegistry ()
            {
            this.m_dgnFileRegistry = new DgnFileRegistry ();
            }

        /*---------------------------------------------------------------------------------**//**
        * Creates the level to navigator node registry. The registry need to be cleaned up on project
        * close.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void CreateLevelRegistry ()
            {
            this.m_levelRegistry = new GenericRegistry<Bentley.Internal.MicroStation.Level> ();
            }

        /*---------------------------------------------------------------------------------**//**
        * Deletes the elementref to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void DeleteElementRefRegistry ()
            {
            ElementRefRegistry oldRegistry = this.m_elementRefRegistry;
            
            if (null == oldRegistry)
                {
                return;
                }

            // The registry is disposed only if it implements IDisposable, but the field is always
            // cleared. After this, every lookup returns null until Create is called again.
            IDisposable disposable = oldRegistry as IDisposable;
            if (null != disposable)
                {                
                disposable.Dispose();
                }
            
            this.m_elementRefRegistry = null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Deletes the modelref to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void DeleteModelRefRegistry ()
            {
            ModelRefNodeRegistry oldRegistry = this.m_modelRefRegistry;
            
            if (null == oldRegistry)
                {
                return;
                }

            IDisposable disposable = oldRegistry as IDisposable;
            if (null != disposable)
                {                
                disposable.Dispose();
                }
            
            this.m_modelRefRegistry = null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Deletes the modelid to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void DeleteModelIDRegistry ()
            {
            GenericRegistry<Int32> oldRegistry = this.m_modelIDRegistry;
            
            if (null == oldRegistry)
                {
                return;
                }

            IDisposable disposable = oldRegistry as IDisposable;
            if (null != disposable)
                {                
                disposable.Dispose();
                }
            
            this.m_modelIDRegistry = null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Deletes the dgncache ptr to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void DeleteDgnCacheRegistry ()
            {
            DgnCacheNodeRegistry oldRegistry = this.m_dgnCacheRegistry;
            
            if (null == oldRegistry)
                {
                return;
                }

            IDisposable disposable = oldRegistry as IDisposable;
            if (null != disposable)
                {                
                disposable.Dispose();
                }
            
            this.m_dgnCacheRegistry = null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Deletes the dgnfile to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void DeleteDgnFileRegistry ()
            {
            DgnFileRegistry oldRegistry = this.m_dgnFileRegistry;
            
            if (null == oldRegistry)
                {
                return;
                }

            ((IDisposable)oldRegistry).Dispose ();            
            this.m_dgnFileRegistry = null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Deletes the level to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void DeleteLevelRegistry ()
            {
            GenericRegistry<Bentley.Internal.MicroStation.Level> oldRegistry = this.m_levelRegistry;
            
            if (null == oldRegistry)
                {
                return;
                }

            IDisposable disposable = oldRegistry as IDisposable;
            if (null != disposable)
                {                
                disposable.Dispose();
                }
            
            this.m_levelRegistry = null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Re-Allocates the elementref to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void ReloadElementRefRegistry ()
            {
            if (null != this.m_elementRefRegistry)
                {
                // Delete runs before Create so the old registry is disposed before its replacement
                // is assigned.
                this.DeleteElementRefRegistry ();
                this.CreateElementRefRegistry ();
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Re-Allocates the modelref to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void ReloadModelRefRegistry ()
            {
            if (null != this.m_modelRefRegistry)
                {
                this.DeleteModelRefRegistry ();
                this.CreateModelRefRegistry ();
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Re-Allocates the modelID to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void ReloadModelIDRegistry ()
            {
            if (null != this.m_modelIDRegistry)
                {
                this.DeleteModelIDRegistry ();
                this.CreateModelIDRegistry ();
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Re-Allocates the dgncache ptr to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void ReloadDgnCacheRegistry ()
            {
            if (null != this.m_dgnCacheRegistry)
                {
                this.DeleteDgnCacheRegistry ();
                this.CreateDgnCacheRegistry ();
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Re-Allocates the dgnfile to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void ReloadDgnFileRegistry ()
            {
            if (null != this.m_dgnFileRegistry)
                {
                this.DeleteDgnFileRegistry ();
                this.CreateDgnFileRegistry ();
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Re-Allocates the level to navigator node registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void ReloadLevelRegistry ()
            {
            if (null != this.m_levelRegistry)
                {
                this.DeleteLevelRegistry ();
                this.CreateLevelRegistry ();
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Handles Element addition/update/removal not accounted for by drag and drop.
        * @param newElementIn (may be null)
        * @param oldModelRefIn (may be unsafe(null))
        * @param oldElementRefIn (may be unsafe(null))
        * @param changeTypeIn The DesignLinks-defined ChangeTrackKind of update being processed.
        * @return none
        * @see ChangeTrackUpdateForElements
        * @see ChangeTrackUpdateForDropAction
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe protected void ChangeTrackUpdate (Bentley.Internal.MicroStation.Elements.Element newElementIn, Bentley.Ustn.DgnModelRef* oldModelRefIn, global::IElementRef* oldElementRefIn, Bentley.MicroStation.AddIn.ChangeTrackKind changeTypeIn)
            {            
            this.ChangeTrackUpdateForElement (newElementIn, oldModelRefIn, oldElementRefIn);
            }

        /*---------------------------------------------------------------------------------**//**
        * Handles Element addition/update/removal not accounted for by drag and drop.
        * @param newElementIn (may be null)
        * @param oldModelRefIn (may be unsafe(null))
        * @param oldElementRefIn (may be unsafe(null))
        * @return none
        * @remark change tracking is not preformed for drag and drop, this method should be
        * used for all ChangeTrackUpdates NOT handled by drag and drop.
        * @see ChangeTrackUpdate
        * @see ChangeTrackUpdateForDropAction
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe protected void ChangeTrackUpdateForElement (Bentley.Internal.MicroStation.Elements.Element newElementIn, Bentley.Ustn.DgnModelRef* oldModelRefIn, global::IElementRef* oldElementRefIn)
            {
            global::IElementRef* newElementRef;
            Bentley.Ustn.DgnModelRef* newModelRef;

            if (null != newElementIn)
                {
                // Both native pointers come from the same element, so newElementRef and
                // newModelRef are either both set or both null.
                newElementRef = (global::IElementRef*) (newElementIn.ElementRef.ToPointer ());
                }
            else
                {
                newElementRef = null;
                }
            
            if (null != newElementIn)
                {
                newModelRef = (Bentley.Ustn.DgnModelRef*) (newElementIn.ModelRef.ToPointer ());
                }
            else
                {
                newModelRef = null;
                }
                
            // How the two refs decide the action: old and new both set means replace; only old set
            // means remove; only new set means add; neither set means nothing happens.
            if (null != oldElementRefIn)
                {
                if (null != newElementRef)
                    {
                    //update element
                    this.ReplaceElement (oldModelRefIn, oldElementRefIn, newModelRef, newElementRef, newElementIn);
                    }
                else
                    {
                    //remove element
                    this.RemoveElement (oldModelRefIn, oldElementRefIn);
                    }
                }
            else
                {
                if (null != newElementRef)
                    {
                    this.AddElement (newModelRef, newElementRef, newElementIn);
                    }
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Handles element change tracking for a drop action.
        * @param newElem The Element Descriptor for the element which was dropped, may be unsafe(null).
        * @param oldElem The Element Descriptor for the element which will be replaced as a result
        * of the drop, may be unsafe(null).
        * @see ChangeTrackUpdateForElement
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe protected void ChangeTrackUpdateForDropAction (msElementDescr* newElem, msElementDescr* oldElem)
            {
            if (null != oldElem)
                {
                // Each descriptor chain is walked from its header's firstElem through h.next until
                // null. Every element in the chain is handled, not just the head.
                msElementDescr* current = oldElem->h.firstElem;
                    
                if (null != current)
                    {
                    do
                        {
                        this.RemoveElement (current->h.dgnModelRef, current->h.elementRef);
                        current = current->h.next;
                        }
                    while (null != current);
                    }
                }
                
            if (null != newElem)
                {
                msElementDescr* current = newElem->h.firstElem;
                    
                if (null != current)
                    {
                    do
                        {
                        // A managed Element is built from the raw refs, because AddElement needs
                        // one alongside the pointers.
                        this.AddElement (current->h.dgnModelRef, current->h.elementRef, Bentley.Internal.MicroStation.Elements.Element.ElementFactory(current->h.elementRef, current->h.dgnModelRef));
                        current = current->h.next;
                        }
                    while (null != current);
                    }
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Create a navigator node for a modelhandle
        * @remark may return null based on the criterion for this technology.
        ************************************************************************************/
        protected NavigatorNode CreateNavigatorNodeForModelHandle (INavigatorTreeProvider providerIn, Bentley.Internal.MicroStation.ModelHandle modelHandleIn)
            {
            DgnNavigatorNodeCreatorManager managerInstance;
            NavigatorNode returnResult;

            // A null model handle or a missing creator manager gives null instead of an exception.
            if (null == modelHandleIn)
                return null;

            managerInstance = DgnNavigatorNodeCreatorManager.Get ();

            if (null == managerInstance)
                return null;
            
            returnResult = managerInstance.CreateNavigatorNodeForModel (providerIn, modelHandleIn);
            return returnResult;
            }

        //attempts to create a NavigatorNode for the given DgnFileObject like DgnFile, or ModelHandle by dispatching the request to the NavigatorNodeCreatorManager
        protected NavigatorNode CreateNavigatorNodeForModelItem (INavigatorTreeProvider providerIn, Bentley.Internal.MicroStation.DgnFileObject dgnFileObjectIn, Bentley.Internal.MicroStation.ModelItem modelItemIn)
            {
            DgnNavigatorNodeCreatorManager managerInstance;
            NavigatorNode returnResult;

            if (null == modelItemIn)
                return null;

            managerInstance = DgnNavigatorNodeCreatorManager.Get ();

            if (null == managerInstance)
                return null;
            
            returnResult = managerInstance.CreateNavigatorNodeForModel (providerIn, dgnFileObjectIn, modelItemIn);
            return returnResult;
            }

        /*---------------------------------------------------------------------------------**//**
        * Clears the existing selection set.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void _ClearSelection (NavigatorTree treeIn, List<NavigatorNode> navigatorNodesIn)
            {
            // The whole drawing selection set is cleared; the tree and node arguments are ignored.
            Module1.mdlSelect_freeAll();
            }
        
        /*---------------------------------------------------------------------------------**//**
        * Adds navigator nodes to the existing selection set.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void _AddToSelection (NavigatorTree treeIn, List<NavigatorNode> navigatorNodesIn)
            {
            if (null != treeIn && null != navigatorNodesIn)
                {
                // Only nodes whose adapter is a NavElement change the drawing selection; other
                // nodes are skipped.
                foreach (NavigatorNode navNode in navigatorNodesIn)
                    {
                    NavElement navElement;                
                    navElement = navNode.DomainAdapter as NavElement;
                    if (null != navElement)
                        {
                        navElement.AddToSelectionSet ();
                        }
                    }
                }
            }
        
        /*---------------------------------------------------------------------------------**//**
        * Removes navigator nodes from the existing selection set.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected void _RemoveFromSelection (NavigatorTree treeIn, List<NavigatorNode> navigatorNodesIn)
            {
            if (null != treeIn && null != navigatorNodesIn)
                {
                foreach (NavigatorNode navNode in navigatorNodesIn)
                    {
                    NavElement navElement;                
                    navElement = navNode.DomainAdapter as NavElement;
                    if (null != navElement)
                        {
                        navElement.RemoveFromSelectionSet ();
                        }
                    }
                }
            }
        

        /*---------------------------------------------------------------------------------**//**
        * Adds the Element associated with the given modelref id and element id from the graphical
        * selection set.
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe protected void _AddToSelectionSet (Bentley.Ustn.DgnModelRef* modelRefIn, global::IElementRef* elementRefIn)
            {
            NavigatorTree localTree = this.NavigatorTree;
            if (!localTree.IgnoreSelectStateChange)
                {
                // The flag is raised before the tree selection is changed, so selection callbacks
                // fired by this update do not feed back into the drawing selection. A call that
                // arrives while the flag is already set does nothing.
                localTree.IgnoreSelectStateChange = true;
                this.DisableNavigatorTreeSelectionEvents();
                List<NavigatorNode> navigatorNodes = this.GetNavigatorNodesForElementRef(elementRefIn);
                if (null != navigatorNodes)
                        {
                        localTree.AddNavigatorNodesToSelection(navigatorNodes);
                        }
                // The flag and the selection events are restored only after the nodes are added,
                // so no event fires for a half-applied selection.
                localTree.IgnoreSelectStateChange = false;
                this.EnableNavigatorTreeSelectionEvents();
                }
            }

        protected virtual void EnableNavigatorTreeSelectionEvents ()
            {
            // do nothing by default. Derived class override should call the next level up or bad navigators will occur
            }

        protected virtual void DisableNavigatorTreeSelectionEvents ()
            {
            // do nothing by default. Derived class override should call the next level up or bad navigators will occur
            }

        /*---------------------------------------------------------------------------------**//**
         * This override allows a concrete child provider to disable node creation
         * @param elementIn the element which will be passed to the node creator
         * @return true if node creation is permitted
        +---------------+---------------+---------------+---------------+---------------+------*/
        [return: MarshalAs (UnmanagedType.U1)] 
        protected virtual Boolean AllowToCreateNavigatorNode (Bentley.Internal.MicroStation.Elements.Element elementIn)
            {
            // Returning true lets every element get a node; derived providers override this to
            // filter.
            return true;
            }

        /*---------------------------------------------------------------------------------**//**
         * Obtains the parents of this element.
         * @param modelRefIn The dgnmodelref which the element resides in.
         * @param elementRefIn The dgnelementref for the given element.
         * @return none
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe protected virtual List<NavigatorNode> GetElementParentNodes (Bentley.Ustn.DgnModelRef* modelRefIn, global::IElementRef* elementRefIn)
            {
            // do nothing by default. Derived class override should call the next level up or bad navigators will occur
            return null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Define the default selection for this provider when it is reloaded or initially
        * opened. The default implementation is to select the root node for flat views or
        * nothing at all for non flat views of the model (this is vendor specific).
        * @remark This method is typically called from within Reload implementations after
        * the nodes are reloaded but before text displays and the view area of this provider
        * are updated.
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected virtual void DefaultSelectionOnReload ()
            {
            NavigatorTree localTree = this.NavigatorTree;
            // Only the tabular layout selects the root node; other layouts start with nothing
            // selected.
            if (NavigatorTreeLayout.Tabular == this.Layout)
                {
                localTree.AddNavigatorNodeToSelection (localTree.RootNavigatorNode);
                }
            }

        /*---------------------------------------------------------------------------------**//**
        * Removes the Element associated with the given modelref id and element id from the
        *  navigatornode tree.
        * @param modelRefIn The dgnmodelref which the element resides in.
        * @param elementRefIn The dgnelemref for the given element.
        * @return none
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe protected virtual void RemoveElement (Bentley.Ustn.DgnModelRef* modelRefIn, global::IElementRef* elementRefIn)
            {
            // Removal is done only for model refs in the visible chain or clip model refs.
            // Elements of any other model ref are left in the tree.
            if (Module1.mdlModelRef_isInVisibleChain (modelRefIn) || Module1.mdlModelRef_isClip (modelRefIn))
                {
                NavigatorTree localTree;
                localTree = this.NavigatorTree;
                List<NavigatorNode> nodes = GetNavigatorNodesForElementRef (elementRefIn);
                if (null != nodes && nodes.Count > 0)
                    {
                    int count;

                    count = nodes.Count;
                    if (0 < count)
                        {
                        uint index;

                        // count is positive here, so the unsigned pre-decrement stops at zero and
                        // cannot wrap.
                        index = (uint) count;
                        do
                            {
                            // The element count is taken once before the loop, so it runs exactly
                            // that many passes and always removes the head of the list. The head
                            // is taken rather than indexing forward because removal is done
                            // through the tree while this list is being walked.
                            localTree.RemoveNavigatorNode (nodes[0]);
                            }
                        while (0 < --index);
                        }
                    }
                }
            }

        unsafe protected virtual void RefreshElement (global::IElementRef* elementRefIn)
        {

        NavigatorTree localTree;
        localTree = this.NavigatorTree;
        List<NavigatorNode> nodes = GetNavigatorNodesForElementRef(elementRefIn);

        if (null != nodes)
            {
            foreach(NavigatorNode node in nodes)
                 {
                 node.Refresh();
                 }
            }
        }
                
        /*---------------------------------------------------------------------------------**//**
        * Returns a hash code of an Navigator node. In some cases the navigation provider depends on the
        * DomainAdapter to return the unique item such as NavElement. In this case, this method is overridden
        * to delegate to the DomainAdapter. In other cases, DomainAdapter and DomainObject are null
        * such as in the FlatElementsProvider, the behavior of the AbstractTreeProvider remains unchanged.
        * @param nodeIn nodeIn The Node to return hashcode of
        * @return hashcode of the Node.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public override unsafe int GetHashCode (NavigatorNode nodeIn)
            {
            NavElement navElement = nodeIn.DomainAdapter as NavElement;
            if (null != navElement)
                {
                // The hash comes from the element ref pointer alone. IsEqual also compares the
                // model ref, so nodes that are equal always have the same hash, and nodes for the
                // same element in different models share a bucket.
                return ((IntPtr)navElement.DgnElementRef).ToInt32 ();
                }
            object dom = nodeIn.DomainObject;
            if (null != dom)
                {
                return dom.GetHashCode ();
                }
            return base.GetHashCode (nodeIn);
            }

        /*---------------------------------------------------------------------------------**//**
        * Returns true if both nodes are the same. In some cases the navigation provider depends on the
        * DomainAdapter to return the unique item such as NavElement. In this case, this method is overridden
        * to delegate to the DomainAdapter. In other cases, DomainAdapter and DomainObject are null
        * such as in the FlatElementsProvider, the behavior of the AbstractTreeProvider remains unchanged.
        * @param nodeIn nodeIn The Node which to compare
        * @param toCompare toCompare The Node which to compare against
        * @return true if both nodes are the same.
        +---------------+---------------+---------------+---------------+---------------+------*/
        [return: MarshalAs (UnmanagedType.U1)]         
        public override unsafe Boolean IsEqual (NavigatorNode nodeIn, NavigatorNode toCompare)
            {
            NavElement navElement = nodeIn.DomainAdapter as NavElement;
            NavElement navToCompare = toCompare.DomainAdapter as NavElement;
            if (null != navElement && null != navToCompare)
                {                
                // Two element nodes are equal only when both the element ref and the model ref
                // match.
                return (navElement.DgnElementRef == navToCompare.DgnElementRef && navElement.DgnModelRef == navToCompare.DgnModelRef);
                }
            object dom = nodeIn.DomainObject;
            object toDom = toCompare.DomainObject;
            if (null != dom && null != toDom)
                {
                return dom.Equals (toDom);
                }
            // The base comparison is used when either node has no NavElement adapter and either
            // domain object is null.
            return base.IsEqual (nodeIn, toCompare);
            }

        #endregion

        #region Public Methods

        /*---------------------------------------------------------------------------------**//**
        * Returns the node row index if this node has an identical dgnmodelref
        * @param modelRefIn The dgnmodelref for the models
        * @return navigator node with the given index.
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe public NavigatorNode GetNavigatorNodeForModelRef (Bentley.Ustn.DgnModelRef* modelRefIn)
            {
            if (null == modelRefIn)
                {
                return null;
                }

            // A reference model ref is looked up by pointer in the modelref registry. Any other
            // model ref is looked up by model ID, and only when it shares its DgnModel with the
            // active model ref.
            if (0 != Module1.mdlModelRef_isReference (modelRefIn))
                {
                return this.m_modelRefRegistry != null ? this.m_modelRefRegistry.GetNode (modelRefIn) : null;
                }
            else if (null != this.m_modelIDRegistry)
                {
                Bentley.Ustn.DgnModelRef* savedModelRef;
                Bentley.Ustn.DgnModelRef* rootModelRef;

                savedModelRef = modelRefIn;
                rootModelRef = Module1.mdlModelRef_getActive ();

                if (null != rootModelRef && (IntPtr) (Module1.mdlModelRef_getDgnModel (rootModelRef)) == (IntPtr) (Module1.mdlModelRef_getDgnModel (savedModelRef)))
                    {                    
                    // A reference attachment onto the active model is swapped for the active model
                    // ref, so its model ID is read from the root.
                    if (DgnModelRefType.ReferenceAttachment == Module1.mdlModelRef_getType (savedModelRef))
                        {
                        savedModelRef = rootModelRef;
                        }

                    return this.m_modelIDRegistry.GetNode (Module1.mdlModelRef_getModelID (savedModelRef));
                    }
                else
                    {
                    // A model that is not the active model's DgnModel has no model-ID node, so
                    // null is returned.
                    return null;
                    }
                }

            return null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Returns the node row index if this node has an identical modelid
        * @param modelIDIn The modelid for the models
        * @return navigator node with the given index.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public NavigatorNode GetNavigatorNodeForModelID (Int32 modelIDIn)
            {
            // The registry is copied to a local first, so the null check and the lookup use the
            // same instance even if Delete runs in between.
            GenericRegistry<Int32> tempModelIDRegistry = this.m_modelIDRegistry;
            
            if (null == tempModelIDRegistry)
                {
                return null;
                }
            return tempModelIDRegistry.GetNode (modelIDIn);
            }

        /*---------------------------------------------------------------------------------**//**
        * Gets all NavigatorNodes which have an identical elementref
        * @param elementRefIn The ElementRef from which to get all NavigatorNodesFrom.
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe public List<NavigatorNode> GetNavigatorNodesForElementRef (global::IElementRef* elementRefIn)
            {
            ElementRefRegistry elementRefRegistry = this.m_elementRefRegistry;
            return elementRefRegistry != null ? elementRefRegistry.GetNodes(elementRefIn) : null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Gets all NavigatorNodes which have an identical dgncache
        * @param cache The DgnCache from which to get all NavigatorNodes
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe public List<NavigatorNode> GetNavigatorNodesForDgnCache (Bentley.DgnCache* cache)
            {
            DgnCacheNodeRegistry tempDgnCacheRegistry = this.m_dgnCacheRegistry;

            if (tempDgnCacheRegistry != null)
                return tempDgnCacheRegistry.GetNodes (cache);

            return null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Gets the NavigatorNode if any.
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe public NavigatorNode GetNavigatorNodeForElementRef (NavigatorNode parentNodeIn, global::IElementRef* elementRefIn)
            {
            ElementRefRegistry elementRefRegistry = this.m_elementRefRegistry;
            if (null != elementRefRegistry && null != parentNodeIn)
                {
                // Have the new registry do the lookup for us            
                List<NavigatorNode> nodes = elementRefRegistry.GetNodes (elementRefIn);
                if (null == nodes)
                    {
                    return null;
                    }
                
                foreach (NavigatorNode childNode in nodes)
                    {
                    // The registry can hold several nodes for one element ref. The node whose
                    // parent is parentNodeIn is returned, or null if none matches.
                    if (childNode.Parent == parentNodeIn)
                        {
                        return childNode;
                        }
                    }

                }
            return null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Gets the NavigatorNode if any.
        +---------------+---------------+---------------+---------------+---------------+------*/
        unsafe public NavigatorNode GetNavigatorNodeForElementRef (global::IElementRef* elementRefIn)
            {
            ElementRefRegistry elementRefRegistry = this.m_elementRefRegistry;
            return elementRefRegistry != null ? elementRefRegistry.GetNode (elementRefIn) : null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Gets all NavigatorNodes which have the specified level
        * @param levelIn The Level from which to get all NavigatorNodes
        +---------------+---------------+---------------+---------------+---------------+------*/
        public List<NavigatorNode> GetNavigatorNodesForLevel (Bentley.Internal.MicroStation.Level levelIn)
            {
            GenericRegistry <Bentley.Internal.MicroStation.Level> tempLevelRegistry = this.m_levelRegistry;
            return tempLevelRegistry != null ? tempLevelRegistry.GetNodes (levelIn) : null;
            }

        /*---------------------------------------------------------------------------------**//**
        * Indicates if a given node allows children. Nodes without children display no little
        * + sign in the navigator.
        +---------------+---------------+---------------+---------------+---------------+------*/
        [return: MarshalAs (UnmanagedType.U1)]
        public override Boolean DoesAllowChildren (NavigatorNode nodeIn)
            {
            return true;
            }

        //Resets the view, all cached data is reloaded
        public override void Reload ()
            {
            // it is vendors responsibility to re-create these registries
            this.ReloadElementRefRegistry ();
            this.ReloadModelRefRegistry ();
            this.ReloadModelIDRegistry ();
            this.ReloadDgnCacheRegistry ();
            this.ReloadDgnFileRegistry ();
            this.ReloadLevelRegistry ();
        
            // The registries are rebuilt before base.Reload, so nodes created during the reload
            // register into the new registries. The default selection is applied last, once the
            // nodes exist.
            base.Reload ();
            
            this.DefaultSelectionOnReload ();
            }

        /*---------------------------------------------------------------------------------**//**
        * Name      : GetImageIndex
        * 
        * Description: Looks up the navigator node's node type and organizer type to determine
        * if it has or should have an image in the node image list.
        *
        * Params     : nodeIn - The node the image index is requested for.
        *              imageTypeIn - Normal, Selected or Expanded.
        *
        * Returns    : index as shown.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual Int32 GetImageIndex (NavigatorNode nodeIn, ImageType imageTypeIn)
            {
            if (nodeIn.IsOrganizer)
                {
                // Organizer nodes are grouped by a property of their parent, so the parent's
                // OrganizePropertyName picks the image, not the organizer's own data.
                return this.GetImageIndexForProperty(nodeIn, imageTypeIn, nodeIn.Parent.OrganizePropertyName);
                }
            else
                {
                IDisplayImageHandler localDomainAdapter = nodeIn.DomainAdapter as IDisplayImageHandler;
                if (null != localDomainAdapter)
                    {
                    return localDomainAdapter.GetImageIndex (nodeIn, imageTypeIn);
                    }
                }

            // -1 is returned when the node is not an organizer and its domain adapter does not
            // implement IDisplayImageHandler.
            return -1;
            }

        /*---------------------------------------------------------------------------------**//**
        * Name      : RegistryElementRef
        * 
        * Description: returns the element ref registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual ElementRefRegistry RegistryElementRef
            { 
            get { return this.m_elementRefRegistry; }
            }

        /*---------------------------------------------------------------------------------**//**
        * Name      : RegistryModelRef
        * 
        * Description: returns the modelref registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual ModelRefNodeRegistry RegistryModelRef
            { 
            get { return this.m_modelRefRegistry; }
            }

        /*---------------------------------------------------------------------------------**//**
        * Name      : RegistryModelID
        * 
        * Description: returns the modelid registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual GenericRegistry<Int32> RegistryModelID
            { 
            get { return this.m_modelIDRegistry; }
            }

        /*---------------------------------------------------------------------------------**//**
        * Name      : RegistryDgnCache
        * 
        * Description: returns the dgncache ptr registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual DgnCacheNodeRegistry RegistryDgnCache
            { 
            get { return this.m_dgnCacheRegistry; }
            }

        /*---------------------------------------------------------------------------------**//**
        * Name      : RegistryDgnFile
        * 
        * Description: returns the dgnfile  registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual DgnFileRegistry RegistryDgnFile
            { 
            get { return this.m_dgnFileRegistry; }
            }

        /*---------------------------------------------------------------------------------**//**
        * Name      : RegistryLevel
        * 
        * Description: returns the level registry.
        +---------------+---------------+---------------+---------------+---------------+------*/
        public virtual GenericRegistry<Bentley.Internal.MicroStation.Level> RegistryLevel
            { 
            get { return this.m_levelRegistry; }
            }

        unsafe public override void RegisterNode (NavigatorNode nodeIn)
            {
            if (null == nodeIn)
                {
                return;
                }
            
            object domainAdapter;
            domainAdapter = nodeIn.DomainAdapter;
            
            if (null != this.m_elementRefRegistry)
                {
                NavElement navElement = domainAdapter as NavElement;
                if (null != navElement)
                    {                    
                    // Element nodes and named-group nodes share one registry, keyed by their
                    // element ref.
                    this.m_elementRefRegistry.RegisterNode (nodeIn, navElement.DgnElementRef);
                    return;
                    }
                }

            if (null != this.m_elementRefRegistry)
                {
                NavNamedGroup namedGroup = domainAdapter as NavNamedGroup;
                if (null != namedGroup)
                    {
                    this.m_elementRefRegistry.RegisterNode (nodeIn, namedGroup.DgnElementRef);
                    return;
                    }
                }

            // A NavModel is registered by pointer when it is a reference, otherwise by model ID,
            // and is always also registered under its DgnCache. The method returns after a
            // NavModel even if none of these registries exists.
            if (null != this.m_modelRefRegistry || null != this.m_dgnCacheRegistry)
                {
                NavModel navModel = domainAdapter as NavModel;
                if (null != navModel)
                    {
                    Bentley.Ustn.DgnModelRef* cachedModelRef;

                    cachedModelRef = navModel.DgnModelRef;
                    if (1 == Module1.mdlModelRef_isReference (cachedModelRef))
                        {
                        if (null != this.m_modelRefRegistry)
                            {
                            this.m_modelRefRegistry.RegisterNode (nodeIn, cachedModelRef);
                            }
                        }
                    else if (null != this.m_modelIDRegistry)
                        {
                        this.m_modelIDRegistry.RegisterNode (nodeIn, Module1.mdlModelRef_getModelID (cachedModelRef));
                        }
                        
                    if (null != this.m_dgnCacheRegistry)
                        {
                        this.m_dgnCacheRegistry.RegisterNode (nodeIn, Module1.mdlModelRef_getDgnCache (cachedModelRef));
                        }

                    return;
                    }
                }
            
            if (null != this.m_modelIDRegistry)
                {
                NavModelItem navModelItem = domainAdapter as NavModelItem;
                // Unlike the other branches, this one does not return, so a NavModelItem still
                // goes through the file and level checks below.
                if (null != navModelItem)
                {
                    this.m_modelIDRegistry.RegisterNode (nodeIn, navModelItem.ModelItem.ModelID);
                    }
                }
            
            if (null != this.m_dgnFileRegistry)
                {
                NavFileObj navFile = domainAdapter as NavFileObj;
                if (null != navFile)
                    {
                    this.m_dgnFileRegistry.RegisterNode (nodeIn, navFile.DgnFile);
                    return;
                    }
                }

            GenericRegistry <Bentley.Internal.MicroStation.Level> tempLevelRegistry = this.m_levelRegistry;
            if (null != tempLevelRegistry)
                {
                NavLevel navLevel = domainAdapter as NavLevel;
                if (null != navLevel)
                    {
                    tempLevelRegistry.RegisterNode(nodeIn, navLevel.Level);
                    }
                }
            }
        
        unsafe public override void DeregisterNode (NavigatorNode nodeIn)
            {
            if (null == nodeIn)
                {
                return;
                }

            object domainAdapter;
            domainAdapter = nodeIn.DomainAdapter;

            if (null != this.m_elementRefRegistry)
                {
                global::IElementRef* elementRef;
                NavElement navElement;
                NavNamedGroup namedGroup;
                
                elementRef = null;
                navElement = domainAdapter as NavElement;
                if (null != navElement)
                    {
                    elementRef = navElement.DgnElementRef;
                    }
                else
                    {
                    namedGroup = domainAdapter as NavNamedGroup;
                    if (null != namedGroup)
                        {
                        elementRef = namedGroup.DgnElementRef;
                        }
                    }

                // A node whose element ref is null skips the element registry and falls through to
                // the model checks.
                if (null != elementRef)
                    {
                    this.m_elementRefRegistry.DeregisterNode (nodeIn, elementRef);
                    return;
                    }
                }

            Bentley.Ustn.DgnModelRef* modelRef;
            NavModel navModel;

            navModel = domainAdapter as NavModel;
            if (null != navModel)
                {
                modelRef = navModel.DgnModelRef;
                if (null != modelRef)
                    {
                    if (1 == Module1.mdlModelRef_isReference (modelRef))
                        {
                        if (null != this.m_modelRefRegistry)
                            {
                            this.m_modelRefRegistry.DeregisterNode (nodeIn, modelRef);
                            }
                        }
                    else if (null != this.m_modelIDRegistry)
                        {
                        this.m_modelIDRegistry.DeregisterNode (nodeIn, Module1.mdlModelRef_getModelID (modelRef));
                        }
                        
                    if (null != this.m_dgnCacheRegistry)
                        {
                        this.m_dgnCacheRegistry.DeregisterNode (nodeIn, Module1.mdlModelRef_getDgnCache (modelRef));
                        }
                    }
                }
            else
                {
                if (null != this.m_modelIDRegistry)
                    {
                    NavModelItem navModelItem;
                    
                    navModelItem = domainAdapter as NavModelItem;
                    if (null != navModelItem)
                        {
                        this.m_modelIDRegistry.DeregisterNode (nodeIn, navModelItem.ModelItem.ModelID);
                        return;
                        }
                    }

                if (null != this.m_dgnFileRegistry)
                    {
                    NavFileObj navFile;
                    
                    navFile = domainAdapter as NavFileObj;
                    if (null != navFile)
                        {
                        // File nodes are deregistered by DgnFile alone; the node itself is not
                        // passed.
                        this.m_dgnFileRegistry.DeregisterNode (navFile.DgnFile);
                        return;
                        }
                    }

                GenericRegistry <Bentley.Internal.MicroStation.Level> tempLevelRegistry = this.m_levelRegistry;
                if (null != tempLevelRegistry)
                    {
                    NavLevel navLevel;
                        
                    navLevel = domainAdapter as NavLevel;
                    if (null != navLevel)
                        {
                        tempLevelRegistry.DeregisterNode(nodeIn, navLevel.Level);
                        }
                     }
                }
            }
        #endregion

        #region Static Methods
        /*---------------------------------------------------------------------------------**//**
         * Check if the given action is one modification
         * @param groupIn The undo id
        +---------------+---------------+---------------+---------------+---------------+------*/
        [return: MarshalAs (UnmanagedType.U1)]
        public static Boolean IsModificationActionGroup (UInt32 groupIn)
            {
            // Any of the three modify undo groups counts as a modification.
            return ((int) Module1.U_ACTIONGROUP_MODIFY == groupIn) ||
                   ((int) Module1.U_ACTIONGROUP_MODIFY2 == groupIn) ||
                   ((int) Module1.U_ACTIONGROUP_MODIFYREPLACE == groupIn);
            }

        /*---------------------------------------------------------------------------------**//**
         * Check if the given action is one viewing
         * @param groupIn The undo id
        +---------------+---------------+---------------+---------------+---------------+------*/
        [return: MarshalAs (UnmanagedType.U1)]
        public static Boolean IsViewingActionGroup (UInt32 groupIn)
            {
            return ((int) Module1.U_ACTIONGROUP_VIEW == groupIn);
            }

        #endregion

        /*---------------------------------------------------------------------------------**//**
         * Object's cleanup
        +---------------+---------------+---------------+---------------+---------------+------*/
        protected override void Dispose (Boolean disposing)
            {
            if (disposing)
                {
                // The finally block makes sure base disposal still runs if Cleanup throws. On the
                // finalizer path the registries are left untouched.
                try {
                    this.Cleanup ();
                    }
                finally {
                    base.Dispose (true);
                    }
                }
            else
                {
                base.Dispose (false);
                }                                        
            }
        }
    }

/*
 * Wraps one MicroStation element as the payload of a navigator tree node and answers the tree's
 * questions about it: name, ID, color, children, properties, selection and highlighting. Most
 * members read m_element first and return a neutral answer (null, false or the normal text color)
 * when it is null, so a disposed wrapper stays harmless. Children come from the shared
 * DgnNavigatorNodeCreatorManager: one node per complex component, then one per tag. Native Module1
 * calls take raw pointers that the DgnElementRef, DgnModelRef and DgnFile properties derive from
 * the element. Static predicates classify elements by shape, and Dispose releases the wrapped
 * element.
 */
using static Module1;
using System;
using System.Collections.Generic;

namespace Bentley.DesignExplorer.ElementExplorer
{
    using DesignExplorer = Bentley.DesignExplorer.DesignExplorerPackage.DesignExplorer;
    using Bentley.Internal.MicroStation.Elements;
    using Bentley.Internal.MicroStation.Collections;
    using Bentley.Properties;
    using Bentley.ECObjects.Instance;
    using Bentley.DesignLinks;
    using System.Drawing;
    using Bentley.UI.Controls.WinForms;

    public partial class NavElement : IChildHandler, IGetNameHandler, IGetIDHandler, IOrganizerHandler, IDisplayForeColorHandler, IDisplayImageHandler,
                    IActionGenerator, IPropertyGenerator, IPropertyHandler, IPropertyDisplayHandler,
                    IDomainObjectHandler, IDomainObjectHiliteHandler, IClipboardSourceHandler,
                    IDisposable
    {
        /// <summary>
        /// The action names are public static fields rather than constants, so other code can
        /// reassign them; they are plain string identifiers.
        /// </summary>
        public static  String   ELEMENT_MOVE_ACTION           = "ElementMove";
        public static  String   ELEMENT_COPY_ACTION           = "ElementCopy";
        public static  String   ELEMENT_ROTATE_ACTION         = "ElementRotate";
        public static  String   ELEMENT_SCALE_ACTION          = "ElementScale";
        public static  String   ELEMENT_SET_VISIBLE_ACTION    = "ElementSetVisible";
        public static  String   ELEMENT_SET_INVISIBLE_ACTION  = "ElementSetInvisible";
        public static  String   ELEMENT_DELETE_ACTION         = "ElementDelete"; 
        public static  String   ELEMENT_CREATE_CELL_ACTION    = "ElementCreateCell";
        public static  String   ELEMENT_GROUP_ACTION          = "ElementGroup";
        public static  String   ELEMENT_DROP_ACTION           = "ElementDrop";
        public static  String   ELEMENT_FIT_TO_VIEW_ACTION    = "ElementFitToView";
        public static  String   ELEMENT_CHANGE_TAG_ACTION     = "ElementChangeTag";
        public static  String   ELEMENT_EDIT_TAG_ACTION       = "ElementEditTag";
        public static  String   ELEMENT_DISPLAY_SET_GROUP_ACTION    = "ElementDisplaySetGroup";
        public static  String   ELEMENT_SET_DISPLAY_SET_ACTION      = "ElementSetDisplaySet";
        public static  String   ELEMENT_ADD_TO_DISPLAY_SET_ACTION   = "ElementAddToDisplaySet";
        public static  String   ELEMENT_REMOVE_FROM_DISPLAY_SET_ACTION  = "ElementRemoveFromDisplaySet";
        public static  String   ELEMENT_CLEAR_DISPLAY_SET_ACTION        = "ElementClearDisplaySet";

        /// <summary>
        /// The wrapped element; Dispose(true) sets it to null, and every member that reads it
        /// checks for null first.
        /// </summary>
        protected Element   m_element;

        public NavElement (Element elementIn)
        {
            m_element = elementIn;
        }
         
        public Element Element
        {
            get { return m_element; }
            set { m_element = value; }
        }

        /// <summary>
        /// Deletion is sent to MicroStation as a command, so navigatorNodesIn is not read here; the
        /// result is always 0.
        /// </summary>
        private static int      DeleteAction (List<NavigatorNode> navigatorNodesIn)
        {
            ElementExplorer.SendCommand (419495936);
            return 0;
        }

        /// <summary>
        /// Clearing the display set before adding leaves only the given nodes' elements in it,
        /// unlike AddToDisplaySetAction, which extends the current set.
        /// </summary>
        private static unsafe int   SetDisplaySetAction (List<NavigatorNode> navigatorNodesIn)
        {
            Module1.mdlDisplaySet_clear (null);
            return AddToDisplaySetAction (navigatorNodesIn);
        }

        /// <summary>
        /// Adding and removing share one routine and differ only in the flag: true here, false in
        /// RemoveFromDisplaySetAction.
        /// </summary>
        private static int      AddToDisplaySetAction (List<NavigatorNode> navigatorNodesIn)
        {
            return AddOrRemoveDisplaySetAction (navigatorNodesIn, true);
        }

        private static int      RemoveFromDisplaySetAction (List<NavigatorNode> navigatorNodesIn)
        {
            return AddOrRemoveDisplaySetAction (navigatorNodesIn, false);
        }

        /// <summary>
        /// Looks up a named image in the tree's named image list, resolved through the
        /// ElementExplorer instance.
        /// </summary>
        private int     GetImageIndexFromName (NavigatorNode nodeIn, string imageNameIn)
        {
            return DesignExplorer.Get().GetImageIndexFromName (nodeIn.NavigatorTree.NamedImageList, ElementExplorer.Get(), imageNameIn);
        }

        /// <summary>
        /// Returns the element's EC instance label, or null. Any exception also turns off
        /// ShowECInstances on the hints, so later GetName calls for that provider go straight to
        /// the element description instead of retrying the EC query.
        /// </summary>
        private string  GetItemName (IECQueryHints queryHint)
        {
            if (null == m_element)
                return null;

            try
            {
                ECInstanceInstanceInfo  instanceInfo = new ECInstanceInstanceInfo (ECInstanceInstanceInfo.QueryType.InstanceLabel);
                return instanceInfo.GetProperty (m_element);
            }
            catch (Exception)
            {
                if (null != queryHint)
                    queryHint.ShowECInstances = false;
                return null;
            }
        }

        /// <summary>
        /// Same pattern as GetItemName but queries the class name; a failure likewise turns off
        /// ShowECInstances on the hints.
        /// </summary>
        private string  GetClassName (IECQueryHints queryHint)
        {
            if (null == m_element)
                return null;

            try
            {
                ECInstanceInstanceInfo  instanceInfo = new ECInstanceInstanceInfo (ECInstanceInstanceInfo.QueryType.ClassName);
                return instanceInfo.GetProperty (m_element);
            }
            catch (Exception)
            {
                if (null != queryHint)
                    queryHint.ShowECInstances = false;
                return null;
            }
        }

        /// <summary>
        /// Appends one node per tag on the element. The list is created only when the first tag
        /// node is made, so a null input stays null if there are no tags or no tag yields a node.
        /// Tags the creator manager returns null for are skipped.
        /// </summary>
        protected virtual List<NavigatorNode>   FillTags (NavigatorNode nodeIn, DgnNavigatorNodeCreatorManager creatorManagerIn, List<NavigatorNode> childNodeArrayIn)
        {
            if (null == m_element)
                return childNodeArrayIn;

            Tag[]   tags = m_element.GetTags();
            if (null == tags)
                return childNodeArrayIn;

            foreach (Tag tag in tags)
            {
                NavigatorNode   tagNode = creatorManagerIn.CreateNavigatorNodeForElement (nodeIn.Provider, tag);
                if (null == tagNode)
                    continue;

                if (null == childNodeArrayIn)
                    childNodeArrayIn = new List<NavigatorNode>();

                childNodeArrayIn.Add (tagNode);
            }

            return childNodeArrayIn;
        }
        
        /// <summary>
        /// An element is editable only when it exists, is not effectively locked, is not a
        /// component of a complex element, its file is not read-only and its model is the active
        /// model; each failed check returns false at once.
        /// </summary>
        public virtual bool IsEditable
        {
            get
            {
                if (null == m_element)
                    return false;

                if (m_element.IsEffectivelyLocked)
                    return false;

                if (m_element.IsComplexComponent)
                    return false;

                unsafe {
                    if (Module1.dgnFileObj_isReadOnly (DgnFile) != 0)
                        return false;

                    // The result must equal 1 exactly; any other return value counts as not the
                    // active model.
                    return (Module1.mdlModelRef_isActiveModel (DgnModelRef) == 1);
                    }
            }
        }

        /// <summary>
        /// For a complex element, component nodes are added in iterator order and tags are appended
        /// after them. For any other element navigatorNodes stays null, so the result is null
        /// unless FillTags finds tag nodes.
        /// </summary>
        public virtual List<NavigatorNode> GetChildren (NavigatorNode nodeIn, ChildrenType typeIn)
        {
            DgnNavigatorNodeCreatorManager     nodeCreatorManager = DgnNavigatorNodeCreatorManager.Get();

            List<NavigatorNode>     navigatorNodes = null;

            ComplexElement complexElement = m_element as ComplexElement;
            if (null != complexElement)
            {
                List         complexComponents = new List (complexElement.Components);
                if (null == complexComponents)
                    return null;

                navigatorNodes = new List<NavigatorNode>();

                Bentley.Internal.MicroStation.Elements.IIterator        iterator = complexComponents.GetIterator();
                // The first MoveNextElement positions on the first component; with no components
                // the loop is skipped and an empty, non-null list goes on to FillTags.
                if (iterator.MoveNextElement())
                {
                    do
                    {
                        Element        componentElement = iterator.CurrentElement;

                        NavigatorNode  componentNode = nodeCreatorManager.CreateNavigatorNodeForElement (nodeIn.Provider, componentElement);

                        if (null != componentNode)
                            navigatorNodes.Add (componentNode);
                        }
                    while (iterator.MoveNextElement());
                }
                }

            // NOTE - Tags are returned by the iterator in earlier versions of the MicroStation .NET API.
                return FillTags (nodeIn, nodeCreatorManager, navigatorNodes);
        }

 
        /// <summary>
        /// Name order: the EC instance label when the provider's hints allow it and it is
        /// non-empty; otherwise a localized "Point" for a degenerate two-point line; otherwise the
        /// element description; otherwise a localized string keyed by the numeric element type, so
        /// type 3 looks up "ElementType_3".
        /// </summary>
        public virtual string   GetName (NavigatorNode nodeIn)
        {
            if (null == m_element)
                return null;

            IECQueryHints       hints = nodeIn.Provider as IECQueryHints;
            if (null != hints && hints.ShowECInstances)
                {
                string      instanceName = GetItemName (hints);
                if (!String.IsNullOrEmpty (instanceName))
                    return instanceName;
                }

            ElementExplorer elementExplorer = ElementExplorer.Get();

			String	itemName;
            // check if this is a point string, and skip the type override if so
			if (IsPoint (m_element))
                itemName = elementExplorer.GetLocalizedString ("ELEMENT_TYPE_Point");
            else
    			itemName = m_element.Description;
            // This runs after either branch, so a null from the point lookup or from Description
            // falls back to the type-keyed string.
            if (null == itemName)
				itemName = elementExplorer.GetLocalizedString ("ElementType_" + ((int) m_element.Type).ToString ());

    		return itemName;
        }

        public virtual string   GetID (NavigatorNode nodeIn)
        {
            if (null == m_element)
                return null;

            // The ID shown is the element ID converted to its default string form.
            return m_element.ElementID.ToString();
        }

        public virtual bool     CanBeOrganized (NavigatorNode nodeIn)
        {
            if (null == m_element)
                return false;

            // Point strings are the only element type that cannot be organized.
            return (Element.ElementType.Line_PointString != m_element.Type);
        }

        public virtual Color    GetForegroundColor (NavigatorNode nodeIn)
        {
            if (null == m_element)
                return System.Drawing.SystemColors.ControlText;

            // Only graphic elements that are hidden are grayed; non-graphic elements keep the
            // normal text color whatever their visibility.
            if (m_element.IsGraphics && ! m_element.IsVisible)
                return System.Drawing.SystemColors.GrayText;

            return System.Drawing.SystemColors.ControlText;
        }

        internal virtual unsafe global::IElementRef* DgnElementRef
            { 
            // Casts the element's handle to a typed native pointer for Module1 calls; DgnModelRef
            // and DgnFile below do the same and likewise yield null when no element is wrapped.
            get { return (null == m_element) ? null : (global::IElementRef*) m_element.ElementRef.ToPointer(); }
            }

        internal virtual unsafe Bentley.Ustn.DgnModelRef* DgnModelRef
            { 
            get { return (null == m_element) ? null : (Bentley.Ustn.DgnModelRef*) m_element.ModelRef.ToPointer(); }
            }

        internal virtual unsafe Bentley.DgnFile* DgnFile
            {
            get { return (null == m_element) ? null : (Bentley.DgnFile*) m_element.DgnFile.ToPointer(); }
            }

 
        /// <summary>
        /// IPropertyGenerator Methods
        /// </summary>
        public virtual ECInstanceList   GetPropertyList (NavigatorNode nodeIn)
        {
            // Associative elements and associative instances get no property list (null), as do a
            // missing element or element ref; all others get every property category from the
            // PropertyManager.
            if (null == m_element)
                return null;

            unsafe {
                global::IElementRef* elementRef = DgnElementRef;
                if (null == elementRef)
                    return null;

                if (Module1.elementRef_isAssociative (elementRef) || Module1.elementRef_isAssociativeInstance (elementRef))
                    return null;
                }

            return Bentley.Properties.PropertyManager.Instance.GetElementProperties (m_element, Bentley.ECObjects.UI.ECPropertyPane.PropertyCategory.All, false);
        }

        /// <summary>
        /// IPropertyDisplayHandler Methods
        /// </summary>
        public virtual bool     PassesThruChildrenProperties (NavigatorNode nodeIn)
        {
            // Children's properties are not passed through to this node.
            return false;
        }

        public virtual string   GetPropertyDisplayString (NavigatorNode nodeIn, string propertyNameIn)
        {
            unsafe
                {
                Bentley.Ustn.DgnModelRef* modelRef = DgnModelRef;
                }

            // The display string is whatever GetPropertyString returns for the property name; a
            // null comes back as null.
            string           displayString = GetPropertyString (nodeIn, propertyNameIn);
            if (null == displayString)
                return null;

            return displayString;
        }


        /// <summary>
        /// IDomainObjectHandler Methods
        /// </summary>
        public virtual object GetDomainObject (NavigatorNode nodeIn)
        {
            // The domain object is the raw element, which is null after Dispose.
            return m_element;
        }

        public virtual List<string>     GetDataObjectNames (NavigatorNode nodeIn)
        {
            // A new one-item list is built on each call, so callers may modify it without
            // affecting other calls.
            List<string>        dataObjectNames = new List<string>();
            dataObjectNames.Add ("ElementDataObject");
            return dataObjectNames;
        }


        /// <summary>
        /// IClipboardSourceHandler Methods
        /// </summary>
        public virtual bool     CanBeClipboardCopied (NavigatorNode nodeIn)
        {
            // Element nodes refuse both clipboard copy and clipboard cut.
            return false;
        }

        public virtual bool     CanBeClipboardCut (NavigatorNode nodeIn)
        {
            return false;
        }

        /// <summary>
        /// Predicate Methods
        /// </summary>
        public virtual unsafe bool    CanBeAddedToSelectionSet()
        {
            if (null == m_element)
                return false;

            // Make sure node's DgnModel is the ActiveModel
            Bentley.Ustn.DgnModelRef* pActiveModelRef = Module1.mdlModelRef_getRootParent( DgnModelRef );
            // The element's model passes if its root parent is the same as the active model, or if
            // it is the active model itself; it is rejected only when both tests fail.
            Bentley.Ustn.DgnModelRef* pModelRef = Module1.mdlModelRef_getActive();
            if (Module1.mdlModelRef_areSame(pActiveModelRef, pModelRef) == 0 && pModelRef != DgnModelRef)
            {
                return false;
            }

            // Skip if the node's element is on a locked level
            if( Module1.mdlElementRef_checkLevelLock( DgnElementRef, DgnModelRef ) != 0 )
            {
                return false;
            }

            // The last test admits only graphic elements that are not components of a complex
            // element.
            return m_element.IsGraphics && ! m_element.IsComplexComponent;
        }
        
        public virtual unsafe void       AddToSelectionSet()
        {
            if ((null != m_element) && CanBeAddedToSelectionSet())
            {
                // Adding goes through CanBeAddedToSelectionSet first, so only elements that pass
                // the active-model, level-lock and graphics checks reach the selection set, and
                // the Noflash flag is passed with the add.
                Module1.mdlSelect_addElementByRef(DgnElementRef, DgnModelRef, 1,
                                    SelectionSetAction.Add | SelectionSetAction.Noflash, 1);
            }
        }

        public virtual unsafe void    RemoveFromSelectionSet()
        {
            if (null != m_element)
            {
                // Removal finds the element by its file position taken from the element ref, and
                // it does not run the eligibility checks used when adding.
                Module1.mdlSelect_removeElement(Module1.elementRef_getFilePos(DgnElementRef), DgnModelRef, 1);
            }
        }
        
        public virtual void     Hilite()
        {
            HiliteOrDehilite (true);
        }

        public virtual void     Dehilite()
        {
            HiliteOrDehilite (false);
        }

        /// <summary>
        /// Shared by Hilite and Dehilite: build a display path for the element, set its draw mode,
        /// redraw it in the views with the matching mode and draw purpose, then release the path
        /// that mdlDisplayPath_new created.
        /// </summary>
        private unsafe void     HiliteOrDehilite (bool hiliteIn)
        {
            if (null == m_element)
                return;

            DisplayPath* displayPath = Module1.mdlDisplayPath_new (DgnElementRef, DgnModelRef);
            Module1.mdlDisplayPath_setFlags (displayPath, (int) (hiliteIn ? MstnDrawMode.Hilite : MstnDrawMode.Normal));
            Module1.mdlDisplayPath_drawInViews (displayPath, 65535, hiliteIn ? MstnDrawMode.Hilite : MstnDrawMode.Normal,
                                                       hiliteIn ? DrawPurpose.Highlight : DrawPurpose.Unhighlight);
            Module1.mdlDisplayPath_release (displayPath);
        }

        #region Static Methods used to determine if MicroStation Elements are constraint elements


        /// <summary>
        /// A smart solid here is a cell carrying either of two specific linkages; an element that
        /// is not a Cell is never one.
        /// </summary>
        public static bool      IsSmartSolid (Element elementIn)
        {
            Cell    smartSolid = elementIn as Cell;
            if (null != smartSolid)
                {
                if (null != smartSolid.GetLinkage (0, 21033) || null != smartSolid.GetLinkage (0, 21038))
                    return true;
                }
            return false;
        }

        public static bool      IsAssociativeRegion (Element elementIn)
        {
            Cell    associativeRegion = elementIn as Cell;
            if (null != associativeRegion)
                {
                String  cellName = associativeRegion.CellName;
                // The cell name must match "Associative Region" exactly, including case.
                if (null != cellName && cellName.Equals ("Associative Region"))
                    return true;
                }
            return false;
            }

        /// <summary>
        /// This predicate, like IsCylinder, IsSphere, IsTorus, IsBlock and IsWedge below, returns
        /// false for every input.
        /// </summary>
        public static bool      IsInterpolationCurve (Element elementIn)
        {
            // the InterpolationCurve/BSPlineCurve class does not return any member variables
            return false;
            }
            
        /// <summary>
        /// A point is a Line with exactly two vertices at the same location, such as (1,2,0) and
        /// (1,2,0); GetName uses this to pick the localized point name.
        /// </summary>
        public static bool      IsPoint (Element elementIn)
        {
            Line            point = elementIn as Line;
            if (null == point)
                return false;

            if (point.PointCount != 2)
                return false;

            Bentley.Geometry.DPoint3d   secondPoint = point.get_Point (1);
            return point.get_Point (0).IsEqual (ref secondPoint);
            }
            
        public static bool      IsCircle (Element elementIn)
            {
            Ellipse         arc = elementIn as Ellipse;
            if (null == arc)
                return false;

            // The first test keeps the primary axis away from zero so the division is defined; the
            // second requires the two axes to match within 1e-10. Primary 5 and secondary 5 give a
            // difference of 0, so true; 5 and 4.9 give 0.02, so false.
            return (Math.Abs (arc.Primary) > 1e-10   && (Math.Abs (1.0 - arc.Secondary / arc.Primary)) < 1e-10);
            }
            
        public static bool      IsCircularArc (Element elementIn)
            {
            Arc             arc = elementIn as Arc;
            if (null == arc)
                return false;

            // Same circularity test as IsCircle, applied to Arc elements.
            return (Math.Abs (arc.Primary) > 1e-10   && (Math.Abs (1.0 - arc.Secondary / arc.Primary)) < 1e-10);
            }
                
        public static bool      IsCylinder (Element elementIn)
            {
            // not available in .NET API
            return false;
            }
            
        public static bool      IsSphere (Element elementIn)
            {
            // not available in .NET API
            return false;
            }
        
        public static bool      IsTorus (Element elementIn)
            {
            // not available in .NET API
                return false;
            }
        
        public static bool      IsBlock (Element elementIn)
            {
                // not available in .NET API
                return false;
            }
        
        public static bool      IsWedge (Element elementIn)
            {
                // not available in .NET API
                return false;
            }

        /// <summary>
        /// Compares the element types of two descriptors: the same pointer means not different, and
        /// exactly one null pointer means different. Otherwise the header types of the embedded
        /// elements are compared.
        /// </summary>
        public static unsafe bool   ElementTypesAreDifferent (msElementDescr* oldDescrIn, msElementDescr* newDescrIn)
            {
            if (oldDescrIn == newDescrIn)
                return false;
            
            if (null == oldDescrIn || null == newDescrIn)
                return true;

            // Both checks on the address of the embedded element come before the header reads in
            // the return statement.
            if (&(oldDescrIn->el) == &(newDescrIn->el))
                return false;
            
            if (null == &(oldDescrIn->el) || null == &(newDescrIn->el))
                return true;
            
            return (oldDescrIn->el.Header.type != newDescrIn->el.Header.type);
            }
            
        #endregion
        
        /// <summary>
        /// IDisposable Methods
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Disposes the element if it is disposable, then clears the reference so later calls
            // take the null-element paths.
            if (disposing)
            {
                // call Dispose() on Disposable contained objects - set to null;
                if (m_element is IDisposable)
                    ((IDisposable) m_element).Dispose();
                m_element = null;
            }
            else
            {
                // not expecting to do anything in finalize - GC only
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because the finalizer path has no work to do.
            GC.SuppressFinalize(this);
        }
    }
    }

/*
 * Connects native records to managed objects for the element explorer. Native records keep
 * GCHandle values in pointer-sized slots at fixed byte offsets, and the handle helpers at the end
 * allocate, read, retarget and free those handles. A picker record is created in malloc memory
 * with a fresh handle at offset 4, then pointed at a real picker by AssignDesignLinksPicker. The
 * popup closers and the target-picker accessors resolve that handle and call into the managed
 * object. Other methods fill native menu item fields, set hilite states along a display path, walk
 * a reference file to its root parent model, and run a find context over one view.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Bentley.DesignLinks;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;

internal unsafe partial class Module1
{
    /// <summary>
    /// The drawMode value that SetPathHilite treats as hilite; any other value takes the unhilite
    /// branches.
    /// </summary>
    private const int DrawModeHilite = 2;
    /// <summary>
    /// Byte offset of the GCHandle slot inside a picker record, used by every picker helper here.
    /// </summary>
    private const int PickerHandleOffset = 4;
    /// <summary>
    /// Byte offset in a reference file record where GetRootParentModelRef reads a model ref
    /// pointer.
    /// </summary>
    private const int RootParentModelRefOffset = 16;

    /// <summary>
    /// Byte offsets of the fields that SetMenuItemData writes in a native menu item record; string
    /// fields are filled through native assign calls, the others by direct stores.
    /// </summary>
    private const int MenuItemLabelOffset = 4;
    private const int MenuItemEnabledOffset = 32;
    private const int MenuItemCommandNumberOffset = 36;
    private const int MenuItemTaskIdOffset = 40;
    private const int MenuItemUnparsedOffset = 68;
    private const int MenuItemIconIdOffset = 96;
    private const int MenuItemIconTypeOffset = 100;
    private const int MenuItemIconNameOffset = 104;
    private const int MenuItemIconOwnerOffset = 132;

    /// <summary>
    /// States passed to elementRef_setHiliteState, cast from their numeric codes; SetPathHilite
    /// chooses among them.
    /// </summary>
    private const ElementHiliteState HiliteNone = 0;
    private const ElementHiliteState HiliteSelected = (ElementHiliteState)1;
    private const ElementHiliteState HiliteBold = (ElementHiliteState)2;
    private const ElementHiliteState HiliteComponentsSelected = (ElementHiliteState)4;
    private const ElementHiliteState HiliteComponentsOnly = (ElementHiliteState)5;

    /// <summary>
    /// Drawing purpose that VisitViewport passes to AttachContext.
    /// </summary>
    private const DrawPurpose DrawPurposeNotSpecified = 0;

    /// <summary>
    /// Action group values copied from the explorer's Action class into mutable statics.
    /// </summary>
    internal static uint actionGroup1 = Bentley.DesignExplorer.Action.ACTION_GROUP_1;
    internal static uint actionGroup2 = Bentley.DesignExplorer.Action.ACTION_GROUP_2;
    internal static uint actionGroup6 = Bentley.DesignExplorer.Action.ACTION_GROUP_6;
    internal static uint actionGroup7 = Bentley.DesignExplorer.Action.ACTION_GROUP_7;
    internal static uint actionGroup8 = Bentley.DesignExplorer.Action.ACTION_GROUP_8;

    /// <summary>
    /// Points the target's existing handle at the source's managed picker rather than allocating a
    /// new handle, so both records must already hold live handles; returns target.
    /// </summary>
    internal static DesignLinksPickerRef* AssignDesignLinksPicker(DesignLinksPickerRef* target, DesignLinksPickerRef* source)
    {
        object picker = GetHandleTarget((byte*)source + PickerHandleOffset);
        SetHandleTarget((byte*)target + PickerHandleOffset, picker);
        return target;
    }

    /// <summary>
    /// Hilites the element under the cursor and, when that element is a complex component, also the
    /// path's header element at index 0. Selection is tested on the header, so on unhilite a
    /// selected header goes back to the selected look. Example: drawMode 2, component, header
    /// selected gives the header state 4 and the cursor element state 2; any other drawMode with no
    /// selection sets both to 0.
    /// </summary>
    internal static void SetPathHilite(DisplayPath* path, int drawMode)
    {
        global::IElementRef* cursorElem = mdlDisplayPath_getCursorElem(path);
        global::IElementRef* headerElem = mdlDisplayPath_getElem(path, 0);
        Bentley.Ustn.DgnModelRef* root = mdlDisplayPath_getPathRoot(path);
        // A null model ref is passed to the selection test.
        bool isSelected = elementRef_isInSelectionSet(headerElem, null) != 0;

        if (elementRef_isComplexComponent(cursorElem) != 0)
        {
            ElementHiliteState headerState;
            if (drawMode == DrawModeHilite)
            {
                headerState = isSelected ? HiliteComponentsSelected : HiliteComponentsOnly;
            }
            else
            {
                headerState = isSelected ? HiliteSelected : HiliteNone;
            }
            elementRef_setHiliteState(headerElem, root, headerState);
        }

        // During hilite the cursor element is bold whether or not it is selected.
        ElementHiliteState cursorState;
        if (drawMode == DrawModeHilite)
        {
            cursorState = HiliteBold;
        }
        else
        {
            cursorState = isSelected ? HiliteSelected : HiliteNone;
        }
        elementRef_setHiliteState(cursorElem, root, cursorState);
    }

    /// <summary>
    /// Writes a native menu item record in place; newMenuItem, parentMenuItem, action and mark are
    /// not stored. A null label, task id, unparsed text or icon name leaves that field as it was,
    /// while enabled (nonzero becomes true), command number, icon id, icon type and icon owner are
    /// written on every call. The uint values are stored with their bits unchanged, so 0x80000000
    /// is stored as -2147483648.
    /// </summary>
    internal static void SetMenuItemData(NavElementNativeMenu* menuItem, ditem_pulldownmenuitem* newMenuItem, ditem_pulldownmenu* parentMenuItem, Bentley.Ustn.IEditAction* action, char* label, int enabled, Bentley.Ustn.EditActionMenuMark mark, uint commandNumber, sbyte* taskId, sbyte* unparsed, int iconId, uint iconType, sbyte* iconName, void* iconOwnerMD)
    {
        byte* item = (byte*)menuItem;
        if (label != null)
        {
            AssignWideString(item + MenuItemLabelOffset, label);
        }
        *(bool*)(item + MenuItemEnabledOffset) = enabled != 0;
        *(int*)(item + MenuItemCommandNumberOffset) = (int)commandNumber;
        if (taskId != null)
        {
            AssignNarrowString(item + MenuItemTaskIdOffset, taskId);
        }
        if (unparsed != null)
        {
            AssignNarrowString(item + MenuItemUnparsedOffset, unparsed);
        }
        *(int*)(item + MenuItemIconIdOffset) = iconId;
        *(int*)(item + MenuItemIconTypeOffset) = (int)iconType;
        if (iconName != null)
        {
            AssignNarrowString(item + MenuItemIconNameOffset, iconName);
        }
        *(void**)(item + MenuItemIconOwnerOffset) = iconOwnerMD;
    }

    /// <summary>
    /// Returns the model ref of the root parent reference when the parameter is overrideable. If it
    /// is not, or the model has no reference info, or that reference has no root parent, modelRefIn
    /// comes back unchanged.
    /// </summary>
    internal static Bentley.Ustn.DgnModelRef* GetRootParentModelRef(Bentley.Ustn.DgnModelRef* modelRefIn, [MarshalAs(UnmanagedType.U1)] bool isOverrideableParameterIn)
    {
        Bentley.Ustn.DgnModelRef* result = modelRefIn;
        if (isOverrideableParameterIn)
        {
            referenceFile* refFile = mdlRefFile_getInfo(modelRefIn);
            if (refFile != null)
            {
                refFile = mdlRefFile_getRootParent(refFile);
                if (refFile != null)
                {
                    // Reads the model ref pointer stored at offset 16 of the root parent's
                    // reference record.
                    result = *(Bentley.Ustn.DgnModelRef**)((byte*)refFile + RootParentModelRefOffset);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Runs the find-elements context over every model ref in one view, but only when that view
    /// exists and is active. Attach has to come before the visit, and Detach afterwards releases
    /// the viewport from the context.
    /// </summary>
    internal static void VisitViewport(FindElemsContext* context, int viewIndex)
    {
        global::Viewport* viewport = GetViewport(GetViewManager(), viewIndex);
        if (viewport != null && IsViewportActive(viewport))
        {
            AttachContext((global::ViewContext*)context, viewport, DrawPurposeNotSpecified);
            // Null model ref list and null rectangle; the three flags are passed as false, true,
            // false, and the result is ignored.
            VisitAllModelRefs((global::ViewContext*)context, null, false, true, false, null);
            DetachContext((global::ViewContext*)context);
        }
    }

    /// <summary>
    /// Dimension style enumeration callback that adds one to the int at pUserData for each style
    /// whose name is neither null nor empty, so the caller has to zero that int first. Returns 0
    /// every time and leaves pMayContinue untouched.
    /// </summary>
    internal static int countDimStylesCallback(int* pMayContinue, dgndimstyle* style, char* pName, void* pUserData)
    {
        if (pName != null && *pName != '\0')
        {
            *(int*)pUserData = *(int*)pUserData + 1;
        }
        return 0;
    }

    /// <summary>
    /// Case-insensitive, culture-sensitive name match that stops at the first hit; an empty list
    /// returns false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ContainsNodeWithName(List<NavigatorNode> nodes, NavigatorNode nodeToCompare)
    {
        string name = nodeToCompare.Name;
        foreach (NavigatorNode node in nodes)
        {
            if (string.Compare(node.Name, name, true) == 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each popup closer resolves the picker through its handle, forwards the call, and returns 0.
    /// </summary>
    internal static int CloseProjectIndexPopup(DesignLinksPickerRef* pickerRef)
    {
        GetDesignLinksPicker(pickerRef).CloseProjectIndexPopup();
        return 0;
    }

    internal static int CloseBookmarksPopup(DesignLinksPickerRef* pickerRef)
    {
        GetDesignLinksPicker(pickerRef).CloseBookmarksPopup();
        return 0;
    }

    internal static int CloseAnnotationLinksPopup(DesignLinksPickerRef* pickerRef)
    {
        GetDesignLinksPicker(pickerRef).CloseAnnotationLinksPopup();
        return 0;
    }

    /// <summary>
    /// Allocates 8 bytes of native memory and constructs the picker record in place. If
    /// construction throws, the memory is freed and the exception propagates.
    /// </summary>
    internal static DesignLinksPickerRef* CreateDesignLinksPickerRef()
    {
        DesignLinksPickerRef* memory = (DesignLinksPickerRef*)NativeNew(8u);
        bool constructed = false;
        try
        {
            DesignLinksPickerRef* result = null;
            if (memory != null)
            {
                result = ConstructDesignLinksPickerRef(memory);
            }
            // Set only after ConstructDesignLinksPickerRef returns, so the finally block frees the memory only when it
            // throws. A null allocation returns null.
            constructed = true;
            return result;
        }
        finally
        {
            if (!constructed)
            {
                NativeDelete(memory);
            }
        }
    }

    /// <summary>
    /// Constructs a picker record in place: its handle slot at offset 4 gets a handle of its own, with no picker yet;
    /// AssignDesignLinksPicker retargets it.
    /// </summary>
    internal static DesignLinksPickerRef* ConstructDesignLinksPickerRef(DesignLinksPickerRef* memory)
    {
        AllocHandle((byte*)memory + PickerHandleOffset, null);
        return memory;
    }

    /// <summary>
    /// These accessors reach the TargetPickerState through a handle stored at the very start of the
    /// state record, with no offset, unlike picker records.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetAllowMultiSelect(TargetPickerStateRef* stateRef)
    {
        return GetTargetPickerState(stateRef).allowMultiSelect;
    }

    internal static void SetAllowMultiSelect(TargetPickerStateRef* stateRef, [MarshalAs(UnmanagedType.U1)] bool allow)
    {
        GetTargetPickerState(stateRef).allowMultiSelect = allow;
    }

    internal static int GetSelectedNodeCount(TargetPickerStateRef* stateRef)
    {
        return GetTargetPickerState(stateRef).selectedNodesOut.Count;
    }

    /// <summary>
    /// Returns a new GCHandle to the link of the selected node at index, as an int, or 0 when that
    /// entry is not a link tree leaf or has no link. An index outside the list throws
    /// ArgumentOutOfRangeException. A new handle is allocated on every call and is not freed here.
    /// </summary>
    internal static int GetSelectedLinkHandle(TargetPickerStateRef* stateRef, int index)
    {
        // A null entry also fails the as-casts and yields 0.
        ILinkTreeNode node = GetTargetPickerState(stateRef).selectedNodesOut[index] as ILinkTreeNode;
        if (node == null)
        {
            return 0;
        }
        ILinkTreeLeaf leaf = node as ILinkTreeLeaf;
        if (leaf == null)
        {
            return 0;
        }
        ILink link = leaf.GetLink();
        if (link == null)
        {
            return 0;
        }
        return (int)GCHandle.ToIntPtr(GCHandle.Alloc(link));
    }

    internal static int OpenTargetPickerDialog(DesignLinksTargetPickerRef* pickerRef)
    {
        // The target picker is the design-links application's class, which builds on this part: it is reached late-bound.
        dynamic picker = GetHandleTarget(pickerRef);
        // The result is converted to int at run time; if it cannot be converted, the binder
        // throws.
        return (int)picker.OpenDialog();
    }

    /// <summary>
    /// The cast throws InvalidCastException when the handle targets another type; a null target
    /// comes back as null.
    /// </summary>
    private static DesignLinksPicker GetDesignLinksPicker(DesignLinksPickerRef* pickerRef)
    {
        return (DesignLinksPicker)GetHandleTarget((byte*)pickerRef + PickerHandleOffset);
    }

    private static TargetPickerState GetTargetPickerState(TargetPickerStateRef* stateRef)
    {
        return (TargetPickerState)GetHandleTarget(stateRef);
    }

    /// <summary>
    /// Allocates a strong GCHandle, which keeps the value alive until FreeHandle, and stores its
    /// IntPtr in the slot; value may be null. Returns the slot.
    /// </summary>
    internal static void* AllocHandle(void* slot, object value)
    {
        *(IntPtr*)slot = GCHandle.ToIntPtr(GCHandle.Alloc(value));
        return slot;
    }

    /// <summary>
    /// Gives the slot its own new handle to the same object, so freeing either slot leaves the
    /// other valid.
    /// </summary>
    internal static void* CopyHandle(void* slot, void* source)
    {
        return AllocHandle(slot, GetHandleTarget(source));
    }

    /// <summary>
    /// Frees the handle and zeroes the slot. Calling this again on the zeroed slot makes FromIntPtr
    /// throw InvalidOperationException.
    /// </summary>
    internal static void FreeHandle(void* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)slot);
        handle.Free();
        *(IntPtr*)slot = IntPtr.Zero;
    }

    /// <summary>
    /// The slot must hold a live, nonzero handle value.
    /// </summary>
    internal static object GetHandleTarget(void* slot)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)slot);
        return handle.Target;
    }

    /// <summary>
    /// Retargets the handle already in the slot, so no new handle is allocated and anything holding
    /// that handle value sees the new object.
    /// </summary>
    internal static void* SetHandleTarget(void* slot, object value)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)slot);
        handle.Target = value;
        return slot;
    }

    /// <summary>
    /// Native entry points in ustation.dll for display paths, element refs and reference files.
    /// </summary>
    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern global::IElementRef* mdlDisplayPath_getCursorElem(DisplayPath* path);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern global::IElementRef* mdlDisplayPath_getElem(DisplayPath* path, int index);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    internal static extern Bentley.Ustn.DgnModelRef* mdlDisplayPath_getPathRoot(DisplayPath* path);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern int elementRef_isInSelectionSet(global::IElementRef* elemRef, Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern int elementRef_isComplexComponent(global::IElementRef* elemRef);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern void elementRef_setHiliteState(global::IElementRef* elemRef, Bentley.Ustn.DgnModelRef* modelRef, ElementHiliteState state);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern referenceFile* mdlRefFile_getInfo(Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern referenceFile* mdlRefFile_getRootParent(referenceFile* refFile);

    /// <summary>
    /// C runtime malloc and free, which back the memory of picker records.
    /// </summary>
    [DllImport("msvcrt.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern void* NativeNew(uint size);

    [DllImport("msvcrt.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern void NativeDelete(void* memory);

    /// <summary>
    /// ThisCall passes target as the this pointer of the native string assignment.
    /// </summary>
    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    private static extern void* AssignWideString(void* target, char* value);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    private static extern void* AssignNarrowString(void* target, sbyte* value);

    /// <summary>
    /// View manager, viewport and view context entry points; those declared ThisCall take their
    /// first argument as this.
    /// </summary>
    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    private static extern Bentley.Ustn.IViewManager* GetViewManager();

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    private static extern global::Viewport* GetViewport(Bentley.Ustn.IViewManager* viewManager, int viewIndex);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [return: MarshalAs(UnmanagedType.U1)]
    private static extern bool IsViewportActive(global::Viewport* viewport);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    private static extern int AttachContext(global::ViewContext* context, global::Viewport* viewport, DrawPurpose purpose);

    /// <summary>
    /// VisitViewport forwards the three flags unchanged.
    /// </summary>
    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    [return: MarshalAs(UnmanagedType.U1)]
    private static extern bool VisitAllModelRefs(global::ViewContext* context, Bentley.Ustn.DgnModelRefList* modelRefs, [MarshalAs(UnmanagedType.U1)] bool flag1, [MarshalAs(UnmanagedType.U1)] bool flag2, [MarshalAs(UnmanagedType.U1)] bool flag3, _bsiRect* rect);

    [DllImport("ustation.dll", SetLastError = true, CallingConvention = CallingConvention.ThisCall)]
    private static extern void DetachContext(global::ViewContext* context);
}

// What the glue calls but does not hold: the host's C functions it links against (ustation.dll), the C++ library's
// container internals compiled into the native half (msvcrt.dll), and the C++ library's string and error helpers,
// written here on the glue's own string layout. No job reaches the containers; they are declarations.
using System;
using System.Runtime.InteropServices;
using NativeInterop;

internal unsafe partial class Module1
{
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlElmdscr_freeAll(msElementDescr** elDscr);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong mdlElement_getID(msElementUnion* element);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void memutil_free(void* block);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* memutil_malloc(uint size, int tag);

    [DllImport("ustation.dll", EntryPoint = "new", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* @new(uint size);

    [DllImport("ustation.dll", EntryPoint = "delete", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void delete(void* block);

    internal static void delete(uint block)
    {
        delete((void*)block);
    }

    internal static void delete(int block)
    {
        delete((void*)block);
    }

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* elementRef_getElemHeader(IElementRef* elementRef);

    internal static void* GetElementHeader(IElementRef* elementRef)
    {
        return elementRef_getElemHeader(elementRef);
    }

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong elementRef_getElemID(IElementRef* elementRef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void xAttributeHandle_releaseNode(Bentley.Ustn.Element.XAttributeHandle.Node* node);

    internal static void ReleaseXAttributeNode(Bentley.Ustn.Element.XAttributeHandle.Node* node)
    {
        xAttributeHandle_releaseNode(node);
    }

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void elemHandle_releaseData(Bentley.Ustn.Element.ElemHandle* handle);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void elemHandle_finalize(Bentley.Ustn.Element.ElemHandle* handle);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void elemHandle_setElement(Bentley.Ustn.Element.ElemHandle* handle, msElementUnion* element, Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void elemHandle_ensureDescr(Bentley.Ustn.Element.ElemHandle* handle, int option);

    internal static void ReleaseElemHandleData(Bentley.Ustn.Element.ElemHandle* handle)
    {
        elemHandle_releaseData(handle);
    }

    internal static void FinalizeElemHandle(Bentley.Ustn.Element.ElemHandle* handle)
    {
        elemHandle_finalize(handle);
    }

    internal static void SetElemHandleElement(Bentley.Ustn.Element.ElemHandle* handle, msElementUnion* element, Bentley.Ustn.DgnModelRef* modelRef)
    {
        elemHandle_setElement(handle, element, modelRef);
    }

    internal static void EnsureElementDescr(Bentley.Ustn.Element.ElemHandle* handle, int option)
    {
        elemHandle_ensureDescr(handle, option);
    }

    /// <summary>Whether the view context draws for a pick and its draw of the transients.</summary>
    [DllImport("ustation.dll", EntryPoint = "viewContext_isPick", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int viewContext_isPick(ViewContext* context);

    [DllImport("ustation.dll", EntryPoint = "viewContext_drawTransients", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void viewContext_drawTransients(ViewContext* context);

    // The C++ library's containers (vectors, maps and hash maps of the function loader).
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern char** AllocatePointers(uint count, int hint);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern HINSTANCE__** AllocateHandles(uint count, int hint);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern NodeMap.NodePointer* AllocateNodePointers(uint count, int hint);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern EntryMap.EntryPointer* AllocateEntryPointers(uint count, int hint);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern char** CopyPointersUnchecked(char** first, char** last, char** dest, NativePointerPair* allocator);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern HINSTANCE__** CopyHandlesUnchecked(HINSTANCE__** first, HINSTANCE__** last, HINSTANCE__** dest, NativeHandleA* allocator);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern NodeMap.NodePointer* CopyNodesUnchecked(NodeMap.NodePointer* first, NodeMap.NodePointer* last, NodeMap.NodePointer* dest, NativeHandleD* allocator);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern EntryMap.EntryPointer* CopyEntriesUnchecked(EntryMap.EntryPointer* first, EntryMap.EntryPointer* last, EntryMap.EntryPointer* dest, NativeHandleE* allocator);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void FillNodePointers(NodeMap.NodePointer* first, uint count, NodeMap.NodePointer* value, NativeHandleD* allocator);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void FillEntryPointers(EntryMap.EntryPointer* first, uint count, EntryMap.EntryPointer* value, NativeHandleE* allocator);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern NodeMap.NodePointer* CreateNodeMapHead(NodeMap* map);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern EntryMap.EntryPointer* CreateEntryMapHead(EntryMap* map);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void EraseNodeMap(NodeMap* map);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void EraseEntryMap(EntryMap* map);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void DestroyFunctionMap(stdext.FunctionMap* map);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void DestroyFunctionSet(stdext.FunctionSet* set);
    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern uint HashFunctionId(stdext.FunctionComparer* comparer, Bentley.topoGRAPH.Core.RunTimeDynamicLinkingManager.FunctionID* key);

    // The C++ library's string helpers, on the layout the glue reads (text at 4, length at 20, capacity at 24).
    internal static void TidyString(NativeString* text)
    {
        ClearStringBuffer((StringBuffer*)text);
    }

    internal static NativeString* AssignString(NativeString* text, NativeString* source, uint offset, uint count)
    {
        return (NativeString*)AppendStringRange((StringBuffer*)text, (StringBuffer*)source, offset, count);
    }

    /// <summary>Sets the length and writes the terminator after it.</summary>
    internal static void SetStringLength(StringBuffer* buffer, uint length)
    {
        *(int*)((nint)buffer + 20) = (int)length;
        GetStringData(buffer)[length] = '\0';
    }

    /// <summary>Moves the text to a heap block of room for newSize chars, keeping the first oldLength.</summary>
    internal static void GrowStringBuffer(StringBuffer* buffer, uint newSize, uint oldLength)
    {
        char* block = (char*)memutil_malloc((newSize + 1) << 1, 1299005804);
        if (oldLength > 0)
            CopyCharsSafe(block, newSize + 1, GetStringData(buffer), oldLength);
        if (8u <= (uint)(*(int*)((nint)buffer + 24)))
            memutil_free((void*)*(int*)((nint)buffer + 4));
        *(int*)((nint)buffer + 4) = (int)block;
        *(int*)((nint)buffer + 24) = (int)newSize;
        SetStringLength(buffer, oldLength);
    }

    /// <summary>The narrow string's text: inline below 16 chars of capacity, else on the heap.</summary>
    internal static sbyte* GetNarrowStringData(StreamHandle* text)
    {
        if (16u <= (uint)(*(int*)((nint)text + 24)))
            return (sbyte*)*(int*)((nint)text + 4);
        return (sbyte*)((nint)text + 4);
    }

    internal static char* CopyCharsSafe(char* destination, uint size, char* source, uint count)
    {
        return MoveCharsSafe(destination, size, source, count);
    }

    internal static char* MoveCharsSafe(char* destination, uint size, char* source, uint count)
    {
        if (count > size)
            throw new ArgumentOutOfRangeException("count");
        Buffer.MemoryCopy(source, destination, (long)size * 2, (long)count * 2);
        return destination;
    }

    internal static int memmove_s(void* destination, uint size, void* source, uint count)
    {
        if (count > size)
            return 34;
        Buffer.MemoryCopy(source, destination, size, count);
        return 0;
    }

    internal static void ThrowOutOfRange()
    {
        throw new ArgumentOutOfRangeException("invalid string position");
    }

    internal static void ThrowLengthError()
    {
        throw new InvalidOperationException("string too long");
    }

    internal static void ThrowPointerVectorTooLong()
    {
        throw new InvalidOperationException("vector<T> too long");
    }

    internal static void ThrowHandleVectorTooLong()
    {
        ThrowPointerVectorTooLong();
    }

    internal static void ThrowNodeVectorTooLong()
    {
        ThrowPointerVectorTooLong();
    }

    internal static void ThrowEntryVectorTooLong()
    {
        ThrowPointerVectorTooLong();
    }
}

internal unsafe partial class Module1
{
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlModelRef_areSame(Bentley.Ustn.DgnModelRef* first, Bentley.Ustn.DgnModelRef* second);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern double mdlModelRef_getEffectiveAnnotationScale(Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlElmdscr_isClosed(msElementDescr* elDscr);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* cmdbio_getApplicationSettingsDictionary();

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ApplicationSettings* cmdbio_getApplicationSettings(void* dictionary, ApplicationSettings* settings, Bentley.Ustn.DgnModelRef* modelRef);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern guidialog* mdlDialog_completionBarOpen(sbyte* message);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDialog_completionBarUpdate(guidialog* dialog, sbyte* message, int percent);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void mdlDialog_completionBarClose(guidialog* dialog);
}

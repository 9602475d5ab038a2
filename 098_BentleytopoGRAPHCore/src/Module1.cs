/*
 * Static helpers that work on native structures through raw 32-bit offsets: element handles and
 * their descriptors, wide-character string buffers with an eight-character inline area,
 * pointer-sized vectors, hashed maps keyed by function IDs, and GCHandle wrappers that let native
 * code hold managed lists and arrays. Pointers are read and written as 4-byte ints at fixed
 * offsets, so each layout must match these offsets exactly. The string helpers build on one
 * another: AppendStringRange and ReserveStringBuffer go through ResizeStringBuffer, which grows
 * through GrowStringBuffer or falls back to inline storage through ReallocateStringBuffer. Element
 * handles are set up by InitElemHandle or InitElemHandleFromDescr and torn down by
 * DisposeElemHandle, which frees the descriptor chain only when the owned flag is set. The vector
 * helpers share one layout, with first, last and end pointers at offsets 4, 8 and 12.
 */
using AgendaOperation = Bentley.topoGRAPH.Core.AgendaEventsBase.AgendaOperation;
using AgendaModify = Bentley.topoGRAPH.Core.AgendaEventsBase.AgendaModify;

internal partial class Module1
{
    /// <summary>
    /// Hands only the node stored 4 bytes into the attribute handle to ReleaseXAttributeNode;
    /// nothing else in the handle is touched.
    /// </summary>
    internal unsafe static void FreeXAttributeHandle(Bentley.Ustn.Element.XAttributeHandle* handle)
    {
        ReleaseXAttributeNode((Bentley.Ustn.Element.XAttributeHandle.Node*)((nint)handle + 4));
    }

    /// <summary>
    /// Drops the descriptor held by an element handle, whose slot sits at offset 12 and whose owned
    /// flag is the byte at offset 21.
    /// </summary>
    internal unsafe static void ReleaseElementDescr(Bentley.Ustn.Element.ElemHandle* handle)
    {
        Bentley.Ustn.Element.ElemHandle* descrSlot = (Bentley.Ustn.Element.ElemHandle*)((nint)handle + 12);
        if (*(int*)descrSlot != 0)
        {
            // The descriptor chain is freed only when the owned flag is set; otherwise the slot is
            // just cleared and the memory is left to its owner.
            if (*(byte*)((nint)handle + 21) != 0)
            {
                // Both the flag and the slot end up zeroed, so a second call finds an empty slot
                // and does nothing.
                mdlElmdscr_freeAll((msElementDescr**)descrSlot);
                *(sbyte*)((nint)handle + 21) = 0;
            }
            *(int*)descrSlot = 0;
        }
    }

    /// <summary>
    /// Tears down an element handle in a fixed order: the descriptor first, then the data at offset
    /// 4 if any, then FinalizeElemHandle.
    /// </summary>
    internal unsafe static void DisposeElemHandle(Bentley.Ustn.Element.ElemHandle* handle)
    {
        ReleaseElementDescr(handle);
        // The field at offset 4 is released only when it is nonzero, so a handle that never loaded
        // that data skips the call.
        if (*(int*)((nint)handle + 4) != 0)
        {
            ReleaseElemHandleData(handle);
        }
        FinalizeElemHandle(handle);
    }

    /// <summary>
    /// Fills the handle layout: element reference at 0, data at 4, model reference at 8, descriptor
    /// at 12, an int at 16, the persistent flag at 20 and the owned flag at 21.
    /// </summary>
    internal unsafe static void InitElemHandle(Bentley.Ustn.Element.ElemHandle* handle, IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef)
    {
        *(int*)handle = (int)elRef;
        *(int*)((nint)handle + 4) = 0;
        *(int*)((nint)handle + 8) = (int)modelRef;
        *(int*)((nint)handle + 12) = 0;

        int hasRef;

        // The persistent flag is 1 exactly when an element reference was passed. A null reference
        // gives a handle with flag 0.
        if (!(0 != (nint)elRef))
        {
            hasRef = 0;
        }
        else
        {
            hasRef = 1;
        }
        // The owned flag is set to 0 right after this, so disposing a handle built here never
        // frees a descriptor chain.
        int isPersistent = hasRef;

        *(sbyte*)((nint)handle + 20) = (sbyte)isPersistent;
        *(sbyte*)((nint)handle + 21) = 0;
        *(int*)((nint)handle + 16) = 0;
    }

    /// <summary>
    /// Performs the same work as DisposeElemHandle and adds no steps of its own.
    /// </summary>
    internal unsafe static void ClearElemHandle(Bentley.Ustn.Element.ElemHandle* handle)
    {
        DisposeElemHandle(handle);
    }

    /// <summary>
    /// Treats the edit handle as a plain element handle, initialises it, and returns the same
    /// pointer so calls can be chained.
    /// </summary>
    internal unsafe static Bentley.Ustn.Element.EditElemHandle* InitEditElemHandle(Bentley.Ustn.Element.EditElemHandle* handle, IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef)
    {
        InitElemHandle((Bentley.Ustn.Element.ElemHandle*)handle, elRef, modelRef);
        return handle;
    }

    /// <summary>
    /// Disposes an edit handle through the element-handle path; there is no extra edit-specific
    /// cleanup.
    /// </summary>
    internal unsafe static void DisposeEditElemHandle(Bentley.Ustn.Element.EditElemHandle* handle)
    {
        DisposeElemHandle((Bentley.Ustn.Element.ElemHandle*)handle);
    }

    /// <summary>
    /// The iterator keeps its attribute handle 12 bytes in, and that handle is freed through
    /// FreeXAttributeHandle.
    /// </summary>
    internal unsafe static void ResetXAttributeIter(Bentley.Ustn.Element.ElemHandle.XAttributeIter* iter)
    {
        Bentley.Ustn.Element.XAttributeIter* attributeHandle = (Bentley.Ustn.Element.XAttributeIter*)((nint)iter + 12);
        FreeXAttributeHandle((Bentley.Ustn.Element.XAttributeHandle*)attributeHandle);
    }

    /// <summary>
    /// Replaces the contents of buffer with up to _Count characters of _Right, starting at _Roff.
    /// For example, with _Right length 10, _Roff 3 and _Count 4, the available count is 7, which is
    /// clamped to 4, and the result is characters 3 to 6.
    /// </summary>
    internal unsafe static NativeInterop.StringBuffer* AppendStringRange(NativeInterop.StringBuffer* buffer, NativeInterop.StringBuffer *_Right, uint _Roff, uint _Count)
    {
        // An offset equal to the length is allowed and yields an empty result. Only an offset past
        // the end throws.
        if ((uint)(*(int*)((nint)_Right + 20)) < _Roff)
        {
            ThrowOutOfRange();
        }
        uint count = (uint)(*(int*)((nint)_Right + 20)) - _Roff;

        // _Count may be uint.MaxValue to mean "to the end", because it is clamped here to what
        // remains after _Roff.
        if (_Count < count)
        {
            count = _Count;
        }
        // When both arguments are the same buffer, the work is done in place by two erases. The
        // tail after _Roff+count is cut first, then the first _Roff characters, so the first erase
        // does not shift the offsets the second one needs.
        if ((nint)buffer == (nint)_Right)
        {
            EraseStringRange(buffer, count + _Roff, uint.MaxValue);
            EraseStringRange(buffer, 0u, _Roff);
        }
        else if (ResizeStringBuffer(buffer, count, false))
        {
            // The copy runs only when ResizeStringBuffer reports a nonzero size. A zero count
            // leaves the buffer empty, because the resize sets its length to 0. Source characters
            // are 2 bytes each, so _Roff is doubled to form a byte offset.
            CopyCharsSafe(GetStringData(buffer), (uint)(*(int*)((nint)buffer + 24)), (char*)((int)(_Roff * 2u) + (nint)GetStringBufferPointer(_Right)), count);
            SetStringLength(buffer, count);
        }

        return buffer;
    }

    /// <summary>
    /// Makes room for _Newsize characters and returns whether _Newsize is greater than zero.
    /// Callers use that result to decide whether to copy and set the length.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ResizeStringBuffer(NativeInterop.StringBuffer* buffer, uint _Newsize, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Trim)
    {
        // Sizes above 2147483646 characters throw a length error before any memory is touched.
        if (2147483646u < _Newsize)
        {
            ThrowLengthError();
        }
        // The capacity lives at offset 24. When it is too small, the buffer grows and its current
        // length, at offset 20, is passed along so existing text is kept.
        if ((uint)(*(int*)((nint)buffer + 24)) < _Newsize)
        {
            GrowStringBuffer(buffer, _Newsize, (uint)(*(int*)((nint)buffer + 20)));
        }
        else if (_Trim && _Newsize < 8u)
        {
            uint newLength;
            // With trimming asked for and fewer than 8 characters needed, the text moves back into
            // the inline area, keeping min(_Newsize, length) characters. For example, length 10
            // and _Newsize 5 keep 5.
            uint length = (uint)(*(int*)((nint)buffer + 20));

            if (_Newsize < length)
            {
                newLength = _Newsize;
            }
            else
            {
                newLength = length;
            }
            ReallocateStringBuffer(buffer, true, newLength);
        }
        else if (_Newsize == 0u)
        {
            // A zero size without trimming only empties the text and leaves the allocated capacity
            // as it is.
            SetStringLength(buffer, 0u);
        }
        return (byte)(0u < _Newsize ? 1 : 0) != 0;
    }

    /// <summary>
    /// Returns a buffer to inline storage, keeping _Newsize characters. When _Built is set and the
    /// text is on the heap, those characters are copied inline and the heap block is freed.
    /// </summary>
    internal unsafe static void ReallocateStringBuffer(NativeInterop.StringBuffer* buffer, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool _Built, uint _Newsize)
    {
        // A capacity of 8 or more means offset 4 holds a heap pointer. Below that, offset 4 is the
        // start of the inline character area.
        if (_Built && 8u <= (uint)(*(int*)((nint)buffer + 24)))
        {
            char* heapData;
            NativeInterop.StringBuffer* localBuffer = (NativeInterop.StringBuffer*)((nint)buffer + 4);

            heapData = (char*)*(int*)localBuffer;
            if (0u < _Newsize)
            {
                // The inline area holds 8 characters, which is the size limit given to
                // CopyCharsSafe. Callers keep _Newsize below that.
                CopyCharsSafe((char*)localBuffer, 8u, heapData, _Newsize);
            }
            // The heap block is freed only after its characters have been copied out, since the
            // inline area overlaps the slot that held the heap pointer.
            memutil_free(heapData);
        }
        *(int*)((nint)buffer + 24) = 7;
        // Capacity has just been set to 7, so later reads go through the inline area. The length
        // is then set to _Newsize.
        SetStringLength(buffer, _Newsize);
    }

    /// <summary>
    /// Returns the start of the characters, taken from the heap pointer at offset 4 when capacity
    /// is 8 or more, or from the inline area at offset 4 otherwise.
    /// </summary>
    internal unsafe static char* GetStringBufferPointer(NativeInterop.StringBuffer* buffer)
    {
        nint data;
        if (8u <= (uint)(*(int*)((nint)buffer + 24)))
        {
            data = *(int*)((nint)buffer + 4);
        }
        else
        {
            data = (nint)buffer + 4;
        }
        return (char*)data;
    }

    /// <summary>
    /// Removes up to _Count characters starting at _Off. An offset past the length throws, and
    /// _Count is clamped to what remains.
    /// </summary>
    internal unsafe static NativeInterop.StringBuffer* EraseStringRange(NativeInterop.StringBuffer* buffer, uint _Off, uint _Count)
    {
        if ((uint)(*(int*)((nint)buffer + 20)) < _Off)
        {
            ThrowOutOfRange();
        }
        uint remaining = (uint)(*(int*)((nint)buffer + 20)) - _Off;

        if (remaining < _Count)
        {
            _Count = remaining;
        }
        if (0u < _Count)
        {
            // The tail is slid down over the removed range. For example, with length 10, _Off 2
            // and _Count 3, 5 characters move from index 5 to index 2 and the length becomes 7.
            MoveChars((char*)((int)(_Off * 2u) + (nint)GetStringData(buffer)), (uint)(*(int*)((nint)buffer + 24)) - _Off, (char*)((int)((_Off + _Count) * 2u) + (nint)GetStringData(buffer)), remaining - _Count);
            SetStringLength(buffer, (uint)(*(int*)((nint)buffer + 20)) - _Count);
        }
        return buffer;
    }

    /// <summary>
    /// Gives the same result as GetStringBufferPointer, choosing between heap and inline storage by
    /// capacity.
    /// </summary>
    internal unsafe static char* GetStringData(NativeInterop.StringBuffer* buffer)
    {
        nint data;
        if (8u <= (uint)(*(int*)((nint)buffer + 24)))
        {
            data = *(int*)((nint)buffer + 4);
        }
        else
        {
            data = (nint)buffer + 4;
        }
        return (char*)data;
    }

    /// <summary>
    /// Allocates two bytes per character through memutil_malloc. The allocator argument is not
    /// used.
    /// </summary>
    internal unsafe static char* AllocateCharBuffer(Bentley.Memory.NativeBuffer* allocator, uint _Count)
    {
        return (char*)memutil_malloc(_Count << 1, 1299005804);
    }

    /// <summary>
    /// Passes straight through to MoveCharsSafe, which takes the destination size in characters.
    /// </summary>
    internal unsafe static char* MoveChars(char* _First1, uint _Size, char* _First2, uint _Count)
    {
        return MoveCharsSafe(_First1, _Size, _First2, _Count);
    }

    /// <summary>
    /// The message text sits in a narrow string 12 bytes into the error object, and this returns
    /// its characters.
    /// </summary>
    internal unsafe static sbyte* GetLogicErrorText(NativeInterop.logic_error* error)
    {
        return GetNarrowStringData((NativeInterop.StreamHandle*)((nint)error + 12));
    }

    /// <summary>
    /// Passes straight through to CopyCharsSafe, with the destination size checked by that call.
    /// </summary>
    internal unsafe static char* CopyChars(char* _First1, uint _Size, char* _First2, uint _Count)
    {
        return CopyCharsSafe(_First1, _Size, _First2, _Count);
    }

    /// <summary>
    /// Reads a 64-bit value 16 bytes into the header that GetElementHeader returns for the
    /// reference.
    /// </summary>
    internal unsafe static ulong GetElementRefId(IElementRef* elementRef)
    {
        return (ulong)(*(long*)((nint)GetElementHeader(elementRef) + 16));
    }

    /// <summary>
    /// Always returns false, whatever the events object holds.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ShouldAllowAdd(Bentley.Ustn.Element.IElementAgendaEvents* events)
    {
        return false;
    }

    /// <summary>
    /// Always returns false, whatever the events object holds.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ShouldAllowRemove(Bentley.Ustn.Element.IElementAgendaEvents* events)
    {
        return false;
    }

    /// <summary>
    /// Always returns false, whatever the events object holds.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ShouldAllowModify(Bentley.Ustn.Element.IElementAgendaEvents* events)
    {
        return false;
    }

    internal unsafe static void OnAgendaOperation(Bentley.topoGRAPH.Core.AgendaListener* listener, Bentley.Ustn.Element.ElementAgenda* agenda, AgendaOperation opType, AgendaModify modify, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isGroupOperation)
    {
    }

    internal unsafe static void OnAgendaGroupOperation(Bentley.topoGRAPH.Core.AgendaListener* listener, Bentley.Ustn.Element.ElementAgenda* agenda, AgendaOperation opType, AgendaModify modify, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isGroupOperation)
    {
    }

    internal unsafe static void OnAgendaDataOperation(Bentley.topoGRAPH.Core.AgendaListener* listener, Bentley.Ustn.Element.ElementAgenda* agenda, AgendaOperation opType, AgendaModify modify, IDataObject* dataObject)
    {
    }

    /// <summary>
    /// Returns the first entry of the agenda list, or null when GetNodeListCount reports it empty,
    /// so callers must check for null.
    /// </summary>
    internal unsafe static Bentley.Ustn.Element.ElemAgendaEntry* GetAgendaEntry(Bentley.Ustn.Element.ElementAgendaList* list)
    {
        int entry;
        if ((byte)(GetNodeListCount((NativeInterop.NodeList*)list) == 0u ? 1 : 0) != 0)
        {
            entry = 0;
        }
        else
        {
            entry = *(int*)((nint)list + 4);
        }
        return (Bentley.Ustn.Element.ElemAgendaEntry*)entry;
    }

    /// <summary>
    /// Allocates a normal GCHandle for the list and stores it as an int in the native handle. The
    /// list stays alive until FreeListHandle runs.
    /// </summary>
    internal unsafe static ListHandle *AllocateListHandle(ListHandle *handle, System.Collections.Generic.List<ulong> list)
    {
        System.IntPtr pointer = (nint)System.Runtime.InteropServices.GCHandle.Alloc(list);
        *(int*)handle = (int)pointer.ToPointer();
        return handle;
    }

    /// <summary>
    /// Frees the GCHandle and zeroes the slot. The handle must not be passed to the getters or
    /// freed again after this.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void FreeListHandle(ListHandle* handle)
    {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Recovers the list from a live handle. The handle must have come from AllocateListHandle and
    /// not have been freed.
    /// </summary>
    internal unsafe static System.Collections.Generic.List<ulong> GetListFromHandle(ListHandle* handle)
    {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (System.Collections.Generic.List<ulong>)gcHandle.Target;
    }

    /// <summary>
    /// Returns the same target object as GetListFromHandle, with the same preconditions.
    /// </summary>
    internal unsafe static System.Collections.Generic.List<ulong> GetListFromHandleCopy(ListHandle* handle)
    {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (System.Collections.Generic.List<ulong>)gcHandle.Target;
    }

    /// <summary>
    /// Allocates a normal GCHandle for the array and stores it as an int, keeping the array alive
    /// until FreeArrayHandle.
    /// </summary>
    internal unsafe static ArrayHandle* AllocateArrayHandle(ArrayHandle* handle, ulong[] array)
    {
        System.IntPtr pointer = (nint)System.Runtime.InteropServices.GCHandle.Alloc(array);
        *(int*)handle = (int)pointer.ToPointer();
        return handle;
    }

    /// <summary>
    /// Frees the GCHandle and zeroes the slot. A second free or a later get would use a handle that
    /// is no longer valid.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    internal unsafe static void FreeArrayHandle(ArrayHandle* handle)
    {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Free();
        *(int*)handle = 0;
    }

    /// <summary>
    /// Recovers the array from a live handle made by AllocateArrayHandle.
    /// </summary>
    internal unsafe static ulong[] GetArrayFromHandle(ArrayHandle* handle)
    {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (ulong[])gcHandle.Target;
    }

    /// <summary>
    /// Returns the same target object as GetArrayFromHandle, with the same preconditions.
    /// </summary>
    internal unsafe static ulong[] GetArrayFromHandleCopy(ArrayHandle* handle)
    {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (ulong[])gcHandle.Target;
    }

    /// <summary>
    /// Counts entries as the byte distance between the pointers at offsets 8 and 4, divided by 24.
    /// For example, a gap of 72 bytes gives 3 entries, and a null first pointer gives 0.
    /// </summary>
    internal unsafe static uint GetNodeListCount(NativeInterop.NodeList* list)
    {
        uint first = (uint)(*(int*)((nint)list + 4));
        int count;
        if (first == 0u)
        {
            count = 0;
        }
        else
        {
            count = (*(int*)((nint)list + 8) - (int)first) / 24;
        }
        return (uint)count;
    }

    internal unsafe static void ClearPointerVector(NativeInterop.PointerVector* vector)
    {
        ReleasePointerVector(vector);
    }

    /// <summary>
    /// Two iterators differ when the pointers in their first 4 bytes differ.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsNotEqualIterator(NativeInterop.PointerIterator* iterator, NativeInterop.PointerIterator* _Right)
    {
        return (byte)((byte)(*(int*)iterator == *(int*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Capacity is the number of 4-byte slots between first, at offset 4, and end, at offset 12. A
    /// null first pointer gives 0.
    /// </summary>
    internal unsafe static uint GetPointerVectorCapacity(NativeInterop.PointerVector* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int capacity;
        if (first == 0u)
        {
            capacity = 0;
        }
        else
        {
            capacity = *(int*)((nint)vector + 12) - (int)first >> 2;
        }
        return (uint)capacity;
    }

    /// <summary>
    /// Size is the number of 4-byte slots between first, at offset 4, and last, at offset 8.
    /// </summary>
    internal unsafe static uint GetPointerVectorSize(NativeInterop.PointerVector* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int size;
        if (first == 0u)
        {
            size = 0;
        }
        else
        {
            size = *(int*)((nint)vector + 8) - (int)first >> 2;
        }
        return (uint)size;
    }

    /// <summary>
    /// Resets the vector to empty and then allocates room for _Capacity pointers. It returns false
    /// for a zero capacity and leaves the vector empty.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ReservePointerVector(NativeInterop.PointerVector *vector, uint _Capacity)
    {
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }
        // The limit 1073741823 keeps _Capacity times 4 bytes within 32 bits.
        if (1073741823u < _Capacity)
        {
            ThrowPointerVectorTooLong();
        }
        // First and last both start at the new block, so the size is 0, while end marks _Capacity
        // slots later.
        char** storage = AllocatePointers(_Capacity, 0);
        *(int*)((nint)vector + 4) = (int)storage;
        *(int*)((nint)vector + 8) = (int)storage;
        *(int*)((nint)vector + 12) = (int)((int)_Capacity * 4 + (nint)storage);

        return true;
    }

    /// <summary>
    /// Frees the storage block, if there is one, and zeroes all three pointers, so a repeat call is
    /// harmless.
    /// </summary>
    internal unsafe static void ReleasePointerVector(NativeInterop.PointerVector *vector)
    {
        uint storage = (uint)(*(int*)((nint)vector + 4));
        if (storage != 0u)
        {
            delete(storage);
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }

    /// <summary>
    /// Writes _Val into _Count slots and returns the slot just past them, which becomes the new
    /// last pointer.
    /// </summary>
    internal unsafe static char** UninitFillPointers(NativeInterop.PointerVector* vector, char** _Ptr, uint _Count, char** _Val)
    {
        FillPointerCount(_Ptr, _Count, _Val);
        return (char**)((int)(_Count * 4u) + (nint)_Ptr);
    }

    /// <summary>
    /// Frees the block with delete. The allocator and count arguments are ignored.
    /// </summary>
    internal unsafe static void DeallocatePointers(NativeInterop.NativePointerPair* allocator, char** _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Copies [_First, _Last) to _Ptr through CopyPointersUnchecked, with the vector passed as the
    /// allocator.
    /// </summary>
    internal unsafe static char** UninitCopyPointers(NativeInterop.PointerVector* vector, char** _First, char** _Last, char** _Ptr)
    {
        return CopyPointersUnchecked(_First, _Last, _Ptr, (NativeInterop.NativePointerPair*)vector);
    }

    /// <summary>
    /// Copies the 4-byte value at _Val into every slot from _First up to _Last. An empty range
    /// writes nothing.
    /// </summary>
    internal unsafe static void FillPointerRange(char** _First, char** _Last, char** _Val)
    {
        char** current;

        current = _First;

        if (current != _Last)
        {
            do
            {
                *(int*)current = *(int*)_Val;
                current = (char**)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Writes _Val into exactly _Count consecutive slots. A count of 0 writes nothing.
    /// </summary>
    internal unsafe static void FillPointerCount(char** _First, uint _Count, char** _Val)
    {
        char** current;
        uint remaining = _Count;

        current = _First;

        if (0u < _Count)
        {
            do
            {
                *(int*)current = *(int*)_Val;
                remaining = remaining - 1u;
                current = (char**)((nint)current + 4);
            }
            while (remaining > 0u);
        }
    }

    /// <summary>
    /// Copies [_First, _Last) so that it ends at _Dest and returns the start of the copy. For
    /// example, 3 pointers are 12 bytes, so they land at _Dest minus 12. memmove_s allows the
    /// ranges to overlap.
    /// </summary>
    internal unsafe static char** MovePointersBackward(char** _First, char** _Last, char** _Dest, NativeInterop.random_access_iterator_tag iteratorCategory, NativeInterop._Scalar_ptr_iterator_tag pointerCategory, NativeInterop._Range_checked_iterator_tag checkedCategory)
    {
        int byteCount;
        char** destination;
        int count = (int)((nint)_Last - (nint)_First >> 2);

        byteCount = count * 4;
        destination = (char**)((nint)_Dest - byteCount);
        if (count > 0)
        {
            memmove_s(destination, (uint)byteCount, _First, (uint)byteCount);
        }
        return destination;
    }

    /// <summary>
    /// Copies [_First, _Last) to start at _Dest and returns the slot just past the copy. The size
    /// is computed before the move, so the return value does not depend on the copy.
    /// </summary>
    internal unsafe static char** MovePointersForward(char** _First, char** _Last, char** _Dest, NativeInterop.NativePointerPair* allocator, NativeInterop._Scalar_ptr_iterator_tag pointerCategory, NativeInterop._Range_checked_iterator_tag checkedCategory)
    {
        int byteCount;
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);

        byteCount = (int)count * 4;

        nint end = byteCount + (nint)_Dest;

        if (count > 0u)
        {
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        }
        return (char**)end;
    }

    /// <summary>
    /// Builds a handle around a descriptor. An owned handle frees the descriptor chain on disposal,
    /// while a non-owned one only clears it.
    /// </summary>
    internal unsafe static void InitElemHandleFromDescr(Bentley.Ustn.Element.ElemHandle* handle, msElementDescr* elDscr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool owned, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isPersistent)
    {
        *(int*)((nint)handle + 12) = (int)elDscr;
        *(bool*)((nint)handle + 20) = isPersistent;

        Bentley.Ustn.DgnModelRef* modelRef;
        IElementRef* elRef;
        // The element reference, taken 20 bytes into the descriptor, is kept only for persistent
        // handles. Otherwise it is left null.
        if (isPersistent && elDscr != null)
        {
            elRef = (IElementRef*)*(int*)((nint)elDscr + 20);
        }
        else
        {
            elRef = null;
        }
        *(int*)handle = (int)elRef;
        *(int*)((nint)handle + 4) = 0;
        if (elDscr != null)
        {
            // The model reference comes from 16 bytes into the descriptor, or is null when no
            // descriptor is given.
            modelRef = (Bentley.Ustn.DgnModelRef*)*(int*)((nint)elDscr + 16);
        }
        else
        {
            modelRef = null;
        }
        *(int*)((nint)handle + 8) = (int)modelRef;
        *(bool*)((nint)handle + 21) = owned;
        *(int*)((nint)handle + 16) = 0;
    }

    /// <summary>
    /// Produces a handle with no element, no model and no descriptor, which DisposeElemHandle can
    /// tear down without freeing anything.
    /// </summary>
    internal unsafe static Bentley.Ustn.Element.EditElemHandle* InitEmptyEditElemHandle(Bentley.Ustn.Element.EditElemHandle* handle)
    {
        InitElemHandle((Bentley.Ustn.Element.ElemHandle*)handle, null, null);
        return handle;
    }

    /// <summary>
    /// The isUnmodified argument is stored as the handle's persistent flag, which also decides
    /// whether the descriptor's element reference is kept.
    /// </summary>
    internal unsafe static Bentley.Ustn.Element.EditElemHandle* InitEditElemHandleFromDescr(Bentley.Ustn.Element.EditElemHandle* handle, msElementDescr *descr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool owned, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool isUnmodified)
    {
        InitElemHandleFromDescr((Bentley.Ustn.Element.ElemHandle*)handle, descr, owned, isUnmodified);
        return handle;
    }

    /// <summary>
    /// Stores the element through SetElemHandleElement and returns the same handle pointer.
    /// </summary>
    internal unsafe static Bentley.Ustn.Element.EditElemHandle* InitEditElemHandleFromElement(Bentley.Ustn.Element.EditElemHandle* handle, msElementUnion* el, Bentley.Ustn.DgnModelRef* modelRef)
    {
        SetElemHandleElement((Bentley.Ustn.Element.ElemHandle*)handle, el, modelRef);
        return handle;
    }

    /// <summary>
    /// Calls EnsureElementDescr before reading the descriptor slot at offset 12, then returns the
    /// element data inside that descriptor.
    /// </summary>
    internal unsafe static msElementUnion* GetEditElementUnion(Bentley.Ustn.Element.EditElemHandle* handle)
    {
        EnsureElementDescr((Bentley.Ustn.Element.ElemHandle*)handle, 0);

        uint descr = (uint)(*(int*)((nint)handle + 12));
        uint element;

        if (descr != 0)
        {
            // Element data starts 40 bytes into the descriptor. If the slot is still zero, the
            // result is null.
            element = descr + 40u;
        }
        else
        {
            element = 0u;
        }
        return (msElementUnion*)element;
    }

    /// <summary>
    /// Frees any heap storage and leaves the string empty in its inline area.
    /// </summary>
    internal unsafe static void ClearWString(Bentley.WString* text)
    {
        ReallocateStringBuffer((NativeInterop.StringBuffer*)text, true, 0u);
    }

    /// <summary>
    /// Callback that adds each visited element's ID to the TGModel flood list. A null element is
    /// skipped, and the function returns 0 in every case.
    /// </summary>
    internal unsafe static int FloodExtractFunction(msElementUnion* element, void *userArgument, int elementOffset, msElementDescr *elementDescr, msElementDescr **newElementDescr)
    {
        if (element != null)
        {
            Bentley.topoGRAPH.Core.TGModel.AddToFloodList(mdlElement_getID(element));
        }
        return 0;
    }

    /// <summary>
    /// Marks the buffer as inline, with capacity 7 and length 0, without reading what was in it
    /// before.
    /// </summary>
    internal unsafe static NativeInterop.StringBuffer* InitEmptyStringBuffer(NativeInterop.StringBuffer* buffer)
    {
        *(int*)((nint)buffer + 24) = 7;
        SetStringLength(buffer, 0u);
        return buffer;
    }

    /// <summary>
    /// Same effect as ClearWString: the heap storage is released and the buffer is left as an empty
    /// inline string.
    /// </summary>
    internal unsafe static void ClearStringBuffer(NativeInterop.StringBuffer* buffer)
    {
        ReallocateStringBuffer(buffer, true, 0u);
    }

    /// <summary>
    /// Changes capacity without losing text. It only acts when _Newcap is at least the length and
    /// differs from the current capacity. For example, length 3, capacity 15 and _Newcap 5 move the
    /// text inline with capacity 7.
    /// </summary>
    internal unsafe static void ReserveStringBuffer(NativeInterop.StringBuffer* buffer, uint _Newcap)
    {
        uint length = (uint)(*(int*)((nint)buffer + 20));
        if (length <= _Newcap && *(int*)((nint)buffer + 24) != (int)_Newcap)
        {
            uint oldLength = length;

            // ResizeStringBuffer can change the length, so the old length is put back afterwards.
            // A zero _Newcap returns false and the empty length stays.
            if (ResizeStringBuffer(buffer, _Newcap, true))
            {
                SetStringLength(buffer, oldLength);
            }
        }
    }

    /// <summary>
    /// Passes the map to DestroyFunctionMap, treating the base pointer as the full map type.
    /// </summary>
    internal unsafe static void ClearFunctionMap(stdext.FunctionMapBase* map)
    {
        DestroyFunctionMap((stdext.FunctionMap*)map);
    }

    /// <summary>
    /// Passes the set to DestroyFunctionSet, treating the base pointer as the full set type.
    /// </summary>
    internal unsafe static void ClearFunctionSet(stdext.FunctionSetBase* set)
    {
        DestroyFunctionSet((stdext.FunctionSet*)set);
    }

    /// <summary>
    /// Frees the vector's storage through ClearHandleVector.
    /// </summary>
    internal unsafe static void ReleaseHandleVector(NativeInterop.HandleVector* vector)
    {
        ClearHandleVector(vector);
    }

    /// <summary>
    /// Node iterators differ when their first 4 bytes hold different pointers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsNotEqualNode(NativeInterop.NodeMap.NodeIterator* iterator, NativeInterop.NodeMap.NodeIterator *_Right)
    {
        return (byte)((byte)(*(int*)iterator == *(int*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Entry iterators are equal when their first 4 bytes hold the same pointer.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsEqualEntry(NativeInterop.EntryMap.EntryIterator* iterator, NativeInterop.EntryMap.EntryIterator *_Right)
    {
        return (byte)(*(int*)iterator == *(int*)_Right ? 1 : 0) != 0;
    }

    /// <summary>
    /// Disposal is DestroyNodeMap, which erases the nodes and frees the head.
    /// </summary>
    internal unsafe static void DisposeNodeMap(NativeInterop.NodeMap* map)
    {
        DestroyNodeMap(map);
    }

    internal unsafe static void DisposeNodeVector(NativeInterop.NodeVector* vector)
    {
        ClearNodeVector(vector);
    }

    internal unsafe static void DisposeEntryMap(NativeInterop.EntryMap* map)
    {
        DestroyEntryMap(map);
    }

    internal unsafe static void DisposeEntryVector(NativeInterop.EntryVector* vector)
    {
        ClearEntryVector(vector);
    }

    /// <summary>
    /// Capacity is the number of 4-byte handle slots from first, at offset 4, to end, at offset 12,
    /// or 0 when there is no storage.
    /// </summary>
    internal unsafe static uint GetHandleVectorCapacity(NativeInterop.HandleVector* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int capacity;
        if (first == 0u)
        {
            capacity = 0;
        }
        else
        {
            capacity = *(int*)((nint)vector + 12) - (int)first >> 2;
        }

        return (uint)capacity;
    }

    /// <summary>
    /// Size is the number of 4-byte handle slots from first, at offset 4, to last, at offset 8, or
    /// 0 when there is no storage.
    /// </summary>
    internal unsafe static uint GetHandleVectorSize(NativeInterop.HandleVector* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int size;
        if (first == 0u)
        {
            size = 0;
        }
        else
        {
            size = *(int*)((nint)vector + 8) - (int)first >> 2;
        }

        return (uint)size;
    }

    /// <summary>
    /// Same rules as ReservePointerVector: reset to empty, return false for zero, throw above
    /// 1073741823, then allocate with size 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ReserveHandleVector(NativeInterop.HandleVector *vector, uint _Capacity)
    {
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }
        if (1073741823u < _Capacity)
        {
            ThrowHandleVectorTooLong();
        }
        HINSTANCE__** storage = AllocateHandles(_Capacity, 0);

        *(int*)((nint)vector + 4) = (int)storage;
        *(int*)((nint)vector + 8) = (int)storage;
        *(int*)((nint)vector + 12) = (int)((int)_Capacity * 4 + (nint)storage);

        return true;
    }

    /// <summary>
    /// Frees any storage and zeroes first, last and end, leaving the vector empty and safe to
    /// release again.
    /// </summary>
    internal unsafe static void ClearHandleVector(NativeInterop.HandleVector *vector)
    {
        uint storage = (uint)(*(int*)((nint)vector + 4));
        if (storage != 0u)
        {
            delete(storage);
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }

    /// <summary>
    /// Fills _Count slots with _Val through FillPointers and returns the slot past the last one
    /// written.
    /// </summary>
    internal unsafe static HINSTANCE__** UninitFillHandles(NativeInterop.HandleVector *vector, HINSTANCE__** _Ptr, uint _Count, HINSTANCE__** _Val)
    {
        FillPointers(_Ptr, _Count, _Val);
        return (HINSTANCE__**)((int)(_Count * 4u) + (nint)_Ptr);
    }

    /// <summary>
    /// Returns the address 8 bytes into the node that the pointer refers to, which callers read as
    /// the stored value.
    /// </summary>
    internal unsafe static NativeInterop.SentinelNode *GetNodeSentinel(NativeInterop.NodeMap.NodePointer *node)
    {
        return (NativeInterop.SentinelNode*)(*(int*)node + 8);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsNotEqualNodeIterator(NativeInterop.NodeMap.NodeIterator* iterator, NativeInterop.NodeMap.NodeIterator *_Right)
    {
        return (byte)(*(int*)iterator == *(int*)_Right ? 1 : 0) != 0;
    }

    /// <summary>
    /// Returns the address 8 bytes into the entry that the pointer refers to, which callers read as
    /// the stored value.
    /// </summary>
    internal unsafe static NativeInterop.SentinelEntry *GetEntrySentinel(NativeInterop.EntryMap.EntryPointer *entry)
    {
        return (NativeInterop.SentinelEntry*)(*(int*)entry + 8);
    }

    /// <summary>
    /// Maps a key to a bucket by masking its hash. A result at or beyond the bucket count, stored
    /// at offset 36, drops back by (mask&gt;&gt;1)+1 through unsigned wraparound. For example, mask
    /// 7, count 5 and hash 6 give uint.MaxValue - 3 + 6, which wraps to 2.
    /// </summary>
    internal unsafe static uint GetFunctionBucket(stdext.FunctionMap* map, Bentley.topoGRAPH.Core.RunTimeDynamicLinkingManager.FunctionID *_Keyval)
    {
        uint bucket;
        uint mask = (uint)(*(int*)((nint)map + 32));
        bucket = HashFunctionId((stdext.FunctionComparer*)map, _Keyval) & mask;

        if ((uint)(*(int*)((nint)map + 36)) <= bucket)
        {
            bucket = uint.MaxValue - (mask >> 1) + bucket;
        }
        return bucket;
    }

    /// <summary>
    /// Reinterprets the sentinel value in place as a function ID. No data is read or copied.
    /// </summary>
    internal unsafe static Bentley.topoGRAPH.Core.RunTimeDynamicLinkingManager.FunctionID *ToFunctionId(NativeInterop.SentinelNode* _Val)
    {
        return (Bentley.topoGRAPH.Core.RunTimeDynamicLinkingManager.FunctionID*)_Val;
    }

    /// <summary>
    /// Orders function IDs by comparing their first 32-bit fields as signed integers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsFunctionIdLess(stdext.FunctionComparer* comparer, Bentley.topoGRAPH.Core.RunTimeDynamicLinkingManager.FunctionID *_Keyval1, Bentley.topoGRAPH.Core.RunTimeDynamicLinkingManager.FunctionID *_Keyval2)
    {
        return (byte)(*(int*)_Keyval1 < *(int*)_Keyval2 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Creates the head node at offset 4 and sets the element count at offset 8 to zero.
    /// DestroyNodeMap undoes this.
    /// </summary>
    internal unsafe static NativeInterop.NodeMap *InitNodeMap(NativeInterop.NodeMap* map, NativeInterop.NativeHandleB *_Al)
    {
        *(int*)((nint)map + 4) = (int)CreateNodeMapHead(map);
        *(int*)((nint)map + 8) = 0;
        return map;
    }

    /// <summary>
    /// Erases all nodes before freeing the head, since the erase walks from the head. The head slot
    /// is then nulled.
    /// </summary>
    internal unsafe static void DestroyNodeMap(NativeInterop.NodeMap* map)
    {
        EraseNodeMap(map);
        delete(*(int*)((nint)map + 4));
        *(int*)((nint)map + 4) = 0;
    }

    internal unsafe static uint GetNodeVectorSize(NativeInterop.NodeVector* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int size;
        if (first == 0u)
        {
            size = 0;
        }
        else
        {
            size = *(int*)((nint)vector + 8) - (int)first >> 2;
        }

        return (uint)size;
    }

    /// <summary>
    /// Returns the address of slot _Pos. The index is not checked, so callers keep it below
    /// GetNodeVectorSize.
    /// </summary>
    internal unsafe static NativeInterop.NodeMap.NodePointer *GetNodeAt(NativeInterop.NodeVector *vector, uint _Pos)
    {
        return (NativeInterop.NodeMap.NodePointer*)((int)(_Pos * 4u) + *(int*)((nint)vector + 4));
    }

    /// <summary>
    /// Frees any storage and zeroes all three pointers.
    /// </summary>
    internal unsafe static void ClearNodeVector(NativeInterop.NodeVector* vector)
    {
        uint storage = (uint)(*(int*)((nint)vector + 4));
        if (storage != 0u)
        {
            delete(storage);
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }

    /// <summary>
    /// Uses the same bucket folding as GetFunctionBucket, applied to the set's mask at offset 32
    /// and count at offset 36.
    /// </summary>
    internal unsafe static uint GetFunctionSetBucket(stdext.FunctionSet* set, Bentley.topoGRAPH.Core.RunTimeDynamicLinkingManager.FunctionID* _Keyval)
    {
        uint bucket;
        uint mask = (uint)(*(int*)((nint)set + 32));

        bucket = HashFunctionId((stdext.FunctionComparer*)set, _Keyval) & mask;

        if ((uint)(*(int*)((nint)set + 36)) <= bucket)
        {
            bucket = uint.MaxValue - (mask >> 1) + bucket;
        }
        return bucket;
    }

    /// <summary>
    /// Reinterprets the sentinel entry as a function ID without copying.
    /// </summary>
    internal unsafe static Bentley.topoGRAPH.Core.RunTimeDynamicLinkingManager.FunctionID *ToFunctionIdFromSentinel(NativeInterop.SentinelEntry* _Val)
    {
        return (Bentley.topoGRAPH.Core.RunTimeDynamicLinkingManager.FunctionID*)_Val;
    }

    /// <summary>
    /// Creates the head at offset 4 and sets the count at offset 8 to zero. DestroyEntryMap
    /// releases them.
    /// </summary>
    internal unsafe static NativeInterop.EntryMap *InitEntryMap(NativeInterop.EntryMap* map, NativeInterop.NativeHandleC *_Al)
    {
        *(int*)((nint)map + 4) = (int)CreateEntryMapHead(map);
        *(int*)((nint)map + 8) = 0;
        return map;
    }

    /// <summary>
    /// Erases all entries before freeing the head, then nulls the head slot.
    /// </summary>
    internal unsafe static void DestroyEntryMap(NativeInterop.EntryMap* map)
    {
        EraseEntryMap(map);
        delete(*(int*)((nint)map + 4));
        *(int*)((nint)map + 4) = 0;
    }

    /// <summary>
    /// Size is the number of 4-byte slots from first to last, or 0 when first is null.
    /// </summary>
    internal unsafe static uint GetEntryVectorSize(NativeInterop.EntryVector* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int size;
        if (first == 0u)
        {
            size = 0;
        }
        else
        {
            size = *(int*)((nint)vector + 8) - (int)first >> 2;
        }
        return (uint)size;
    }

    /// <summary>
    /// Returns the address of slot _Pos without a bounds check, so callers keep it below
    /// GetEntryVectorSize.
    /// </summary>
    internal unsafe static NativeInterop.EntryMap.EntryPointer* GetEntryAt(NativeInterop.EntryVector *vector, uint _Pos)
    {
        return (NativeInterop.EntryMap.EntryPointer*)((int)(_Pos * 4u) + *(int*)((nint)vector + 4));
    }

    /// <summary>
    /// Frees any storage and zeroes all three pointers.
    /// </summary>
    internal unsafe static void ClearEntryVector(NativeInterop.EntryVector* vector)
    {
        uint storage = (uint)(*(int*)((nint)vector + 4));
        if (storage != 0u)
        {
            delete(storage);
        }
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
    }

    /// <summary>
    /// Frees the block with delete. The allocator and count arguments are ignored.
    /// </summary>
    internal unsafe static void DeallocateHandles(NativeInterop.NativeHandleA* allocator, HINSTANCE__** _Ptr, uint count)
    {
        delete(_Ptr);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool IsNotEqualEntry(NativeInterop.EntryMap.EntryIterator* iterator, NativeInterop.EntryMap.EntryIterator *_Right)
    {
        return (byte)((byte)(*(int*)iterator == *(int*)_Right ? 1 : 0) == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Frees the block with delete, ignoring the allocator and count.
    /// </summary>
    internal unsafe static void DeallocateNodeVectorNodes(NativeInterop.NodeVectorAllocator* allocator, NativeInterop.NodeVectorList._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Frees the block with delete, ignoring the allocator and count.
    /// </summary>
    internal unsafe static void DeallocateNodes(NativeInterop.NativeHandleD* allocator, NativeInterop.NodeMap.NodePointer* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Frees the block with delete, ignoring the allocator and count.
    /// </summary>
    internal unsafe static void DeallocateEntryNodes(NativeInterop.EntryVectorAllocator* allocator, NativeInterop.EntryVectorList._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Frees the block with delete, ignoring the allocator and count.
    /// </summary>
    internal unsafe static void DeallocateEntries(NativeInterop.NativeHandleE* allocator, NativeInterop.EntryMap.EntryPointer* _Ptr, uint count)
    {
        delete(_Ptr);
    }

    /// <summary>
    /// Capacity is the number of 4-byte slots from first to end, or 0 when first is null.
    /// </summary>
    internal unsafe static uint GetNodeVectorCapacity(NativeInterop.NodeVector* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int capacity;
        if (first == 0u)
        {
            capacity = 0;
        }
        else
        {
            capacity = *(int*)((nint)vector + 12) - (int)first >> 2;
        }
        return (uint)capacity;
    }

    /// <summary>
    /// Follows the same reset-then-allocate rules as the other Reserve helpers, returning false for
    /// zero and throwing above 1073741823.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ReserveNodeVector(NativeInterop.NodeVector *vector, uint _Capacity)
    {
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }
        if (1073741823u < _Capacity)
        {
            ThrowNodeVectorTooLong();
        }
        NativeInterop.NodeMap.NodePointer* storage = AllocateNodePointers(_Capacity, 0);

        *(int*)((nint)vector + 4) = (int)storage;
        *(int*)((nint)vector + 8) = (int)storage;
        *(int*)((nint)vector + 12) = (int)((int)_Capacity * 4 + (nint)storage);

        return true;
    }

    /// <summary>
    /// Fills _Count node slots from _Val through FillNodePointers and returns the slot past them.
    /// </summary>
    internal unsafe static NativeInterop.NodeMap.NodePointer *UninitCopyNodes(NativeInterop.NodeVector *vector, NativeInterop.NodeMap.NodePointer *_Ptr, uint _Count, NativeInterop.NodeMap.NodePointer *_Val)
    {
        FillNodePointers(_Ptr, _Count, _Val, (NativeInterop.NativeHandleD*)vector);
        return (NativeInterop.NodeMap.NodePointer*)((int)(_Count * 4u) + (nint)_Ptr);
    }

    /// <summary>
    /// Capacity is the number of 4-byte slots from first to end, or 0 when first is null.
    /// </summary>
    internal unsafe static uint GetEntryVectorCapacity(NativeInterop.EntryVector* vector)
    {
        uint first = (uint)(*(int*)((nint)vector + 4));
        int capacity;
        if (first == 0u)
        {
            capacity = 0;
        }
        else
        {
            capacity = *(int*)((nint)vector + 12) - (int)first >> 2;
        }
        return (uint)capacity;
    }

    /// <summary>
    /// Follows the same reset-then-allocate rules as the other Reserve helpers, returning false for
    /// zero and throwing above 1073741823.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ReserveEntryVector(NativeInterop.EntryVector *vector, uint _Capacity)
    {
        *(int*)((nint)vector + 4) = 0;
        *(int*)((nint)vector + 8) = 0;
        *(int*)((nint)vector + 12) = 0;
        if (_Capacity == 0u)
        {
            return false;
        }
        if (1073741823u < _Capacity)
        {
            ThrowEntryVectorTooLong();
        }
        NativeInterop.EntryMap.EntryPointer* storage = AllocateEntryPointers(_Capacity, 0);

        *(int*)((nint)vector + 4) = (int)storage;
        *(int*)((nint)vector + 8) = (int)storage;
        *(int*)((nint)vector + 12) = (int)((int)_Capacity * 4 + (nint)storage);

        return true;
    }

    /// <summary>
    /// Fills _Count entry slots from _Val through FillEntryPointers and returns the slot past them.
    /// </summary>
    internal unsafe static NativeInterop.EntryMap.EntryPointer *UninitCopyEntries(NativeInterop.EntryVector *vector, NativeInterop.EntryMap.EntryPointer* _Ptr, uint _Count, NativeInterop.EntryMap.EntryPointer* _Val)
    {
        FillEntryPointers(_Ptr, _Count, _Val, (NativeInterop.NativeHandleE*)vector);
        return (NativeInterop.EntryMap.EntryPointer*)((int)(_Count * 4u) + (nint)_Ptr);
    }

    /// <summary>
    /// Copies [_First, _Last) to _Ptr through CopyHandlesUnchecked, with the vector passed as the
    /// allocator.
    /// </summary>
    internal unsafe static HINSTANCE__** MoveHandlesBackward(NativeInterop.HandleVector *vector, HINSTANCE__** _First, HINSTANCE__** _Last, HINSTANCE__** _Ptr)
    {
        return CopyHandlesUnchecked(_First, _Last, _Ptr, (NativeInterop.NativeHandleA*)vector);
    }

    /// <summary>
    /// Writes the 4-byte value at _Val into each slot of [_First, _Last). An empty range writes
    /// nothing.
    /// </summary>
    internal unsafe static void FillHandleRange(HINSTANCE__** _First, HINSTANCE__** _Last, HINSTANCE__** _Val)
    {
        HINSTANCE__** current;

        current = _First;

        if (current != _Last)
        {
            do
            {
                *(int*)current = *(int*)_Val;
                current = (HINSTANCE__**)((nint)current + 4);
            }
            while (current != _Last);
        }
    }

    /// <summary>
    /// Copies [_First, _Last) to _Ptr through CopyNodesUnchecked, with the vector passed as the
    /// allocator.
    /// </summary>
    internal unsafe static NativeInterop.NodeMap.NodePointer *MoveNodesBackward(NativeInterop.NodeVector *vector, NativeInterop.NodeMap.NodePointer *_First, NativeInterop.NodeMap.NodePointer *_Last, NativeInterop.NodeMap.NodePointer *_Ptr)
    {
        return CopyNodesUnchecked(_First, _Last, _Ptr, (NativeInterop.NativeHandleD*)vector);
    }

    /// <summary>
    /// Copies [_First, _Last) to _Ptr through CopyEntriesUnchecked, with the vector passed as the
    /// allocator.
    /// </summary>
    internal unsafe static NativeInterop.EntryMap.EntryPointer *MoveEntriesBackward(NativeInterop.EntryVector *vector, NativeInterop.EntryMap.EntryPointer* _First, NativeInterop.EntryMap.EntryPointer* _Last, NativeInterop.EntryMap.EntryPointer *_Ptr)
    {
        return CopyEntriesUnchecked(_First, _Last, _Ptr, (NativeInterop.NativeHandleE*)vector);
    }

    /// <summary>
    /// Copies [_First, _Last) to _Dest with memmove_s, so overlapping ranges are handled, and
    /// returns the slot after the copy. For example, 2 handles are 8 bytes, so the result is _Dest
    /// plus 8.
    /// </summary>
    internal unsafe static HINSTANCE__** MoveHandles(HINSTANCE__** _First, HINSTANCE__** _Last, HINSTANCE__** _Dest, NativeInterop.random_access_iterator_tag iteratorCategory, NativeInterop._Scalar_ptr_iterator_tag pointerCategory, NativeInterop._Range_checked_iterator_tag checkedCategory)
    {
        int byteCount;
        int count = (int)((nint)_Last - (nint)_First >> 2);

        byteCount = count * 4;

        nint end = byteCount + (nint)_Dest;

        if (count > 0)
        {
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        }
        return (HINSTANCE__**)end;
    }
}

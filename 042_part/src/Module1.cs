/*
 * Native-interop helpers for MicroStation element handles, wide strings and small vectors, written
 * as static functions that take a raw pointer to the object and read or write its fields at fixed
 * byte offsets. ElemHandle and EditElemHandle share one layout, so the edit-handle functions cast
 * and forward to the ElemHandle versions, and construct, assign, clear and destruct must be paired
 * so a descriptor or slot is released once. The WStringBuffer routines keep the text either in an
 * inline buffer at offset 4 or on the heap, chosen by the capacity word at offset 24, with the
 * length at offset 20. The point, handle and gap-interval vectors keep first, last and end
 * pointers at offsets 4, 8 and 12. Alongside these sit handler callbacks that return fixed values,
 * a drawing-link comparison, and keyin and model-change hooks that forward to MicroStation
 * functions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Bentley;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using Bentley.DesignLinks;
using Bentley.DesignLinks.Native;
using Bentley.Internal.MicroStation;

internal partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HudPopupDialog_AlwaysTrue(IHUDPopupDialogElementHandler* p, EditElemHandle* el)
    {
        return true;
    }
    internal static unsafe ITransactionHandler* Type2Handler_AsTransactionHandler(Type2Handler* p)
    {
        // Moves the pointer 4 bytes to reach the ITransactionHandler view of the object; a null
        // input stays null instead of becoming address 4, so callers can still test the result
        // against null.
        return (ITransactionHandler*)(p != null ? (nint)p + 4 : 0);
    }
    internal static unsafe DgnModelType DynamicViewCreator_GetModelType(DynamicViewCreatorBase* p)
    {
        return DgnModelType.Normal;
    }
    internal static unsafe int DynamicViewCreator_GetValue(DynamicViewCreatorBase* p)
    {
        return 1;
    }
    internal static unsafe IAnnotationHandler* AnnotationHandler_Self(IAnnotationHandler* p)
    {
        return p;
    }
    internal static unsafe void DynamicClipCreator_Release(DynamicClipCreator* p)
    {
        // Each Release helper here casts its interface pointer to RefCountedObject and hands it to
        // ReleaseRefCountedObject, so the caller must not use the pointer afterwards.
        ReleaseRefCountedObject((Bentley.RefCountedObject*)p);
    }
    internal static unsafe IDynamicViewProvider* DynamicViewProvider_Self(IDynamicViewProvider* p)
    {
        return p;
    }
    internal static unsafe void ClipCreator_Release(IClipCreator* p)
    {
        ReleaseRefCountedObject((Bentley.RefCountedObject*)p);
    }
    internal static unsafe void DynamicViewCreator_Release(DynamicViewCreatorBase* p)
    {
        ReleaseRefCountedObject((Bentley.RefCountedObject*)p);
    }
    internal static unsafe void NamedViewCreator_Release(INamedViewCreator* p)
    {
        ReleaseRefCountedObject((Bentley.RefCountedObject*)p);
    }
    internal static unsafe int GetCommandNumberFromKeyin(uint* cmdNumber, sbyte* cmdName, sbyte* mdlTaskId)
    {
        mdlDesc* p;
        // When no MDL descriptor matches the task id, the keyin is never parsed and the fixed code
        // 32768 is returned in its place.
        p = FindMdlDesc(mdlTaskId);
        return (0 == (nint)p) ? 32768 : mdlParse_cmdNumberFromKeyinString(cmdNumber, p, cmdName);
    }
    internal static unsafe IRegionLinkRef* GetRegionLink(ElemHandle* viewEH, XRegionType regionType, int index)
    {
        return GetRegionLinkRef(viewEH, regionType, index);
    }
    internal static unsafe void detailingSymbol_onChangeTrack(msElementDescr* newDescr, msElementDescr* oldDescr, changeTrackInfo* info, int* cantBeUndoneFlag)
    {
        // Both calls get the same three arguments, with ceo running before cek; cantBeUndoneFlag
        // is not passed on.
        ceo(newDescr, oldDescr, info);
        cek(newDescr, oldDescr, info);
    }
    internal static unsafe void OnModelRefChanged(DgnModelRef* modelRef, int changeType)
    {
        // Acts only when all three tests pass: a non-null model ref that mdlModelRef_inMasterFile
        // reports as in the master file, and changeType 19; any other change is ignored.
        if ((0 != (nint)modelRef) && 0 != mdlModelRef_inMasterFile(modelRef) && 19 == changeType)
        {
            // The reference-attachment ids are remapped first, and bmf then runs on the same model
            // ref.
            dependency_remapIdsInReferenceAttachments(ceu(modelRef));
            bmf(modelRef);
        }
    }
    internal static unsafe void ElemHandle_ClearDescriptor(ElemHandle* p)
    {
        // The word at offset 12 holds the element descriptor pointer, which is why its address is
        // what gets passed to mdlElmdscr_freeAll.
        ElemHandle* ptr = (ElemHandle*)((nint)p + 12);
        if (0 != *(int*)ptr)
        {
            // The descriptor is freed only when byte 21 is nonzero; otherwise the pointer is just
            // forgotten. Resetting the byte after freeing keeps a repeated clear from freeing it
            // again.
            if (0 != *(sbyte*)((nint)p + 21))
            {
                mdlElmdscr_freeAll((msElementDescr**)ptr);
                *(sbyte*)((nint)p + 21) = 0;
            }
            *(int*)ptr = 0;
        }
    }
    internal static unsafe void ElemHandle_Clear(ElemHandle* p)
    {
        // The descriptor is released first, then the slot at offset 4 when it is nonzero, and
        // ClearElemHandleState runs last.
        ElemHandle_ClearDescriptor(p);
        if (0 != *(int*)((nint)p + 4))
            ReleaseElemHandleSlot(p);
        ClearElemHandleState(p);
    }
    internal static unsafe void ElemHandle_SetElementRef(ElemHandle* p, IElementRef* elRef, DgnModelRef* modelRef)
    {
        // Releases whatever the handle held before overwriting the element ref and model ref, so
        // retargeting a live handle goes through here rather than ElemHandle_Init.
        ElemHandle_ClearDescriptor(p);
        if (0 != *(int*)((nint)p + 4))
            ReleaseElemHandleSlot(p);
        *(int*)p = (int)elRef;
        *(int*)((nint)p + 8) = (int)modelRef;
        // Byte 20 records whether a non-null element ref was given; a null elRef leaves it 0.
        sbyte hasElementRef = (sbyte)(0 != (nint)elRef ? 1 : 0);
        *(sbyte*)((nint)p + 20) = hasElementRef;
    }
    /// <summary>
    /// Writes every field without releasing anything, so it is meant for raw memory; calling it on
    /// a handle that holds a descriptor or slot would drop them without release.
    /// </summary>
    internal static unsafe void ElemHandle_Init(ElemHandle* p, IElementRef* elRef, DgnModelRef* modelRef)
    {
        *(int*)p = (int)elRef;
        *(int*)((nint)p + 4) = 0;
        *(int*)((nint)p + 8) = (int)modelRef;
        *(int*)((nint)p + 12) = 0;
        sbyte hasElementRef = (sbyte)(0 != (nint)elRef ? 1 : 0);
        *(sbyte*)((nint)p + 20) = hasElementRef;
        *(sbyte*)((nint)p + 21) = 0;
        *(int*)((nint)p + 16) = 0;
    }
    internal static unsafe ElemHandle* ElemHandle_Construct(ElemHandle* p)
    {
        ElemHandle_Init(p, null, null);
        return p;
    }
    internal static unsafe void ElemHandle_Destruct(ElemHandle* p)
    {
        ElemHandle_Clear(p);
    }
    [SpecialName]
    internal static unsafe ElemHandle* ElemHandle_Construct(ElemHandle* p, ElemHandle* from)
    {
        // CopyConstructElemHandle does the field copy; this overload only returns p so calls can
        // be chained like a constructor.
        CopyConstructElemHandle(p, from);
        return p;
    }
    internal static unsafe ElemHandle* ElemHandle_Assign(ElemHandle* p, ElemHandle* from)
    {
        // Self-assignment returns at once; without this check ElemHandle_Clear would release the
        // descriptor that the copy then reads from the same object.
        if ((nint)p == (nint)from)
            return p;
        ElemHandle_Clear(p);
        // The copy construct runs on the just-cleared target, so its old resources are gone before
        // the source's values are taken.
        return CopyConstructElemHandle(p, from);
    }
    internal static unsafe IElementRef* ElemHandle_GetElementRef(ElemHandle* p)
    {
        // The element ref is the first word of the handle; the model ref read below sits at offset
        // 8.
        return (IElementRef*)*(int*)p;
    }
    internal static unsafe DgnModelRef* ElemHandle_GetModelRef(ElemHandle* p)
    {
        return (DgnModelRef*)*(int*)((nint)p + 8);
    }
    internal static unsafe void EditElemHandle_SetElementRef(EditElemHandle* p, IElementRef* elRef, DgnModelRef* modelRef)
    {
        ElemHandle_SetElementRef((ElemHandle*)p, elRef, modelRef);
    }
    internal static unsafe void EditElemHandle_Clear(EditElemHandle* p)
    {
        ElemHandle_Clear((ElemHandle*)p);
    }
    [SpecialName]
    internal static unsafe WString* WString_Construct(WString* p, WString* t)
    {
        // WString and WStringBuffer share a layout, so the string copy is the buffer copy.
        WStringBuffer_CopyConstruct((std.WStringBuffer*)p, (std.WStringBuffer*)t);
        return p;
    }
    internal static unsafe ISprite* SectionChangeGaps_GetSecondSprite(SectionChangeGapsHandle* p)
    {
        // Both sprite getters read raw pointers stored in the handle, the first at offset 444 and
        // the second at 448.
        return (ISprite*)*(int*)((nint)p + 448);
    }
    internal static unsafe ISprite* SectionChangeGaps_GetFirstSprite(SectionChangeGapsHandle* p)
    {
        return (ISprite*)*(int*)((nint)p + 444);
    }
    internal static unsafe void SectionChangeGaps_Destruct(SectionChangeGapsHandle* p)
    {
        DestructSectionChangeGapsHandle(p);
    }
    internal static unsafe int SectionChangeGaps_CreateElement(SectionChangeGapsHandle* p, EditElemHandle* newEEH, [MarshalAs(UnmanagedType.U1)] bool withParent, DgnModelRef* modelRef)
    {
        // All element inputs come from the handle's own fields: the words at offsets 400, 212 and
        // 8, a rotMatrix at 112 and four doubles at 408, 416, 424 and 432; the final argument is
        // fixed at 0.
        return CreateSectionChangeGapsElement(newEEH, *(int*)((nint)p + 400), *(int*)((nint)p + 212), withParent, *(int*)((nint)p + 8), (rotMatrix*)((nint)p + 112), (double*)((nint)p + 408), (double*)((nint)p + 416), (double*)((nint)p + 424), (double*)((nint)p + 432), 0);
    }
    [SpecialName]
    internal static unsafe std.WStringBuffer* WStringBuffer_CopyConstruct(std.WStringBuffer* p, std.WStringBuffer* _Right)
    {
        *(int*)((nint)p + 24) = 7;
        // Capacity 7 plus size 0 puts the new buffer in its empty inline state before
        // WStringBuffer_Assign reads the capacity in WStringBuffer_Grow; uint.MaxValue then means
        // copy the whole source.
        WStringBuffer_SetSize(p, 0U);
        WStringBuffer_Assign(p, _Right, 0U, uint.MaxValue);
        return p;
    }
    internal static unsafe void WStringBuffer_Destruct(std.WStringBuffer* p)
    {
        // Tidy with _Built true frees a heap buffer when there is one and leaves an empty inline
        // string.
        WStringBuffer_Tidy(p, true, 0U);
    }
    internal static unsafe std.GapIntervalVector* GapIntervalVector_Construct(std.GapIntervalVector* p)
    {
        // A zero capacity makes GapIntervalVector_Buy only null the three pointers, so
        // construction leaves an empty vector and allocates nothing.
        GapIntervalVector_Buy(p, 0U);
        return p;
    }
    internal static unsafe void GapIntervalVector_Destruct(std.GapIntervalVector* p)
    {
        GapIntervalVector_Tidy(p);
    }
    internal static unsafe std.HandleIterator* HandleVector_Begin(std.HandleVector* p, std.HandleIterator* t)
    {
        *(int*)t = *(int*)((nint)p + 4);
        return t;
    }
    internal static unsafe std.HandleIterator* HandleVector_End(std.HandleVector* p, std.HandleIterator* t)
    {
        *(int*)t = *(int*)((nint)p + 8);
        return t;
    }
    internal static unsafe IDetailingSymbol* DetailingHandle_GetSymbol(Bentley.DetailingSymbolPtr* p)
    {
        return (IDetailingSymbol*)*(int*)p;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Iterator_NotEqual(std.fi* p, std.fi* _Right)
    {
        // Iterators are equal when their single pointer word matches.
        return *(int*)p != *(int*)_Right;
    }
    internal static unsafe void PointVector_Destruct(std.PointVector* p)
    {
        PointVector_Tidy(p);
    }
    internal static unsafe uint PointVector_Size(std.PointVector* p)
    {
        uint first = (uint)(*(int*)((nint)p + 4));
        // The byte span from first to last is divided by 24, the size of one point. For example a
        // span of 72 bytes gives 3; a null first pointer means no buffer and gives 0.
        uint result = first == 0U ? 0U : (uint)((*(int*)((nint)p + 8) - (int)first) / 24);
        return result;
    }
    /// <summary>
    /// Copies at most _Count chars starting at _Roff. An offset past the source length fails
    /// through WStringBuffer_ThrowOutOfRange. For example, a length of 10 with _Roff 3 and _Count uint.MaxValue copies 7
    /// chars.
    /// </summary>
    internal static unsafe std.WStringBuffer* WStringBuffer_Assign(std.WStringBuffer* p, std.WStringBuffer* _Right, uint _Roff, uint _Count)
    {
        if ((uint)(*(int*)((nint)_Right + 20)) < _Roff)
            WStringBuffer_ThrowOutOfRange();
        uint copyCount = (uint)(*(int*)((nint)_Right + 20)) - _Roff;
        if (_Count < copyCount)
            copyCount = _Count;
        // For self-assignment the wanted range is kept in place by erasing the tail after
        // copyCount + _Roff and then the first _Roff chars. For example a length of 10 with _Roff
        // 3 and _Count 4 erases from 7 to the end, then chars 0 to 2, leaving the original chars 3
        // to 6.
        if (p == _Right)
        {
            WStringBuffer_Erase(p, copyCount + _Roff, uint.MaxValue);
            WStringBuffer_Erase(p, 0U, _Roff);
        }
        else if (WStringBuffer_Grow(p, copyCount, false))
        {
            // Copying happens only when WStringBuffer_Grow reports a non-zero new size, and the
            // current capacity at offset 24 bounds the destination.
            CopyCharString(WStringBuffer_Data(p), (uint)(*(int*)((nint)p + 24)), WStringBuffer_ConstData(_Right) + _Roff, copyCount);
            WStringBuffer_SetSize(p, copyCount);
        }
        return p;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WStringBuffer_Grow(std.WStringBuffer* p, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim)
    {
        // Sizes above 2147483646 fail through WStringBuffer_ThrowLengthError before any
        // allocation.
        if (2147483646U < _Newsize)
            WStringBuffer_ThrowLengthError();
        // Growing reallocates while keeping the current length at offset 20. A shrink below 8 with
        // _Trim moves the text back inline, keeping the smaller of the new size and the length; a
        // zero size simply sets the length to 0.
        if ((uint)(*(int*)((nint)p + 24)) < _Newsize)
            WStringBuffer_Reallocate(p, _Newsize, (uint)(*(int*)((nint)p + 20)));
        else if (_Trim && _Newsize < 8U)
            WStringBuffer_Tidy(p, true, _Newsize < (uint)(*(int*)((nint)p + 20)) ? _Newsize : (uint)(*(int*)((nint)p + 20)));
        else if (_Newsize == 0U)
            WStringBuffer_SetSize(p, 0U);
        // The result tells callers whether any chars are to be written; for 0 they skip the copy.
        return _Newsize > 0U;
    }
    internal static unsafe void WStringBuffer_Tidy(std.WStringBuffer* p, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
    {
        // Capacity 8 or more means the data lives on the heap. The heap pointer is saved first
        // because the inline buffer at offset 4 overlaps the word that holds it, and up to
        // _Newsize chars are copied inline before the heap block is freed.
        if (_Built && 8U <= (uint)(*(int*)((nint)p + 24)))
        {
            char* _First2 = (char*)*(int*)((nint)p + 4);
            if (0U < _Newsize)
                CopyCharString((char*)((nint)p + 4), 8U, _First2, _Newsize);
            memutil_free(_First2);
        }
        *(int*)((nint)p + 24) = 7;
        WStringBuffer_SetSize(p, _Newsize);
    }
    internal static unsafe char* WStringBuffer_ConstData(std.WStringBuffer* p)
    {
        // With capacity 8 or more the word at offset 4 is a heap pointer; below that the chars are
        // stored inline starting at offset 4.
        return (char*)((8U <= (uint)(*(int*)((nint)p + 24))) ? *(int*)((nint)p + 4) : (nint)p + 4);
    }
    [SpecialName]
    internal static unsafe Bentley.Memory.CharAllocator* Allocator_CopyConstruct(Bentley.Memory.CharAllocator* p, Bentley.Memory.CharAllocator* t)
    {
        // No allocator state is copied; p is returned unchanged.
        return p;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GapIntervalVector_Buy(std.GapIntervalVector* p, uint _Capacity)
    {
        *(int*)((nint)p + 4) = 0;
        *(int*)((nint)p + 8) = 0;
        *(int*)((nint)p + 12) = 0;
        if (_Capacity == 0U)
            return false;
        // 268435455 is the largest capacity whose byte size of capacity times 16 still fits in 32
        // bits; one more would reach 2^32.
        if (268435455U < _Capacity)
            GapIntervalVector_ThrowLengthError();
        SectionCalloutGapIntervalParam* buffer = AllocateGapIntervalParams(_Capacity, 0);
        *(int*)((nint)p + 4) = (int)buffer;
        *(int*)((nint)p + 8) = (int)buffer;
        *(int*)((nint)p + 12) = (int)((int)_Capacity * 16 + (nint)buffer);
        return true;
    }
    internal static unsafe void GapIntervalVector_Tidy(std.GapIntervalVector* p)
    {
        uint first = (uint)(*(int*)((nint)p + 4));
        // The buffer is freed only when present, and all three pointers are then zeroed so a later
        // Tidy finds nothing left to free.
        if (0U != first)
            delete((void*)first);
        *(int*)((nint)p + 4) = 0;
        *(int*)((nint)p + 8) = 0;
        *(int*)((nint)p + 12) = 0;
    }
    internal static unsafe uint HandleVector_Capacity(std.HandleVector* p)
    {
        uint first = (uint)(*(int*)((nint)p + 4));
        // Capacity counts 4-byte handle pointers from first to the end pointer at offset 12; for
        // example 32 bytes gives 8. HandleVector_Size below uses the last pointer at offset 8 the
        // same way.
        uint result = first == 0U ? 0U : (uint)(*(int*)((nint)p + 12) - (int)first >> 2);
        return result;
    }
    internal static unsafe uint HandleVector_Size(std.HandleVector* p)
    {
        uint first = (uint)(*(int*)((nint)p + 4));
        uint result = first == 0U ? 0U : (uint)(*(int*)((nint)p + 8) - (int)first >> 2);
        return result;
    }
    internal static unsafe DetailingHandleBase** HandleVector_Fill(std.HandleVector* p, DetailingHandleBase** _Ptr, uint _Count, DetailingHandleBase** _Val)
    {
        FillHandlesN(_Ptr, _Count, _Val);
        // Returns the slot just past the _Count filled entries, so a caller can continue from
        // there.
        return _Ptr + _Count;
    }
    internal static unsafe uint PointVector_Capacity(std.PointVector* p)
    {
        uint first = (uint)(*(int*)((nint)p + 4));
        // The end pointer at offset 12 is used in place of last, so this counts allocated points
        // rather than used ones; 240 bytes gives 10.
        uint result = first == 0U ? 0U : (uint)((*(int*)((nint)p + 12) - (int)first) / 24);
        return result;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PointVector_Buy(std.PointVector* p, uint _Capacity)
    {
        *(int*)((nint)p + 4) = 0;
        *(int*)((nint)p + 8) = 0;
        *(int*)((nint)p + 12) = 0;
        if (_Capacity == 0U)
            return false;
        // 178956970 is the largest capacity whose byte size of capacity times 24 stays below 2^32:
        // 178956970 times 24 is 4294967280, while one more would reach 4294967304.
        if (178956970U < _Capacity)
            PointVector_ThrowLengthError();
        _dPoint3d* _Ptr = AllocatePoints(_Capacity, 0);
        *(int*)((nint)p + 4) = (int)_Ptr;
        *(int*)((nint)p + 8) = (int)_Ptr;
        *(int*)((nint)p + 12) = (int)((int)_Capacity * 24 + (nint)_Ptr);
        return true;
    }
    internal static unsafe void PointVector_Tidy(std.PointVector* p)
    {
        uint first = (uint)(*(int*)((nint)p + 4));
        if (0U != first)
            delete((void*)first);
        *(int*)((nint)p + 4) = 0;
        *(int*)((nint)p + 8) = 0;
        *(int*)((nint)p + 12) = 0;
    }
    internal static unsafe _dPoint3d* PointVector_Fill(std.PointVector* p, _dPoint3d* _Ptr, uint _Count, _dPoint3d* _Val)
    {
        // The vector pointer is passed on as the point allocator; the result points just past the
        // _Count filled points.
        UninitializedFillPoints(_Ptr, _Count, _Val, (std.PointAllocator*)p);
        return _Ptr + _Count;
    }
    internal static unsafe std.WStringBuffer* WStringBuffer_Erase(std.WStringBuffer* p, uint _Off, uint _Count)
    {
        // An offset past the length fails through WStringBuffer_ThrowOutOfRange. _Count is clamped to what remains, e.g.
        // length 10, offset 8 and count 5 erase 2.
        if ((uint)(*(int*)((nint)p + 20)) < _Off)
            WStringBuffer_ThrowOutOfRange();
        uint remaining = (uint)(*(int*)((nint)p + 20)) - _Off;
        if (remaining < _Count)
            _Count = remaining;
        if (0U < _Count)
        {
            // The chars after the erased range slide left over it, and the length drops by _Count.
            // For example length 10, offset 2 and count 3 moves the 5 chars from index 5 to index
            // 2, leaving length 7.
            CharTraits_Move(WStringBuffer_Data(p) + _Off, (uint)(*(int*)((nint)p + 24)) - _Off, WStringBuffer_Data(p) + _Off + _Count, remaining - _Count);
            WStringBuffer_SetSize(p, (uint)(*(int*)((nint)p + 20)) - _Count);
        }
        return p;
    }
    internal static unsafe char* WStringBuffer_Data(std.WStringBuffer* p)
    {
        return (char*)((8U <= (uint)(*(int*)((nint)p + 24))) ? *(int*)((nint)p + 4) : (nint)p + 4);
    }
    internal static unsafe void PointAllocator_Deallocate(std.PointAllocator* p, _dPoint3d* _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }
    internal static unsafe char* CharAllocator_Allocate(Bentley.Memory.CharAllocator* p, uint _Count)
    {
        // The byte count is _Count shifted left by one, two bytes per char; for example 10 chars
        // request 20 bytes.
        return (char*)memutil_malloc(_Count << 1, 1299005804);
    }
    internal static unsafe void HandleAllocator_Deallocate(std.HandleAllocator* p, DetailingHandleBase** _Ptr, uint __unnamed001)
    {
        delete(_Ptr);
    }
    internal static unsafe char* CharTraits_Copy(char* _First1, uint _Size, char* _First2, uint _Count)
    {
        return CopyCharString(_First1, _Size, _First2, _Count);
    }
    internal static unsafe char* CharTraits_Move(char* _First1, uint _Size, char* _First2, uint _Count)
    {
        return MoveCharString(_First1, _Size, _First2, _Count);
    }
    internal static unsafe DetailingHandleBase** HandleVector_UninitializedCopy(std.HandleVector* p, DetailingHandleBase** _First, DetailingHandleBase** _Last, DetailingHandleBase** _Ptr)
    {
        return UninitializedCopyDetailingHandles(_First, _Last, _Ptr, (std.HandleAllocator*)p);
    }
    internal static unsafe void FillHandles(DetailingHandleBase** _First, DetailingHandleBase** _Last, DetailingHandleBase** _Val)
    {
        DetailingHandleBase** dest = _First;
        // Each slot takes the value read through _Val, re-read on every pass; an empty range with
        // _First equal to _Last writes nothing.
        if (dest != _Last)
        {
            do
            {
                *dest = *_Val;
                ++dest;
            }
            while (dest != _Last);
        }
    }
    internal static unsafe _dPoint3d* PointVector_UninitializedCopy(std.PointVector* p, _dPoint3d* _First, _dPoint3d* _Last, _dPoint3d* _Ptr)
    {
        return UninitializedCopyPoints(_First, _Last, _Ptr, (std.PointAllocator*)p);
    }
    internal static unsafe DetailingHandleBase** CopyHandles(DetailingHandleBase** _First, DetailingHandleBase** _Last, DetailingHandleBase** _Dest, std.random_access_iterator_tag _Unnamed_21, std._Scalar_ptr_iterator_tag _Unnamed_22, std._Range_checked_iterator_tag _Unnamed_23)
    {
        int byteCount;
        // The pointer difference shifted right by 2 gives the handle count; for example a 12-byte
        // range gives 3 handles and 12 bytes copied.
        int count = (int)((nint)_Last - (nint)_First >> 2);
        byteCount = count * 4;
        DetailingHandleBase** destEnd = (DetailingHandleBase**)((nint)_Dest + byteCount);
        // memmove_s is used so the source and destination ranges may overlap, and nothing is
        // called for an empty range; the returned pointer is just past the last copied handle.
        if (count > 0)
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        return destEnd;
    }
    internal static unsafe void FillHandlesN(DetailingHandleBase** _First, uint _Count, DetailingHandleBase** _Val)
    {
        DetailingHandleBase** dest = _First;
        for (uint _Count1 = _Count; 0U < _Count1; --_Count1)
        {
            *dest = *_Val;
            ++dest;
        }
    }
    internal static unsafe DetailingHandleBase** CopyHandlesBackward(DetailingHandleBase** _First, DetailingHandleBase** _Last, DetailingHandleBase** _Dest, std.random_access_iterator_tag _Unnamed_21, std._Scalar_ptr_iterator_tag _Unnamed_22, std._Range_checked_iterator_tag _Unnamed_23)
    {
        int byteCount;
        int count = (int)((nint)_Last - (nint)_First >> 2);
        byteCount = count * 4;
        // _Dest marks the end of the destination, so the handles land just before it. For example
        // 3 handles with _Dest at address 100 are written from address 88, and 88 is returned; the
        // overlapping-safe memmove_s lets a range shift toward higher addresses inside one buffer.
        DetailingHandleBase** destStart = (DetailingHandleBase**)((nint)_Dest - byteCount);
        if (count > 0)
            memmove_s(destStart, (uint)byteCount, _First, (uint)byteCount);
        return destStart;
    }
    internal static unsafe DetailingHandleBase** UninitializedCopyHandles(DetailingHandleBase** _First, DetailingHandleBase** _Last, DetailingHandleBase** _Dest, std.HandleAllocator* _Unnamed_21, std._Scalar_ptr_iterator_tag _Unnamed_22, std._Range_checked_iterator_tag _Unnamed_23)
    {
        int byteCount;
        // Same count and memmove_s copy as CopyHandles; the allocator and tag arguments play no
        // part.
        uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
        byteCount = (int)count * 4;
        DetailingHandleBase** destEnd = (DetailingHandleBase**)((nint)_Dest + byteCount);
        if (count > 0U)
            memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
        return destEnd;
    }
    internal static unsafe uint GetTempFileName(sbyte* lpPathName, sbyte* lpPrefixString, uint uUnique, sbyte* lpTempFileName)
    {
        return GetTempFileNameA(lpPathName, lpPrefixString, uUnique, lpTempFileName);
    }
    internal static unsafe NamedGroupFinder* NamedGroupFinder_Construct(NamedGroupFinder* p)
    {
        // The finder's storage begins with a WString, so construct and destruct act on that string
        // alone.
        WString_Construct((WString*)p);
        return p;
    }
    internal static unsafe void NamedGroupFinder_Destruct(NamedGroupFinder* p)
    {
        WString_Destruct((WString*)p);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool DrawingLinksDiffer(DrawingRegionLink sourceDrawing, DrawingRegionLink destDrawing)
    {
        // Target and model names are compared case-insensitively, and any mismatch reports the
        // links as different without building monikers.
        if (0 == string.Compare(sourceDrawing.GetTargetName(), destDrawing.GetTargetName(), true))
        {
            if (0 == string.Compare(sourceDrawing.GetModelName(), destDrawing.GetModelName(), true))
            {
                MSDocumentManager instance = MSDocumentManager.GetInstance();
                string sourceOwningFile = ((ILinkTreeNode)sourceDrawing.GetTreeNode()).GetTree().GetOwningFile();
                string sourceMonikerString = sourceDrawing.GetMonikerString();
                // Monikers are resolved against their own owning file with the MS_RFDIR search
                // setting, so relative paths are read from each link's own file.
                MSDocumentMoniker sourceMoniker = instance.CreateDocumentMoniker(sourceMonikerString, sourceOwningFile, "MS_RFDIR", false);
                string destOwningFile = ((ILinkTreeNode)destDrawing.GetTreeNode()).GetTree().GetOwningFile();
                string destMonikerString = destDrawing.GetMonikerString();
                // For an embedded source, both monikers are built and compared by the document
                // manager, and both are disposed before the result is used; a compare result of 0
                // means the links match.
                if (sourceMoniker.IsEmbedded())
                {
                    MSDocumentMoniker destMoniker = instance.CreateDocumentMoniker(destMonikerString, destOwningFile, "MS_RFDIR", false);
                    int compareResult = instance.CompareMonikers(sourceMoniker, destMoniker);
                    if (sourceMoniker != null)
                        sourceMoniker.Dispose();
                    if (destMoniker != null)
                        destMoniker.Dispose();
                    if (0 == compareResult)
                        return false;
                    return true;
                }
                if (sourceMoniker != null)
                    sourceMoniker.Dispose();
                string rebasedSourceMonikerString;
                // When the two links live in different files, the source moniker string is rebased
                // from its owning file's path to the destination's before comparing; the same file
                // needs no rebasing.
                if (0 == string.Compare(sourceOwningFile, destOwningFile, true))
                {
                    rebasedSourceMonikerString = sourceMonikerString;
                }
                else
                {
                    rebasedSourceMonikerString = instance.MonikerToNewBasePath(sourceMonikerString, sourceOwningFile, destOwningFile);
                }
                // The final test is a case-insensitive string comparison, so monikers that differ
                // only in letter case count as the same drawing.
                if (0 == string.Compare(rebasedSourceMonikerString, destMonikerString, true))
                    return false;
                return true;
            }
        }
        return true;
    }

    internal static unsafe int getPartIdOnLink(ILinkTreeNode linkLeaf)
    {
        var partIdString = getPartIdStringOnLink(linkLeaf);
        // A link without a part id string gives -1; otherwise int.Parse is used, which throws
        // FormatException for non-numeric text instead of returning -1.
        return (null == partIdString) ? -1 : int.Parse(partIdString);
    }

    internal static unsafe void delete(void* p, void* t)
    {
    }
    internal static unsafe ElemHandle* ElemHandle_Construct(ElemHandle* p, IElementRef* elRef, DgnModelRef* modelRef)
    {
        // Unlike the default overload, this one stores the given element ref and model ref,
        // setting the element-ref flag when elRef is not null.
        ElemHandle_Init(p, elRef, modelRef);
        return p;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ElemHandle_IsValid(ElemHandle* p)
    {
        // A handle counts as valid when it has either an element ref or a descriptor; only both
        // being null makes it invalid.
        return (0 == *(int*)p && 0 == *(int*)((nint)p + 12) ? 0 : 1) != 0;
    }
    internal static unsafe EditElemHandle* EditElemHandle_Construct(EditElemHandle* p)
    {
        ElemHandle_Init((ElemHandle*)p, null, null);
        return p;
    }
    internal static unsafe EditElemHandle* EditElemHandle_Construct(EditElemHandle* p, IElementRef* elRef, DgnModelRef* modelRef)
    {
        ElemHandle_Init((ElemHandle*)p, elRef, modelRef);
        return p;
    }
    internal static unsafe void EditElemHandle_Destruct(EditElemHandle* p)
    {
        // After the shared clear, the element ref and model ref words are also zeroed.
        ElemHandle_Clear((ElemHandle*)p);
        *(int*)p = 0;
        *(int*)((nint)p + 8) = 0;
    }
    internal static unsafe WString* WString_Construct(WString* p)
    {
        WStringBuffer_Construct((std.WStringBuffer*)p);
        return p;
    }
    internal static unsafe WString* WString_Construct(WString* p, std.WStringBuffer* @in)
    {
        WStringBuffer_CopyConstruct((std.WStringBuffer*)p, @in);
        return p;
    }
    internal static unsafe WString* WString_Construct(WString* p, char* @in)
    {
        // Builds the buffer from a null-terminated wide string through WStringBuffer_Construct.
        WStringBuffer_Construct((std.WStringBuffer*)p, @in);
        return p;
    }
    internal static unsafe int WString_Compare(WString* p, WString* other)
    {
        char* otherChars = WStringBuffer_ConstData((std.WStringBuffer*)other);
        char* chars = WStringBuffer_ConstData((std.WStringBuffer*)p);
        while (true)
        {
            // Chars are compared as signed 16-bit values until they differ or the shared
            // terminator is hit. For example "ab" against "ac" returns -1 at the second char, and
            // "ab" against "abc" returns -1 because the terminator 0 is less than 'c'.
            short left = *(short*)chars;
            short right = *(short*)otherChars;
            if (left < right)
                return -1;
            if (left > right)
                return 1;
            if (left == 0)
                return 0;
            ++chars;
            ++otherChars;
        }
    }
    internal static unsafe int WString_CompareI(WString* p, WString* other)
    {
        // Case-insensitive comparison is delegated to _wcsicmp on the two character buffers.
        return _wcsicmp(WStringBuffer_ConstData((std.WStringBuffer*)p), WStringBuffer_ConstData((std.WStringBuffer*)other));
    }
    internal static unsafe void WString_AssignAnsi(WString* p, sbyte* @in)
    {
        // A null input leaves an empty string rather than failing.
        if (0 == (nint)@in)
            WStringBuffer_Clear((std.WStringBuffer*)p);
        else
        {
            sbyte* ansiEnd = @in;
            if (*ansiEnd != 0)
            {
                do
                {
                    ++ansiEnd;
                }
                while (*ansiEnd != 0);
            }
            // The count includes the terminator; for example "abc" gives 4, so the reserved buffer
            // can take the converted terminator too.
            uint _Count = (uint)((nint)ansiEnd - (nint)@in + 1);
            WStringBuffer_Reserve((std.WStringBuffer*)p, _Count);
            CharToMSWChar(WStringBuffer_ConstData((std.WStringBuffer*)p), @in, _Count);
            // The length is counted again from the converted wide text up to its first 0 and
            // stored directly at offset 20; for "abc" this gives 3.
            char* wideStart = WStringBuffer_ConstData((std.WStringBuffer*)p);
            char* wideEnd = wideStart;
            if (0 != *wideStart)
            {
                do
                {
                    ++wideEnd;
                }
                while (0 != *wideEnd);
            }
            uint length = (uint)(((nint)wideEnd - (nint)wideStart) >> 1);
            *(int*)((nint)p + 20) = (int)length;
        }
    }
    internal static unsafe void WString_Destruct(WString* p)
    {
        // Frees any heap buffer and leaves the string empty and inline.
        WStringBuffer_Tidy((std.WStringBuffer*)p, true, 0U);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DynamicViewSettings_IsFirstEnabled(DynamicViewSettings* p)
    {
        // Each of the four checks tests bit 0 of its own word, at offsets 4, 12, 20 and 28, eight
        // bytes apart.
        return (*(int*)((nint)p + 4) & 1) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DynamicViewSettings_IsSecondEnabled(DynamicViewSettings* p)
    {
        return (*(int*)((nint)p + 12) & 1) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DynamicViewSettings_IsThirdEnabled(DynamicViewSettings* p)
    {
        return (*(int*)((nint)p + 20) & 1) != 0;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DynamicViewSettings_IsFourthEnabled(DynamicViewSettings* p)
    {
        return (*(int*)((nint)p + 28) & 1) != 0;
    }
    internal static unsafe void ViewContext_Noop1(ViewContext* p)
    {
    }
    internal static unsafe void ViewContext_Noop2(ViewContext* p)
    {
    }
    internal static unsafe void ViewContext_Noop3(ViewContext* p)
    {
    }
    internal static unsafe int ViewContext_GetMode(ViewContext* p)
    {
        return 6;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ViewContext_IsFlagSet(ViewContext* p)
    {
        // Reads the single byte at offset 19 of the context; any nonzero value counts as set.
        return *(sbyte*)((nint)p + 19) != 0;
    }
    internal static unsafe levelclassmask* ViewContext_GetLevelClassMask(ViewContext* p)
    {
        // Returns an address inside the context itself, so the mask lives only as long as the
        // context.
        return (levelclassmask*)((nint)p + 2056);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ViewContext_AlwaysTrue(ViewContext* p)
    {
        return true;
    }
    internal static unsafe IPickGeom* ViewContext_GetPickGeom(ViewContext* p)
    {
        return null;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ViewContext_AlwaysFalseA(ViewContext* p)
    {
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ViewContext_AlwaysFalseB(ViewContext* p)
    {
        return false;
    }
    internal static unsafe int ViewContext_GetViewNumber(ViewContext* p)
    {
        int result1;
        // The word at offset 800 holds the viewport; without one the view number is -1, otherwise
        // GetViewportNumber supplies it.
        uint viewport = (uint)(*(int*)((nint)p + 800));
        if (viewport != 0U)
            result1 = GetViewportNumber(viewport);
        else
            result1 = -1;
        return result1;
    }
    internal static unsafe ulong ElementRef_GetElementId(IElementRef* p)
    {
        // The id is a 64-bit value 16 bytes into the block returned by GetElementRefElement.
        return (ulong)(*(long*)((nint)GetElementRefElement(p) + 16));
    }
}

/*
 * Static helpers that reach into native objects as raw memory at fixed byte offsets, so each
 * offset must match the native layout exactly. String buffers keep their size at offset 20 and
 * their capacity at 24, and the assign, append, reserve and iterator helpers all read those two
 * fields. The vectors keep first, last and end-of-storage pointers at offsets 4, 8 and 12:
 * Construct calls Buy, Begin and End read offsets 4 and 8, and Destruct calls Tidy to release the
 * block and null all three. The smart-pointer wrappers hold their raw pointer in the first word,
 * and the string handles wrap a GCHandle that lets native code hold a managed string. The
 * detailing drag handle caches its heights in SetInfo, which must run before CreateElement
 * rebuilds the callout element.
 */
using Bentley;
using Bentley.Interop;
using Bentley.Internal.MicroStation;
using Bentley.UI;
using Bentley.Ustn;
using Bentley.Ustn.Element;


internal partial class Module1
{
	/// <summary>
	/// Copies the string stored inside the definition at offset 264 into name. It passes offset 0
	/// and count uint.MaxValue, the same pair that WStringBuffer_Append clamps to the whole source.
	/// </summary>
	internal static unsafe void DrawingTitleDef_GetName(DrawingTitleDef* p, WString* name)
	{
		WStringBuffer_AssignFrom((std.WStringBuffer*)name, (std.WStringBuffer*)((byte*)p + 264), 0u, uint.MaxValue);
	}
	/// <summary>
	/// Stores the model pointer at offset 2404 without copying or otherwise handling the model, so
	/// the caller keeps it alive for as long as the definition uses it.
	/// </summary>
	internal static unsafe void DrawingTitleDef_SetModelRef(DrawingTitleDef* p, DgnModelRef* modelRef)
	{
		*(DgnModelRef**)((byte*)p + 2404) = modelRef;
	}
	/// <summary>
	/// Reads the single byte at offset 368 of the cache and reports true for any nonzero value.
	/// </summary>
	internal static unsafe bool bri(DgnCache* p)
	{
		return *((byte*)p + 368) != 0;
	}
	/// <summary>
	/// Treats both WStrings as string buffers and copies all of source into p. It returns p so that
	/// calls can be chained.
	/// </summary>
	internal static unsafe WString* WString_Assign(WString* p, WString* source)
	{
		WStringBuffer_AssignFrom((std.WStringBuffer*)p, (std.WStringBuffer*)source, 0u, uint.MaxValue);
		return p;
	}
	/// <summary>
	/// Bit 0 of flags decides whether the memory itself is freed after the handle is torn down.
	/// Without it, only DestructElemHandle runs.
	/// </summary>
	internal static unsafe void* EditElemHandle_DeletingDestruct(EditElemHandle* p, uint flags)
	{
		DestructElemHandle((ElemHandle*)p);
		if ((flags & 1u) != 0u)
		{
			delete(p);
		}
		// p is returned even when bit 0 caused it to be deleted, so in that case the caller may
		// compare it but must not dereference it.
		return p;
	}
	/// <summary>
	/// Returns the same pointer unchanged, so the interface pointer is the object itself.
	/// </summary>
	internal static unsafe INamedViewElementTraverseHandler* NamedViewElementTraverseHandler_Self(INamedViewElementTraverseHandler* p)
	{
		return p;
	}
	/// <summary>
	/// Offset 24 is the capacity field that Reserve and Append read. It is set to 7 first, and then
	/// SetSize(0) leaves the buffer empty.
	/// </summary>
	internal static unsafe std.WStringBuffer* WStringBuffer_Construct(std.WStringBuffer* p)
	{
		*(int*)((byte*)p + 24) = 7;
		WStringBuffer_SetSize(p, 0u);
		return p;
	}
	/// <summary>
	/// Builds the same empty buffer as the other constructor, then copies the null-terminated _Ptr
	/// into it.
	/// </summary>
	internal static unsafe std.WStringBuffer* WStringBuffer_Construct(std.WStringBuffer* p, char* _Ptr)
	{
		*(int*)((byte*)p + 24) = 7;
		WStringBuffer_SetSize(p, 0u);
		WStringBuffer_AssignFrom(p, _Ptr);
		return p;
	}
	internal static unsafe std.WStringBuffer* WStringBuffer_AppendString(std.WStringBuffer* p, std.WStringBuffer* _Right)
	{
		return WStringBuffer_Append(p, _Right, 0u, uint.MaxValue);
	}
	/// <summary>
	/// Appends a null-terminated string by measuring it and passing the length on.
	/// </summary>
	internal static unsafe std.WStringBuffer* WStringBuffer_AppendString(std.WStringBuffer* p, char* _Ptr)
	{
		return WStringBuffer_Append(p, _Ptr);
	}
	/// <summary>
	/// The length comes from GetCharStringLength, so _Ptr must be null-terminated.
	/// </summary>
	internal static unsafe std.WStringBuffer* WStringBuffer_Append(std.WStringBuffer* p, char* _Ptr)
	{
		return WStringBuffer_Append(p, _Ptr, GetCharStringLength(_Ptr));
	}
	/// <summary>
	/// Replaces the contents with the null-terminated _Ptr, whose length is found first by
	/// GetCharStringLength.
	/// </summary>
	internal static unsafe std.WStringBuffer* WStringBuffer_AssignFrom(std.WStringBuffer* p, char* _Ptr)
	{
		return WStringBuffer_AssignFrom(p, _Ptr, GetCharStringLength(_Ptr));
	}
	internal static unsafe char* WStringBuffer_CStr(std.WStringBuffer* p)
	{
		return WStringBuffer_GetConstChars(p);
	}
	/// <summary>
	/// Does nothing when the requested capacity is below the current size or equals the current
	/// capacity. After WStringBuffer_MakeRoom reallocates, WStringBuffer_SetSize restores the previous size.
	/// </summary>
	internal static unsafe void WStringBuffer_Reserve(std.WStringBuffer* p, uint _Newcap)
	{
		// Size is read before any reallocation so that it can be written back afterwards. For
		// example, with size 5 and capacity 7, Reserve(20) reallocates and restores size 5,
		// Reserve(7) does nothing, and Reserve(3) does nothing because 3 is below the size.
		uint size = *(uint*)((byte*)p + 20);
		if ((size <= _Newcap) && (*(uint*)((byte*)p + 24) != _Newcap) && WStringBuffer_MakeRoom(p, _Newcap, true))
		{
			WStringBuffer_SetSize(p, size);
		}
	}
	/// <summary>
	/// The iterator is a single 32-bit value, and Begin copies the first-element pointer stored at
	/// offset 4.
	/// </summary>
	internal static unsafe std.ModelRefIterator* ModelRefVector_Begin(std.ModelRefVector* p, std.ModelRefIterator* result)
	{
		*(int*)result = *(int*)((byte*)p + 4);
		return result;
	}
	/// <summary>
	/// End copies the last-used pointer at offset 8, so Begin equals End when the vector is empty.
	/// </summary>
	internal static unsafe std.ModelRefIterator* ModelRefVector_End(std.ModelRefVector* p, std.ModelRefIterator* result)
	{
		*(int*)result = *(int*)((byte*)p + 8);
		return result;
	}
	/// <summary>
	/// The smart pointer's first word is the raw document pointer, and the reference count is not
	/// changed.
	/// </summary>
	internal static unsafe MSDocument* MSDocumentPtr_Get(MSDocumentPtr* p)
	{
		return *(MSDocument**)p;
	}
	internal static unsafe bool MSDocumentPtr_IsNull(MSDocumentPtr* p)
	{
		// True only when the stored raw pointer is null.
		return *(void**)p == null;
	}
	/// <summary>
	/// Starts the smart pointer as null, with nothing owned.
	/// </summary>
	internal static unsafe NamedViewPtr* NamedViewPtr_Construct(NamedViewPtr* p)
	{
		*(void**)p = null;
		return p;
	}
	/// <summary>
	/// Compares identity, meaning the two raw pointers, and not the contents of the named views.
	/// </summary>
	internal static unsafe bool NamedViewPtr_Equals(NamedViewPtr* p, NamedViewPtr* rhs)
	{
		return *(void**)p == *(void**)rhs;
	}
	/// <summary>
	/// GetA, GetB and GetC all return the same stored raw pointer.
	/// </summary>
	internal static unsafe INamedView* NamedViewPtr_GetA(NamedViewPtr* p)
	{
		return *(INamedView**)p;
	}
	internal static unsafe INamedView* NamedViewPtr_GetB(NamedViewPtr* p)
	{
		return *(INamedView**)p;
	}
	internal static unsafe INamedView* NamedViewPtr_GetC(NamedViewPtr* p)
	{
		return *(INamedView**)p;
	}
	internal static unsafe bool NamedViewPtr_IsNull(NamedViewPtr* p)
	{
		return *(void**)p == null;
	}
	/// <summary>
	/// GetA and GetB return the same stored pointer.
	/// </summary>
	internal static unsafe INamedViewApplyOptions* NamedViewApplyOptionsPtr_GetA(NamedViewApplyOptionsPtr* p)
	{
		return *(INamedViewApplyOptions**)p;
	}
	internal static unsafe INamedViewApplyOptions* NamedViewApplyOptionsPtr_GetB(NamedViewApplyOptionsPtr* p)
	{
		return *(INamedViewApplyOptions**)p;
	}
	/// <summary>
	/// Starts the smart pointer as null.
	/// </summary>
	internal static unsafe NamedViewTraverseOptionsPtr* NamedViewTraverseOptionsPtr_Construct(NamedViewTraverseOptionsPtr* p)
	{
		*(void**)p = null;
		return p;
	}
	internal static unsafe INamedViewTraverseOptions* NamedViewTraverseOptionsPtr_Get(NamedViewTraverseOptionsPtr* p)
	{
		return *(INamedViewTraverseOptions**)p;
	}
	/// <summary>
	/// Tidy frees the block and nulls all three pointers, so destructing an empty vector does
	/// nothing.
	/// </summary>
	internal static unsafe void ElementRefVector_Destruct(std.ElementRefVector* p)
	{
		ElementRefVector_Tidy(p);
	}
	internal static unsafe std.ElementRefIterator* ElementRefVector_Begin(std.ElementRefVector* p, std.ElementRefIterator* result)
	{
		*(int*)result = *(int*)((byte*)p + 4);
		return result;
	}
	internal static unsafe std.ElementRefIterator* ElementRefVector_End(std.ElementRefVector* p, std.ElementRefIterator* result)
	{
		*(int*)result = *(int*)((byte*)p + 8);
		return result;
	}
	/// <summary>
	/// Returns the iterator's position itself, which points at the current element slot.
	/// </summary>
	internal static unsafe IElementRef** ElementRefIterator_Deref(std.ElementRefIterator* p)
	{
		return *(IElementRef***)p;
	}
	/// <summary>
	/// Compares positions only, and a loop stops when the running iterator reaches End.
	/// </summary>
	internal static unsafe bool ElementRefIterator_NotEqual(std.ElementRefConstIterator* p, std.ElementRefConstIterator* _Right)
	{
		return *(void**)p != *(void**)_Right;
	}
	internal static unsafe bool DetailingSymbolPtr_IsNull(DetailingSymbolPtr* p)
	{
		return *(void**)p == null;
	}
	/// <summary>
	/// Buy with capacity 0 nulls the three pointers and returns false without allocating, which
	/// gives an empty vector.
	/// </summary>
	internal static unsafe std.ElemHandleVector* ElemHandleVector_Construct(std.ElemHandleVector* p)
	{
		ElemHandleVector_Buy(p, 0u);
		return p;
	}
	internal static unsafe void ElemHandleVector_Destruct(std.ElemHandleVector* p)
	{
		ElemHandleVector_Tidy(p);
	}
	internal static unsafe std.ElemHandleIterator* ElemHandleVector_Begin(std.ElemHandleVector* p, std.ElemHandleIterator* result)
	{
		*(int*)result = *(int*)((byte*)p + 4);
		return result;
	}
	internal static unsafe std.ElemHandleIterator* ElemHandleVector_End(std.ElemHandleVector* p, std.ElemHandleIterator* result)
	{
		*(int*)result = *(int*)((byte*)p + 8);
		return result;
	}
	internal static unsafe ElemHandle* ElemHandleIterator_Deref(std.ElemHandleConstIterator* p)
	{
		return *(ElemHandle**)p;
	}
	/// <summary>
	/// Advances by 24 bytes, the size of one ElemHandle slot, which matches Size, Capacity and Buy.
	/// </summary>
	internal static unsafe std.ElemHandleConstIterator* ElemHandleIterator_Increment(std.ElemHandleConstIterator* p)
	{
		*(byte**)p += 24;
		return p;
	}
	/// <summary>
	/// Compares raw positions, so both iterators must come from the same vector.
	/// </summary>
	internal static unsafe bool ElemHandleIterator_NotEqual(std.ElemHandleConstIterator* p, std.ElemHandleConstIterator* _Right)
	{
		return *(void**)p != *(void**)_Right;
	}
	internal static unsafe IViewClipObject* ViewClipObjectPtr_GetA(ViewClipObjectPtr* p)
	{
		return *(IViewClipObject**)p;
	}
	internal static unsafe IViewClipObject* ViewClipObjectPtr_GetB(ViewClipObjectPtr* p)
	{
		return *(IViewClipObject**)p;
	}
	/// <summary>
	/// Returns the raw definition pointer held in the first word.
	/// </summary>
	internal static unsafe DrawingTitleDef* DrawingTitleDefPtr_Get(DrawingTitleDefPtr* p)
	{
		return *(DrawingTitleDef**)p;
	}
	internal static unsafe bool DrawingTitleDefPtr_IsNull(DrawingTitleDefPtr* p)
	{
		return *(void**)p == null;
	}
	/// <summary>
	/// Returns the raw view info pointer held in the first word.
	/// </summary>
	internal static unsafe ViewInfo* ViewInfoPtr_Get(ViewInfoPtr* p)
	{
		return *(ViewInfo**)p;
	}
	internal static unsafe bool ViewInfoPtr_IsNull(ViewInfoPtr* p)
	{
		return *(void**)p == null;
	}
	/// <summary>
	/// Same as the ElemHandle version: Buy(0) leaves first, last and end null.
	/// </summary>
	internal static unsafe std.RegionLinkVector* RegionLinkVector_Construct(std.RegionLinkVector* p)
	{
		RegionLinkVector_Buy(p, 0u);
		return p;
	}
	internal static unsafe void RegionLinkVector_Destruct(std.RegionLinkVector* p)
	{
		RegionLinkVector_Tidy(p);
	}
	/// <summary>
	/// The end iterator is the last-used pointer at offset 8.
	/// </summary>
	internal static unsafe std.RegionLinkIterator* RegionLinkVector_End(std.RegionLinkVector* p, std.RegionLinkIterator* result)
	{
		*(int*)result = *(int*)((byte*)p + 8);
		return result;
	}
	/// <summary>
	/// Returns the current slot, which holds a RegionLinkData pointer.
	/// </summary>
	internal static unsafe RegionLinkData** RegionLinkIterator_Deref(std.RegionLinkIterator* p)
	{
		return *(RegionLinkData***)p;
	}
	internal static unsafe bool RegionLinkIterator_NotEqual(std.RegionLinkConstIterator* p, std.RegionLinkConstIterator* _Right)
	{
		return *(void**)p != *(void**)_Right;
	}
	/// <summary>
	/// GetA, GetB and GetC all return the same stored pointer.
	/// </summary>
	internal static unsafe IDrawCompBuilderOptions* DrawCompBuilderOptionsPtr_GetA(DrawCompBuilderOptionsPtr* p)
	{
		return *(IDrawCompBuilderOptions**)p;
	}
	internal static unsafe IDrawCompBuilderOptions* DrawCompBuilderOptionsPtr_GetB(DrawCompBuilderOptionsPtr* p)
	{
		return *(IDrawCompBuilderOptions**)p;
	}
	internal static unsafe IDrawCompBuilderOptions* DrawCompBuilderOptionsPtr_GetC(DrawCompBuilderOptionsPtr* p)
	{
		return *(IDrawCompBuilderOptions**)p;
	}
	/// <summary>
	/// Returns the iterator's position, the address of the current model ref slot.
	/// </summary>
	internal static unsafe DgnModelRef** ModelRefIterator_Deref(std.ModelRefIterator* p)
	{
		return *(DgnModelRef***)p;
	}
	internal static unsafe bool ModelRefIterator_NotEqual(std.ModelRefConstIterator* p, std.ModelRefConstIterator* _Right)
	{
		return *(void**)p != *(void**)_Right;
	}
	/// <summary>
	/// Appends _Count characters of _Right, starting at _Roff, to p. An offset past the source size
	/// ends in WStringBuffer_ThrowOutOfRange. A count larger than what is left is clamped, so uint.MaxValue means "to the
	/// end". If the new size would reach uint.MaxValue, WStringBuffer_ThrowLengthError is called. For example, size 10 with a
	/// count of uint.MaxValue - 10 is rejected.
	/// </summary>
	internal static unsafe std.WStringBuffer* WStringBuffer_Append(std.WStringBuffer* p, std.WStringBuffer* _Right, uint _Roff, uint _Count)
	{
		if (*(uint*)((byte*)_Right + 20) < _Roff)
		{
			WStringBuffer_ThrowOutOfRange();
		}
		// Example: with a source size of 10, _Roff 4 and _Count uint.MaxValue, available is 6, so
		// 6 characters are appended. With _Roff 10 the count becomes 0.
		uint available = *(uint*)((byte*)_Right + 20) - _Roff;
		if (available < _Count)
		{
			_Count = available;
		}
		uint oldSize = *(uint*)((byte*)p + 20);
		if (uint.MaxValue - oldSize <= _Count || oldSize + _Count < oldSize)
		{
			WStringBuffer_ThrowLengthError();
		}
		if (0u < _Count)
		{
			uint newSize = *(uint*)((byte*)p + 20) + _Count;
			// The size is written by WStringBuffer_SetSize only after WStringBuffer_MakeRoom has made room and the copy is done. When
			// _Count is zero, p is left untouched.
			if (WStringBuffer_MakeRoom(p, newSize, false))
			{
				// The size is read again after MakeRoom. The copy limit is capacity (offset 24)
				// minus that size, which is the room left behind the current text.
				uint currentSize = *(uint*)((byte*)p + 20);
				CopyCharString(WStringBuffer_GetChars(p) + currentSize, *(uint*)((byte*)p + 24) - currentSize, WStringBuffer_GetConstChars(_Right) + _Roff, _Count);
				WStringBuffer_SetSize(p, newSize);
			}
		}
		return p;
	}
	/// <summary>
	/// Makes an iterator just past the last character, chars plus the size at offset 20. The
	/// pointer goes at offset 4 of the iterator, and its first field is set to -2.
	/// </summary>
	internal static unsafe std.WStringBufferIterator* WStringBuffer_End(std.WStringBuffer* p, std.WStringBufferIterator* result)
	{
		*(char**)((byte*)result + 4) = WStringBuffer_GetChars(p) + *(int*)((byte*)p + 20);
		*(int*)result = -2;
		return result;
	}
	/// <summary>
	/// The three pointers are nulled first, so a capacity of 0 or a throw still leaves an empty
	/// vector.
	/// </summary>
	internal static unsafe bool ElementRefVector_Buy(std.ElementRefVector* p, uint _Capacity)
	{
		*(void**)((byte*)p + 4) = null;
		*(void**)((byte*)p + 8) = null;
		*(void**)((byte*)p + 12) = null;
		if (_Capacity == 0u)
		{
			return false;
		}
		// Elements are 4 bytes each, and 1073741823 * 4 = 4294967292 still fits in a uint, so the
		// byte count below cannot wrap.
		if (_Capacity > 1073741823u)
		{
			ElementRefVector_ThrowLengthError();
		}
		// Example: capacity 3 gives 12 bytes. First and last both point to the block and end
		// points to block + 12, so the size is 0 and the capacity is 3.
		uint byteCount = _Capacity * 4u;
		void* block = toolSubsystem_allocSmallBlock(byteCount);
		*(void**)((byte*)p + 4) = block;
		*(void**)((byte*)p + 8) = block;
		*(void**)((byte*)p + 12) = (byte*)block + byteCount;
		return true;
	}
	internal static unsafe void ElementRefVector_Tidy(std.ElementRefVector* p)
	{
		// After the free, all three pointers are nulled, so calling Tidy a second time does
		// nothing.
		byte* first = *(byte**)((byte*)p + 4);
		if (first != null)
		{
			// The byte count passed back must match the one used in ElementRefVector_Buy, which is capacity * 4.
			// The end pointer at offset 12 gives it, rounded down to a multiple of 4.
			toolSubsystem_freeSmallBlock(first, (uint)((*(byte**)((byte*)p + 12) - first) >> 2 << 2));
		}
		*(void**)((byte*)p + 4) = null;
		*(void**)((byte*)p + 8) = null;
		*(void**)((byte*)p + 12) = null;
	}
	internal static unsafe uint ElemHandleVector_Capacity(std.ElemHandleVector* p)
	{
		byte* first = *(byte**)((byte*)p + 4);
		int result;
		if (first == null)
		{
			result = 0;
		}
		else
		{
			// Capacity is the byte span from first to end divided by the 24-byte slot size. For
			// example, 72 bytes gives 3.
			result = (int)((*(byte**)((byte*)p + 12) - first) / 24);
		}
		return (uint)result;
	}
	/// <summary>
	/// Element count, from the last-used pointer at offset 8. Both this and ElemHandleVector_Capacity use the 24-byte
	/// ElemHandle stride that ElemHandleIterator_Increment also steps by.
	/// </summary>
	internal static unsafe uint ElemHandleVector_Size(std.ElemHandleVector* p)
	{
		byte* first = *(byte**)((byte*)p + 4);
		int result;
		if (first == null)
		{
			result = 0;
		}
		else
		{
			result = (int)((*(byte**)((byte*)p + 8) - first) / 24);
		}
		return (uint)result;
	}
	internal static unsafe bool ElemHandleVector_Buy(std.ElemHandleVector* p, uint _Capacity)
	{
		*(void**)((byte*)p + 4) = null;
		*(void**)((byte*)p + 8) = null;
		*(void**)((byte*)p + 12) = null;
		if (_Capacity == 0u)
		{
			return false;
		}
		// 178956970 * 24 = 4294967280 still fits in a uint, and one more element would wrap the
		// byte count below.
		if (_Capacity > 178956970u)
		{
			ElemHandleVector_ThrowLengthError();
		}
		// Last is set equal to first, so the vector reports size 0 until handles are placed in the
		// slots.
		ElemHandle* ptr = AllocateElemHandles(_Capacity, 0);
		*(ElemHandle**)((byte*)p + 4) = ptr;
		*(ElemHandle**)((byte*)p + 8) = ptr;
		*(ElemHandle**)((byte*)p + 12) = (ElemHandle*)((byte*)ptr + _Capacity * 24u);
		return true;
	}
	internal static unsafe void ElemHandleVector_Tidy(std.ElemHandleVector* p)
	{
		// Each ElemHandle is destroyed through DestroyElemHandles before the block is freed. Freeing first would
		// skip their teardown.
		ElemHandle* first = *(ElemHandle**)((byte*)p + 4);
		if (first != null)
		{
			// Only the range from first to last is destroyed, because slots from last to end hold
			// no constructed handles.
			DestroyElemHandles(first, *(ElemHandle**)((byte*)p + 8), (std.ElemHandleAllocator*)p);
			delete(*(void**)((byte*)p + 4));
		}
		*(void**)((byte*)p + 4) = null;
		*(void**)((byte*)p + 8) = null;
		*(void**)((byte*)p + 12) = null;
	}
	/// <summary>
	/// Fills _Count raw slots starting at _Ptr with copies of _Val and returns the slot just past
	/// them. For example, a count of 2 returns _Ptr + 48 bytes.
	/// </summary>
	internal static unsafe ElemHandle* ElemHandleVector_Fill(std.ElemHandleVector* p, ElemHandle* _Ptr, uint _Count, ElemHandle* _Val)
	{
		UninitializedFillElemHandles(_Ptr, _Count, _Val, (std.ElemHandleAllocator*)p);
		return (ElemHandle*)((byte*)_Ptr + _Count * 24u);
	}
	/// <summary>
	/// Nothing is copied because the allocator holds no state. The result is p.
	/// </summary>
	internal static unsafe std.ElemHandleAllocator* ElemHandleAllocator_CopyConstruct(std.ElemHandleAllocator* p, std.ElemHandleAllocator* other)
	{
		return p;
	}
	internal static unsafe bool RegionLinkVector_Buy(std.RegionLinkVector* p, uint _Capacity)
	{
		*(void**)((byte*)p + 4) = null;
		*(void**)((byte*)p + 8) = null;
		*(void**)((byte*)p + 12) = null;
		if (_Capacity == 0u)
		{
			return false;
		}
		// RegionLinkData pointers are 4 bytes each, which gives the same limit as for element
		// refs.
		if (1073741823u < _Capacity)
		{
			RegionLinkVector_ThrowLengthError();
		}
		RegionLinkData** ptr = AllocateRegionLinks(_Capacity, 0);
		*(RegionLinkData***)((byte*)p + 4) = ptr;
		*(RegionLinkData***)((byte*)p + 8) = ptr;
		*(RegionLinkData***)((byte*)p + 12) = (RegionLinkData**)((byte*)ptr + _Capacity * 4u);
		return true;
	}
	internal static unsafe void RegionLinkVector_Tidy(std.RegionLinkVector* p)
	{
		// Only the block of pointers is freed, and the RegionLinkData objects they point to are
		// not touched here.
		void* first = *(void**)((byte*)p + 4);
		if (first != null)
		{
			delete(first);
		}
		*(void**)((byte*)p + 4) = null;
		*(void**)((byte*)p + 8) = null;
		*(void**)((byte*)p + 12) = null;
	}
	/// <summary>
	/// The range is half-open: a pointer to the first character counts as inside, while chars +
	/// size does not. With size 4, chars + 3 is inside and chars + 4 is not.
	/// </summary>
	internal static unsafe bool WStringBuffer_IsInside(std.WStringBuffer* p, char* _Ptr)
	{
		char* ptr = WStringBuffer_GetChars(p);
		return _Ptr >= ptr && ptr + *(int*)((byte*)p + 20) > _Ptr;
	}
	internal static unsafe void ElemHandleVector_Destroy(std.ElemHandleVector* p, ElemHandle* _First, ElemHandle* _Last)
	{
		DestroyElemHandles(_First, _Last, (std.ElemHandleAllocator*)p);
	}
	/// <summary>
	/// The count is ignored, and the whole block is freed through delete.
	/// </summary>
	internal static unsafe void ElemHandleAllocator_Deallocate(std.ElemHandleAllocator* p, ElemHandle* _Ptr, uint count)
	{
		delete(_Ptr);
	}
	/// <summary>
	/// Calls DestructElemHandle on each 24-byte slot in the half-open range from _First to _Last.
	/// An empty range destroys nothing, and the memory itself is not freed.
	/// </summary>
	internal static unsafe void DestroyElemHandles(ElemHandle* _First, ElemHandle* _Last, std.ElemHandleAllocator* _Al)
	{
		ElemHandle* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				DestructElemHandle(ptr);
				ptr = (ElemHandle*)((byte*)ptr + 24);
			}
			while (ptr != _Last);
		}
	}
	internal static unsafe ElemHandle* ElemHandleVector_UninitializedCopy(std.ElemHandleVector* p, ElemHandle* _First, ElemHandle* _Last, ElemHandle* _Ptr)
	{
		return UninitializedCopyElemHandles(_First, _Last, _Ptr, (std.ElemHandleAllocator*)p);
	}
	/// <summary>
	/// Assigns over handles that are already constructed, unlike ElemHandleVector_Fill, which
	/// copies into raw slots.
	/// </summary>
	internal static unsafe void FillElemHandles(ElemHandle* _First, ElemHandle* _Last, ElemHandle* _Val)
	{
		if (_First != _Last)
		{
			do
			{
				AssignElemHandle(_First, _Val);
				_First = (ElemHandle*)((byte*)_First + 24);
			}
			while (_First != _Last);
		}
	}
	/// <summary>
	/// Copies from the back, decrementing before each step, so a destination that overlaps the tail
	/// of the source still gets every element before it is overwritten. _Dest is one past the
	/// target range. The return value is the first slot written, for example _Dest - 48 for two
	/// elements.
	/// </summary>
	internal static unsafe ElemHandle* CopyElemHandlesBackward(ElemHandle* _First, ElemHandle* _Last, ElemHandle* _Dest, std.random_access_iterator_tag iteratorCategory, std._Nonscalar_ptr_iterator_tag pointerCategory, std._Range_checked_iterator_tag rangeCategory)
	{
		if (_First != _Last)
		{
			do
			{
				_Last = (ElemHandle*)((byte*)_Last - 24);
				_Dest = (ElemHandle*)((byte*)_Dest - 24);
				AssignElemHandle(_Dest, _Last);
			}
			while (_Last != _First);
		}
		return _Dest;
	}
	internal static unsafe void ConstructElemHandleAt(ElemHandle* _Ptr, ElemHandle* _Val)
	{
		void* p = _Ptr;
		ElemHandle* ptr;
		ptr = _Ptr;
		bool flag = false;
		// flag is only set after CopyConstructElemHandle returns. The finally block therefore frees the storage only
		// when construction throws.
		try
		{
			// A null _Ptr skips construction but still sets flag, so nothing is freed.
			if (_Ptr != null)
			{
				CopyConstructElemHandle(_Ptr, _Val);
			}
			flag = true;
		}
		finally
		{
			if (!flag)
			{
				delete(ptr, p);
			}
		}
	}
	internal static unsafe sbyte* WString_ToAnsi(WString* p, sbyte* @out, int maxOutBytes)
	{
		uint maxOutBytes2;
		if (maxOutBytes == 0)
		{
			// When maxOutBytes is 0, the limit is derived from the size at offset 20 as two bytes
			// per character plus two. For example, 5 characters give 12 bytes.
			maxOutBytes2 = (uint)(*(int*)((byte*)p + 20) * 2 + 2);
		}
		else
		{
			maxOutBytes2 = (uint)maxOutBytes;
		}
		char* _Src = WStringBuffer_GetConstChars((std.WStringBuffer*)p);
		return MSWCharToChar(@out, _Src, maxOutBytes2);
	}
	/// <summary>
	/// Both sprite getters return null, so no sprite is offered.
	/// </summary>
	internal static unsafe ISprite* MultiPointHandle_GetSpriteA(MultiPointHandleBase* p)
	{
		return null;
	}
	internal static unsafe ISprite* MultiPointHandle_GetSpriteB(MultiPointHandleBase* p)
	{
		return null;
	}
	/// <summary>
	/// Returns the constant 32768 and leaves newEH as it was.
	/// </summary>
	internal static unsafe int AreaElementHandle_CreateElement(AreaElementHandle* p, EditElemHandle* newEH, bool withParent, DgnModelRef* modelRef)
	{
		return 32768;
	}
	internal static unsafe void bvt(DetailBoxCropDragHandle* p, double shift, int index, bool atEnd)
	{
	}
	/// <summary>
	/// Returns the constant 32768 and leaves newEH as it was.
	/// </summary>
	internal static unsafe int DetailBoxHandle_CreateElement(DetailBoxHandle* p, EditElemHandle* newEH, bool withParent, DgnModelRef* modelRef)
	{
		return 32768;
	}
	/// <summary>
	/// Loads the points from index 0 through the full count, then the rotation, then both heights,
	/// and only then calls CreateSymbolElement to build newEEH. The model ref comes from offset 8 of oldEH, not
	/// from the caller, so the rebuilt element is built against the old element's model.
	/// </summary>
	internal static unsafe int regenerateElement(EditElemHandle* newEEH, DetailCalloutDef* detailDef, ElemHandle* oldEH, bool withParent, _embeddedDPoint3dArray* allPoints, rotMatrix* rMatrix, double topHeight, double bottomHeight)
	{
		int pointCount = jmdlEmbeddedDPoint3dArray_getCount(allPoints);
		_dPoint3d* points = jmdlEmbeddedDPoint3dArray_getPtr(allPoints, 0);
		chl((IDetailingSymbol*)detailDef);
		SetSymbolPoints((IDetailingSymbol*)detailDef, points, 0, pointCount);
		SetSymbolRotation((IDetailingSymbol*)detailDef, rMatrix);
		SetCalloutTopHeight(detailDef, topHeight);
		SetCalloutBottomHeight(detailDef, bottomHeight);
		DgnModelRef* modelRef = *(DgnModelRef**)((byte*)oldEH + 8);
		return CreateSymbolElement((IDetailingSymbol*)detailDef, newEEH, oldEH, modelRef);
	}
	internal static unsafe void bwa(DetailingDragHandle* p)
	{
		DetailingDragHandle_SetInfo(p);
	}
	/// <summary>
	/// Caches the callout's top and bottom heights at offsets 400 and 408. DetailingDragHandle_CreateElement passes exactly these
	/// cached values to regenerateElement, so this has to run first or the rebuild uses stale
	/// heights.
	/// </summary>
	internal static unsafe int DetailingDragHandle_SetInfo(DetailingDragHandle* p)
	{
		*(double*)((byte*)p + 400) = GetCalloutTopHeight(*(DetailCalloutDef**)((byte*)p + 416));
		*(double*)((byte*)p + 408) = GetCalloutBottomHeight(*(DetailCalloutDef**)((byte*)p + 416));
		return setInfo((DetailingHandleBase*)p, *(DetailCalloutDef**)((byte*)p + 416));
	}
	/// <summary>
	/// Reads the callout definition at 416, the old element handle at 212, the point array at 8,
	/// the rotation stored inline at 112 (its address, not a loaded pointer), and the heights
	/// cached by SetInfo. The modelRef argument is not passed on.
	/// </summary>
	internal static unsafe int DetailingDragHandle_CreateElement(DetailingDragHandle* p, EditElemHandle* newEEH, bool withParent, DgnModelRef* modelRef)
	{
		return regenerateElement(newEEH, *(DetailCalloutDef**)((byte*)p + 416), *(ElemHandle**)((byte*)p + 212), withParent, *(_embeddedDPoint3dArray**)((byte*)p + 8), (rotMatrix*)((byte*)p + 112), *(double*)((byte*)p + 400), *(double*)((byte*)p + 408));
	}
	internal static unsafe void bwk(DetailBoxHandle* p)
	{
		cgp((BoxHandle*)p);
	}
	/// <summary>
	/// Returns 0.0 whatever the state of the handle.
	/// </summary>
	internal static unsafe double bvw(DetailBoxHandle* p)
	{
		return 0.0;
	}
	/// <summary>
	/// Passes the int at offset 256 of the handle to cio and returns its result.
	/// </summary>
	internal static unsafe double bvx(DetailBoxHandle* p)
	{
		return cio(*(int*)((byte*)p + 256));
	}
	internal static unsafe void bwm(DetailBoxHandle* p)
	{
		bwl(p);
	}
	internal static unsafe void bwp(DetailBoxCropDragHandle* p)
	{
		cgq((BoxCropDragHandle*)p);
	}
	internal static unsafe void bws(DetailBoxCropDragHandle* p)
	{
		bwq(p);
		bwr(p);
		chz((BoxCropDragHandle*)p);
	}
	/// <summary>
	/// Returns 0.0 whatever the state of the handle.
	/// </summary>
	internal static unsafe double bvu(DetailBoxCropDragHandle* p)
	{
		return 0.0;
	}
	/// <summary>
	/// Same as bvx but reads the int at offset 264 of the crop drag handle.
	/// </summary>
	internal static unsafe double bvv(DetailBoxCropDragHandle* p)
	{
		return cio(*(int*)((byte*)p + 264));
	}
	/// <summary>
	/// True when the first value of the element data equals 16.
	/// </summary>
	internal static unsafe bool bwu(ElemHandle* areaElm)
	{
		return *GetElementData(areaElm) == 16;
	}
	internal static unsafe void bxh(AreaElementHandle* p)
	{
	}
	/// <summary>
	/// The size lives at offset 20, the same field that Append and Reserve read.
	/// </summary>
	internal static unsafe uint WStringBuffer_Size(std.WStringBuffer* p)
	{
		return *(uint*)((byte*)p + 20);
	}
	internal static unsafe char* ScopedString_GetChars(ScopedString* p)
	{
		// A nonzero byte at offset 4 makes this return null without reading the string.
		if (*((byte*)p + 4) != 0)
		{
			return null;
		}

		// The pointer at offset 16 caches the unmanaged copy. It is made once and then returned
		// unchanged, even if the handle's target changes later. StringToHGlobalUni returns zero
		// for a null string, so in that case the cache stays null and conversion is tried again on
		// the next call.
		if (*(void**)((byte*)p + 16) == null)
		{
			string text = GetStringHandleTarget((StringHandle*)((byte*)p + 8));
			System.IntPtr ptr = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(text);
			*(void**)((byte*)p + 16) = ptr.ToPointer();
		}
		return *(char**)((byte*)p + 16);
	}
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe StringHandle* AllocStringHandle(StringHandle* p)
	{
		// The handle starts with a null target. SetStringHandleTarget sets the string later, and FreeStringHandle must free it
		// exactly once.
		System.IntPtr intPtr = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*(void**)p = intPtr.ToPointer();
		return p;
	}
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeStringHandle(StringHandle* p)
	{
		// After Free the stored pointer is nulled. Converting that zero value back to a GCHandle
		// in SetStringHandleTarget or GetStringHandleTarget throws.
		System.IntPtr value = new System.IntPtr(*(void**)p);
		var gchandle = (System.Runtime.InteropServices.GCHandle)(value);
		gchandle.Free();
		*(void**)p = null;
	}
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe StringHandle* SetStringHandleTarget(StringHandle* p, string text)
	{
		// GCHandle.Alloc(object) makes a normal handle, so the string stored here is kept alive
		// until FreeStringHandle runs.
		System.IntPtr value = new System.IntPtr(*(void**)p);
		var gchandle = (System.Runtime.InteropServices.GCHandle)(value);
		gchandle.Target = text;
		return p;
	}
	/// <summary>
	/// Returns null while no target has been set.
	/// </summary>
	internal static unsafe string GetStringHandleTarget(StringHandle* p)
	{
		System.IntPtr value = new System.IntPtr(*(void**)p);
		var gchandle = (System.Runtime.InteropServices.GCHandle)(value);
		return (string)gchandle.Target;
	}
	/// <summary>
	/// Stores flag in the bool at offset 188 of the builder.
	/// </summary>
	internal static unsafe void bya(DrawingTitleBuilder* p, bool flag)
	{
		*(bool*)((byte*)p + 188) = flag;
	}
	/// <summary>
	/// Returns the int stored at offset 4 of the updater.
	/// </summary>
	internal static unsafe int byc(DrawingTitleUpdater* p)
	{
		return *(int*)((byte*)p + 4);
	}
	internal static unsafe MSDocumentMoniker* MSDocumentMonikerPtr_Get(MSDocumentMonikerPtr* p)
	{
		return *(MSDocumentMoniker**)p;
	}
	/// <summary>
	/// Starts the smart pointer as null.
	/// </summary>
	internal static unsafe DetailingSymbolPtr* DetailingSymbolPtr_Construct(DetailingSymbolPtr* p)
	{
		*(void**)p = null;
		return p;
	}
	internal static unsafe IDetailingSymbol* DetailingSymbolPtr_Get(DetailingSymbolPtr* p)
	{
		return *(IDetailingSymbol**)p;
	}
	/// <summary>
	/// Treats the edit handle as an ElemHandle and returns its descriptor, with pool passed
	/// straight through.
	/// </summary>
	internal static unsafe msElementDescr* EditElemHandle_GetElemDescr(EditElemHandle* p, ElemDescrPool** pool)
	{
		return GetElemDescr((ElemHandle*)p, pool);
	}
	internal static unsafe bool HudPopupDialogMarker_AlwaysTrue(IHUDPopupDialogMarkerHandler* p)
	{
		return true;
	}
	internal static unsafe bool HudMarkerClick_AlwaysTrue(IHUDMarkerClickHandler* p, ElemHandle* el, DisplayPath* path)
	{
		return true;
	}
	internal static unsafe bool HudMarkerClick_AlwaysFalse(IHUDMarkerClickHandler* p, ElemHandle* el)
	{
		return false;
	}
	/// <summary>
	/// Passes the int at offset 4 of the marker, along with the settings, to cjx.
	/// </summary>
	internal static unsafe bool bym(IHUDMarker* p, DynamicViewSettings* dynamicViewSettings)
	{
		return cjx(*(int*)((byte*)p + 4), dynamicViewSettings);
	}
	internal static unsafe ISprite* HudMarker_GetSprite(IHUDMarker* p, uint size, bool hilite)
	{
		return null;
	}
	/// <summary>
	/// Returns false even when other is the same marker as p.
	/// </summary>
	internal static unsafe bool HudMarker_Equals(IHUDMarker* p, IHUDMarker* other)
	{
		return false;
	}
	internal static unsafe IEnumerateAvailableHandlers* EnumerateAvailableHandlers_Self(IEnumerateAvailableHandlers* p)
	{
		return p;
	}
	internal static unsafe IHUDMarkerEventHandler* HudMarkerEventHandler_Self(IHUDMarkerEventHandler* p)
	{
		return p;
	}
	/// <summary>
	/// Looks up the handler with default missing-handler permissions and returns it as a view clip
	/// element.
	/// </summary>
	internal static unsafe IViewClipElement* ElemHandle_GetViewClipElement(ElemHandle* p)
	{
		return AsViewClipElement(GetElemHandler(p, default(MissingHandlerPermissions)));
	}
	/// <summary>
	/// A segment is a point at offset 0 followed by a direction at offset 24, which is three 8-byte
	/// doubles further on. Two segments are equal only when both the points and the vectors match.
	/// </summary>
	internal static unsafe bool CutPlaneSegment_Equals(CutPlaneSegment* p, CutPlaneSegment* other)
	{
		return PointsEqual((_dPoint3d*)p, (_dPoint3d*)other) != 0 && VectorsEqual((_dVec3d*)((byte*)p + 24), (_dVec3d*)((byte*)other + 24)) != 0;
	}
	/// <summary>
	/// Each segment is passed as a plane built from its point and its vector at offset 24. The
	/// result is true when bsiGeom_planePlaneIntersection returns nonzero, with the line written to
	/// intersectStart and intersectDirection.
	/// </summary>
	internal static unsafe bool CutPlaneSegment_Intersect(CutPlaneSegment* p, _dPoint3d* intersectStart, _dVec3d* intersectDirection, CutPlaneSegment* other)
	{
		return bsiGeom_planePlaneIntersection(intersectStart, (_dPoint3d*)intersectDirection, (_dPoint3d*)p, (_dPoint3d*)((byte*)p + 24), (_dPoint3d*)other, (_dPoint3d*)((byte*)other + 24)) != 0;
	}
}

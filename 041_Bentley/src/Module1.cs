/*
 * Supports a detailing-symbol tool module with several groups of helpers. One group owns a single
 * module-level drawing seed list: RecreateSeedList frees any existing list before allocating and
 * initializing a new 16-byte block, and ReleaseSeedList frees it and sets it to null. Another
 * group keeps tool-settings dialog items in step with the active command, the model and the chosen
 * seed row. A small wide-string implementation stores its size at offset 20 and its capacity at
 * offset 24; the characters sit inline at offset 4 while capacity is below 8, and otherwise offset
 * 4 holds a heap pointer. Element-handle helpers initialize, replace, copy and release handles,
 * and the remaining tool callbacks mostly return defaults.
 */
using System;
using System.Runtime.InteropServices;
using Bentley;
using Bentley.Memory;
using Bentley.Ustn;
using Bentley.Ustn.Element;
using std;

internal partial class Module1
{
	/// <summary>
	/// Adds one drawing seed for viewType and seedDim to the block, treated as a DrawingSeedList,
	/// and returns the same pointer so RecreateSeedList can store it.
	/// </summary>
	internal unsafe static DetailingSymbolDrawingSeedList* InitSeedList(DetailingSymbolDrawingSeedList* p, WString* viewType, DrawingSeedDim seedDim)
	{
		AddDrawingSeed((DrawingSeedList*)p, viewType, seedDim);
		return p;
	}

	/// <summary>
	/// Returns the module field, which is null before RecreateSeedList succeeds and after
	/// ReleaseSeedList.
	/// </summary>
	internal unsafe static DetailingSymbolDrawingSeedList* GetSeedList()
	{
		return seedList;
	}

	internal unsafe static drawingTitleData* ClearTitleData(drawingTitleData* p)
	{
		// Treats the start of the title data as a WString and passes it to WStringCopy.
		WStringCopy((WString*)p);
		return p;
	}

	internal unsafe static ViewHeightInfo* ClearHeightTitle(ViewHeightInfo* p)
	{
		// Offset 16 is where this struct's title string is handled as a WString, and
		// ResetHeightTitle uses the same offset.
		WStringCopy((WString*)((IntPtr)p + 16));
		return p;
	}

	internal unsafe static void ResetHeightTitle(ViewHeightInfo* p)
	{
		// ClearString drops any heap buffer and leaves the string empty in its inline state.
		ClearString((WString*)((IntPtr)p + 16));
	}

	internal unsafe static void SetToggleState(int toggleID, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		// Only toggle ids 2 and 3 queue a command, and any other id is ignored. Id 2 uses the
		// synchronous queue and id 3 the plain queue, and the value picks one of two command
		// numbers.
		if (toggleID == 2)
		{
			if (value)
			{
				mdlDialog_cmdNumSyncQueueExt(1, 67174656, null, 1, 1);
			}
			else
			{
				mdlDialog_cmdNumSyncQueueExt(1, 67174912, null, 1, 1);
			}
		}
		else if (toggleID == 3)
		{
			if (value)
			{
				mdlDialog_cmdNumQueueExt(1, 67502336, null, 1, 1);
			}
			else
			{
				mdlDialog_cmdNumQueueExt(1, 67502592, null, 1, 1);
			}
		}
	}

	internal unsafe static void activateStyleForSymbolType(ElementTemplate* style, SymbolType symbolType)
	{
		// Maps the symbol type to a style type, whose integer value becomes the template item
		// index. The item returned is not kept.
		DetailSymbolStyleTypes en = GetDetailingSymbolStyleType(symbolType);
		GetElementTemplateItem(style, (int)en);
	}

	internal unsafe static void RecreateSeedList(WString* viewType, DrawingSeedDim seedDim)
	{
		// The old list's buffers are freed before its block is deleted, because delete releases
		// only the 16-byte block.
		if (seedList != null)
		{
			DetailingSymbolDrawingSeedList* p = seedList;
			FreeSeedList(seedList);
			delete(p);
		}
		// Allocation may yield null, in which case seedList ends up null rather than keeping the
		// old, already freed pointer.
		DetailingSymbolDrawingSeedList* block = (DetailingSymbolDrawingSeedList*)@new(16u);
		bool flag = false;
		DetailingSymbolDrawingSeedList* newSeedList;
		try
		{
			if (block != null)
			{
				newSeedList = InitSeedList(block, viewType, seedDim);
			}
			else
			{
				newSeedList = null;
			}
			flag = true;
		}
		finally
		{
			// The flag is set only after InitSeedList returns, so the block is deleted only when
			// initialization throws.
			if (!flag)
			{
				delete(block);
			}
		}
		seedList = newSeedList;
	}

	internal unsafe static void FreeSeedList(DetailingSymbolDrawingSeedList* p)
	{
		// Frees only the list's internal buffer. Callers must still delete the block itself.
		FreeStringBuffer((StringBuffer*)p);
	}

	internal unsafe static void ReleaseSeedList()
	{
		if (seedList != null)
		{
			DetailingSymbolDrawingSeedList* ptr = seedList;
			FreeSeedList(seedList);
			delete(ptr);
			// Clearing the field makes later GetSeedList calls report no list and makes a repeated
			// call do nothing.
			seedList = null;
		}
	}

	internal unsafe static listModel* GetSeedListModel()
	{
		// Looks up the combo box with id 2 in the tool settings. The result is null when that item
		// is not present, for example when other tool settings are shown.
		rawitemhdr* itemPtr = mdlDialog_rItemBaseGetByTypeAndId(mdlDialog_getToolSettings(), 1668104824, 2, 0, 0);
		if (itemPtr == null)
		{
			return null;
		}
		return mdlDialog_comboBoxGetListModelP(itemPtr);
	}

	internal unsafe static int FindSeedIndex(DetailingSymbolDrawingSeedList* p, listModel* listModel)
	{
		char* seedName = GetSeedName(p);
		if (seedName != null)
		{
			char* nameEnd = seedName;
			// Measures the seed name by scanning to its terminator, so a null or empty name yields
			// -1 without searching the list model.
			while (*nameEnd != '\0')
			{
				nameEnd++;
			}
			uint nameLength = (uint)(nameEnd - seedName);
			if (0u != nameLength)
			{
				return FindDrawingSeed((DrawingSeedList*)p, listModel, seedName);
			}
		}
		return -1;
	}

	internal unsafe static DrawingSeedDescriptor* FindSeedDescriptor(DetailingSymbolDrawingSeedList* p)
	{
		// Uses the same null and empty-name checks as FindSeedIndex and additionally returns null
		// when the combo box list model cannot be found.
		char* seedName = GetSeedName(p);
		if (seedName != null)
		{
			char* nameEnd = seedName;
			while (*nameEnd != '\0')
			{
				nameEnd++;
			}
			uint nameLength = (uint)(nameEnd - seedName);
			if (0u != nameLength)
			{
				listModel* seedListModel = GetSeedListModel();
				if (seedListModel == null)
				{
					return null;
				}
				return CreateDrawingSeedDescriptor((DrawingSeedList*)p, seedName, seedListModel);
			}
		}
		return null;
	}

	internal unsafe static void ClearViewType(ViewTypeFromSymbolTypeMapper* p)
	{
		// The view type string sits at offset 4 of the mapper.
		ClearString((WString*)((IntPtr)p + 4));
	}

	internal unsafe static void synchToolSettingsDialog()
	{
		// Items are re-synchronized only when the dialog with id -79 exists and the tool-settings
		// command number is one of the six listed values. In every other case nothing happens.
		guidialog* dialogPtr = mdlDialog_find(-79, 0);
		if (dialogPtr != null)
		{
			uint cmdNum = mdlDialog_getToolSettingsCmdNumber();
			if (cmdNum == 16842752u || cmdNum == 16908288u || cmdNum == 16973824u || cmdNum == 17039360u || cmdNum == 17104896u || cmdNum == 17170432u)
			{
				mdlDialog_itemsSynch(dialogPtr);
			}
		}
	}

	internal unsafe static void synchStyleCommand(sbyte* unparsed)
	{
		// The unparsed command text is not read.
		synchToolSettingsDialog();
	}

	internal unsafe static void OnModelChanged(DgnModelRef* modelRef, int changeTypeIdIn)
	{
		// Resynchronizes only for a non-null model reference that reports read-only and only for
		// change types 4 or 5.
		if (modelRef != null && ModelRefIsReadOnly(modelRef))
		{
			if (4 == changeTypeIdIn || 5 == changeTypeIdIn)
			{
				synchToolSettingsDialog();
			}
		}
	}

	internal unsafe static void synchToolSettingForDrawingSeed(int rowIndex)
	{
		guidialog* toolSettings = mdlDialog_getToolSettings();
		dialogitem* comboBoxItem = mdlDialog_itemGetByTypeAndId(toolSettings, 1668104824, 1, 0);
		dialogitem* textItem = mdlDialog_itemGetByTypeAndId(toolSettings, 1683257460, 6, 0);
		dialogitem* toggleButtonItem = mdlDialog_itemGetByTypeAndId(toolSettings, 1950512238, 2, 0);
		// A row index of zero or below shows the combo box and hides the text item. In that case
		// the toggle is forced off and disabled only when no cache is available; otherwise it is
		// left as it is.
		if (rowIndex <= 0)
		{
			// Offset 52 of a dialog item holds the id passed to the show, hide and enable calls,
			// and offset 4 holds the id passed to SetToggleState.
			mdlDialog_rItemHide(*(int*)((IntPtr)textItem + 52), 0);
			mdlDialog_rItemShow(*(int*)((IntPtr)comboBoxItem + 52));
			if (!IsCacheAvailable())
			{
				SetToggleState(*(int*)((IntPtr)toggleButtonItem + 4), false);
				mdlDialog_rItemEnabledStateSet(*(int*)((IntPtr)toggleButtonItem + 52), 0, 0);
			}
		}
		else
		{
			mdlDialog_rItemHide(*(int*)((IntPtr)comboBoxItem + 52), 0);
			mdlDialog_rItemShow(*(int*)((IntPtr)textItem + 52));
			DgnFile* dgnFileObj = mdlModelRef_getDgnFile(mdlModelRef_getActive());
			// For a positive row, an overlay active file forces the toggle off and disables it,
			// while any other file turns it on and enables it.
			if (1 == dgnFileObj_isOverlay(dgnFileObj))
			{
				SetToggleState(*(int*)((IntPtr)toggleButtonItem + 4), false);
				mdlDialog_rItemEnabledStateSet(*(int*)((IntPtr)toggleButtonItem + 52), 0, 0);
			}
			else
			{
				SetToggleState(*(int*)((IntPtr)toggleButtonItem + 4), true);
				mdlDialog_rItemEnabledStateSet(*(int*)((IntPtr)toggleButtonItem + 52), 1, 0);
			}
		}
	}

	internal static int ApplyStyleCommand()
	{
		// Registers the tools and always reports 0.
		registerTools();
		return 0;
	}

	internal unsafe static void UpdateTitle(DrawingTitleUpdater* p)
	{
		// Frees the title info buffer at offset 8 of the updater.
		FreeBuffer((TitleInfoBuffer*)((IntPtr)p + 8));
	}

	internal unsafe static void cropAllSides(VolumeDef* volDef)
	{
		// The value 63 sets the six lowest flag bits in a single call.
		SetVolumeDefFlags(volDef, 63u);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool isSheetOrDrawingModel(DgnModelRef* modelRef)
	{
		// Reads the extended model type up to twice. The second read happens only when the first
		// is not Sheet.
		return dgnModelTypeExtended.Sheet == mdlModelRef_getExtendedModelType(modelRef) || dgnModelTypeExtended.Drawing == mdlModelRef_getExtendedModelType(modelRef);
	}

	internal unsafe static WideString* AssignString(WideString* p, WideString* _Right)
	{
		// Writing capacity 7 and size 0 puts p into the empty inline state without reading its old
		// contents, so p is handled like freshly constructed storage before the copy.
		AssignAllocator((MemoryBlock*)p, (MemoryBlock*)_Right);
		*(int*)((IntPtr)p + 24) = 7;
		SetSize(p, 0u);
		AssignRange(p, _Right, 0u, uint.MaxValue);
		return p;
	}

	internal unsafe static WideString* AssignFrom(WideString* p, WideString* _Right)
	{
		// A count of uint.MaxValue is clamped to the source length, so the whole of _Right is
		// copied.
		return AssignRange(p, _Right, 0u, uint.MaxValue);
	}

	internal unsafe static WideString* Append(WideString* p, WideString* _Right)
	{
		return AppendRange(p, _Right, 0u, uint.MaxValue);
	}

	internal unsafe static char* GetData(WideString* p)
	{
		return GetBuffer(p);
	}

	/// <summary>
	/// Treats the vector as 4-byte elements with begin at offset 4 and end at offset 8. A null
	/// begin gives 0; otherwise the count is (end - begin) &gt;&gt; 2, so begin 0x1000 and end
	/// 0x1010 give 4.
	/// </summary>
	internal unsafe static uint GetSize(PointerVector* p)
	{
		uint first = (uint)(*(int*)((IntPtr)p + 4));
		int count;
		if (first == 0u)
		{
			count = 0;
		}
		else
		{
			count = *(int*)((IntPtr)p + 8) - (int)first >> 2;
		}
		return (uint)count;
	}

	internal unsafe static WideString* AppendRange(WideString* p, WideString* _Right, uint _Roff, uint _Count)
	{
		// An offset past the source size throws, while an offset equal to the size leaves nothing
		// to append.
		if ((uint)(*(int*)((IntPtr)_Right + 20)) < _Roff)
		{
			ThrowStringOutOfRange();
		}
		uint charCount = (uint)(*(int*)((IntPtr)_Right + 20)) - _Roff;
		if (charCount < _Count)
		{
			_Count = charCount;
		}
		uint size = (uint)(*(int*)((IntPtr)p + 20));
		// Throws when the combined size would reach uint.MaxValue or wrap around. For example,
		// size 3 plus a clamped count of 4 gives a new size of 7.
		if (uint.MaxValue - size <= _Count || size + _Count < size)
		{
			ThrowStringLengthError();
		}
		if (0u < _Count)
		{
			charCount = (uint)(*(int*)((IntPtr)p + 20)) + _Count;
			// Reserve grows the buffer while keeping the existing characters, and the new
			// characters are then copied after them. The bound passed is the room left between the
			// current size and the capacity.
			if (Reserve(p, charCount, false))
			{
				uint currentSize = (uint)(*(int*)((IntPtr)p + 20));
				MoveRangeChars(GetBufferPointer(p) + currentSize, (uint)(*(int*)((IntPtr)p + 24)) - currentSize, GetBuffer(_Right) + _Roff, _Count);
				SetSize(p, charCount);
			}
		}
		return p;
	}

	internal unsafe static WideString* AssignRange(WideString* p, WideString* _Right, uint _Roff, uint _Count)
	{
		if ((uint)(*(int*)((IntPtr)_Right + 20)) < _Roff)
		{
			ThrowStringOutOfRange();
		}
		// The count is clamped to the characters available after _Roff. For example, a size of 10
		// with _Roff 2 and _Count 5 copies 5 characters.
		uint copyCount = (uint)(*(int*)((IntPtr)_Right + 20)) - _Roff;
		if (_Count < copyCount)
		{
			copyCount = _Count;
		}
		// When assigning a string to itself, the tail after offset plus count is erased first and
		// then the leading _Roff characters. Tracing size 10, _Roff 2, _Count 5 leaves the 5
		// characters that were at positions 2 to 6.
		if (p == _Right)
		{
			EraseRange(p, copyCount + _Roff, uint.MaxValue);
			EraseRange(p, 0u, _Roff);
		}
		else if (Reserve(p, copyCount, false))
		{
			MoveRangeChars(GetBufferPointer(p), (uint)(*(int*)((IntPtr)p + 24)), GetBuffer(_Right) + _Roff, copyCount);
			SetSize(p, copyCount);
		}
		return p;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool Reserve(WideString* p, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim)
	{
		// Throws above GetCapacity, which is 2147483646 here. Growing beyond the current capacity
		// keeps the current size's characters.
		if (GetCapacity(p) < _Newsize)
		{
			ThrowStringLengthError();
		}
		if ((uint)(*(int*)((IntPtr)p + 24)) < _Newsize)
		{
			Grow(p, _Newsize, (uint)(*(int*)((IntPtr)p + 20)));
		}
		else if (_Trim && _Newsize < 8u)
		{
			uint newSize;
			uint mysize = (uint)(*(int*)((IntPtr)p + 20));
			if (_Newsize < mysize)
			{
				newSize = _Newsize;
			}
			else
			{
				newSize = mysize;
			}
			SetSizeAndTrim(p, true, newSize);
		}
		else if (_Newsize == 0u)
		{
			SetSize(p, 0u);
		}
		// Callers copy only when this returns true, that is, when the requested size is nonzero.
		return 0u < _Newsize;
	}

	internal unsafe static void SetSizeAndTrim(WideString* p, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
	{
		// The heap pointer is read from offset 4 before the inline copy overwrites that same
		// location. _Newsize must fit in the 8-character inline area, and the heap block is freed
		// as capacity + 1 characters.
		if (_Built && 8u <= (uint)(*(int*)((IntPtr)p + 24)))
		{
			char* localBuffer = (char*)((IntPtr)p + 4);
			char* heapBuffer = (char*)(*(int*)localBuffer);
			if (0u < _Newsize)
			{
				MoveRangeChars(localBuffer, 8u, heapBuffer, _Newsize);
			}
			FreeBuffer((MemoryBlock*)p, heapBuffer, (uint)(*(int*)((IntPtr)p + 24) + 1));
		}
		*(int*)((IntPtr)p + 24) = 7;
		SetSize(p, _Newsize);
	}

	internal unsafe static char* GetBuffer(WideString* p)
	{
		IntPtr value;
		// A capacity of 8 or more means offset 4 holds a heap pointer; otherwise the characters
		// themselves start at offset 4.
		if (8u <= (uint)(*(int*)((IntPtr)p + 24)))
		{
			value = (IntPtr)(*(int*)((IntPtr)p + 4));
		}
		else
		{
			value = (IntPtr)p + 4;
		}
		return (char*)value.ToPointer();
	}

	internal unsafe static WideString* EraseRange(WideString* p, uint _Off, uint _Count)
	{
		if ((uint)(*(int*)((IntPtr)p + 20)) < _Off)
		{
			ThrowStringOutOfRange();
		}
		// Clamps the count to the characters after _Off and shifts the tail left over the gap.
		// With size 10, offset 2 and count 3, the 5 characters from position 5 move to position 2
		// and the size becomes 7.
		uint remaining = (uint)(*(int*)((IntPtr)p + 20)) - _Off;
		if (remaining < _Count)
		{
			_Count = remaining;
		}
		if (0u < _Count)
		{
			MoveRange(GetBufferPointer(p) + _Off, (uint)(*(int*)((IntPtr)p + 24)) - _Off, GetBufferPointer(p) + (_Off + _Count), remaining - _Count);
			SetSize(p, (uint)(*(int*)((IntPtr)p + 20)) - _Count);
		}
		return p;
	}

	internal unsafe static uint GetCapacity(WideString* p)
	{
		uint maxSize = GetMaxSize((MemoryBlock*)p);
		int value;
		// Reserves one slot for the terminator and never goes below 1. With GetMaxSize fixed at
		// 2147483647, this gives 2147483646.
		if (maxSize <= 1u)
		{
			value = 1;
		}
		else
		{
			value = (int)maxSize - 1;
		}
		return (uint)value;
	}

	internal unsafe static char* GetBufferPointer(WideString* p)
	{
		IntPtr value;
		if (8u <= (uint)(*(int*)((IntPtr)p + 24)))
		{
			value = (IntPtr)(*(int*)((IntPtr)p + 4));
		}
		else
		{
			value = (IntPtr)p + 4;
		}
		return (char*)value.ToPointer();
	}

	/// <summary>
	/// EraseRange calls this with source and destination inside the same buffer.
	/// </summary>
	internal unsafe static char* MoveRange(char* _First1, uint _Size, char* _First2, uint _Count)
	{
		return MoveWideChars(_First1, _Size, _First2, _Count);
	}

	internal unsafe static ElemHandlerId* SetHandlerId(ElemHandlerId* p, ushort major, ushort minor)
	{
		*(int*)p = major << 16 | minor;
		return p;
	}

	internal unsafe static void ClearString(WString* p)
	{
		SetSizeAndTrim((WideString*)p, true, 0u);
	}

	internal unsafe static void FreeElementDescr(ElemHandle* p)
	{
		// The descriptor pointer sits at offset 12 and the ownership flag at offset 21. The
		// descriptor chain is freed only when owned, but the pointer is cleared in either case.
		msElementDescr** ptr = (msElementDescr**)((IntPtr)p + 12);
		if (*ptr != null)
		{
			if (*(byte*)((IntPtr)p + 21) != 0)
			{
				mdlElmdscr_freeAll(ptr);
				*(sbyte*)((IntPtr)p + 21) = 0;
			}
			*(int*)ptr = 0;
		}
	}

	internal unsafe static void ResetHandle(ElemHandle* p)
	{
		FreeElementDescr(p);
		// A nonzero value at offset 4 is released before ClearHandle empties the remaining fields.
		if (*(int*)((IntPtr)p + 4) != 0)
		{
			ReleaseElemHandle(p);
		}
		ClearHandle(p);
	}

	internal unsafe static void SetHandle(ElemHandle* p, IElementRef* elRef, DgnModelRef* modelRef)
	{
		// Releases whatever the handle held before storing the new reference and model. The byte
		// at offset 20 becomes 1 exactly when elRef is non-null.
		FreeElementDescr(p);
		if (*(int*)((IntPtr)p + 4) != 0)
		{
			ReleaseElemHandle(p);
		}
		*(int*)p = (int)elRef;
		*(int*)((IntPtr)p + 8) = (int)modelRef;
		int value;
		if (elRef != null)
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		sbyte isUnmodified = (sbyte)value;
		*(sbyte*)((IntPtr)p + 20) = isUnmodified;
	}

	/// <summary>
	/// Writes every field without reading or freeing previous contents, so it suits only
	/// uninitialized storage. Use SetHandle or ResetHandle for a live handle.
	/// </summary>
	internal unsafe static void InitHandle(ElemHandle* p, IElementRef* elRef, DgnModelRef* modelRef)
	{
		*(int*)p = (int)elRef;
		*(int*)((IntPtr)p + 4) = 0;
		*(int*)((IntPtr)p + 8) = (int)modelRef;
		*(int*)((IntPtr)p + 12) = 0;
		int value;
		if (elRef != null)
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		sbyte b = (sbyte)value;
		*(sbyte*)((IntPtr)p + 20) = b;
		*(sbyte*)((IntPtr)p + 21) = 0;
		*(int*)((IntPtr)p + 16) = 0;
	}

	internal unsafe static ElemHandle* InitEmptyHandle(ElemHandle* p)
	{
		InitHandle(p, null, null);
		return p;
	}

	internal unsafe static void DisposeHandle(ElemHandle* p)
	{
		ResetHandle(p);
	}

	internal unsafe static ElemHandle* CopyHandle(ElemHandle* p, ElemHandle* from)
	{
		CopyConstructHandle(p, from);
		return p;
	}

	/// <summary>
	/// The self-check prevents ResetHandle from destroying the source before it is copied.
	/// </summary>
	internal unsafe static ElemHandle* AssignHandle(ElemHandle* p, ElemHandle* from)
	{
		if (p == from)
		{
			return p;
		}
		ResetHandle(p);
		return CopyConstructHandle(p, from);
	}

	internal unsafe static IElementRef* GetElementRef(ElemHandle* p)
	{
		return (IElementRef*)(*(int*)p);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsValid(ElemHandle* p)
	{
		int result;
		if (0 == *(int*)p && 0 == *(int*)((IntPtr)p + 12))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte)result != 0;
	}

	internal unsafe static EditElemHandle* InitEditHandle(EditElemHandle* p)
	{
		// An edit handle starts with the ElemHandle layout, so the plain handle initializer is
		// reused.
		InitHandle((ElemHandle*)((void*)p), null, null);
		return p;
	}

	internal unsafe static EditElemHandle* InitEditHandleFromRef(EditElemHandle* p, IElementRef* elRef, DgnModelRef* modelRef)
	{
		InitHandle((ElemHandle*)((void*)p), elRef, modelRef);
		return p;
	}

	internal unsafe static void SetDescriptor(EditElemHandle* p, msElementDescr* elDscr, [MarshalAs(UnmanagedType.U1)] bool owned, [MarshalAs(UnmanagedType.U1)] bool isUnmodified)
	{
		// The owned flag determines whether FreeElementDescr later frees the descriptor chain.
		SetElemHandleDescr((ElemHandle*)((void*)p), elDscr, owned, isUnmodified);
	}

	internal unsafe static void DisposeEditHandle(EditElemHandle* p)
	{
		ResetHandle((ElemHandle*)((void*)p));
	}

	/// <summary>
	/// These default tool hooks allow installation and otherwise do nothing. Each event hook
	/// returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AllowInstall(MstnTool* p)
	{
		return true;
	}

	internal unsafe static void OnCleanup(MstnTool* p)
	{
	}

	internal unsafe static void OnReset(MstnTool* p)
	{
	}

	internal unsafe static void OnSetup(MstnTool* p, Viewport* vp)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnDataButton(MstnTool* p, MstnButtonEvent* ev)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnResetButton(MstnTool* p, MstnButtonEvent* ev)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnMotion(MstnTool* p, MstnButtonEvent* ev)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnKeyTransition(MstnTool* p, [MarshalAs(UnmanagedType.U1)] bool wentDown, int key)
	{
		return false;
	}

	internal unsafe static void OnViewChanged(MstnViewTool* p, int oldViewIndex, int newViewIndex)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnViewElement(MstnViewTool* p, Viewport* viewport, inputq_element* newDynamicElmRef)
	{
		return false;
	}

	internal unsafe static WString* AssignWString(WString* p, WString* t)
	{
		AssignString((WideString*)p, (WideString*)t);
		return p;
	}

	/// <summary>
	/// Always returns 0 and leaves newEH untouched.
	/// </summary>
	internal unsafe static int GetRotateResult(RotateViewTool* p, EditElemHandle* newEH)
	{
		return 0;
	}

	internal unsafe static detailingSymbolEdit* InitSymbolEdit(detailingSymbolEdit* p)
	{
		InitEditHandle((EditElemHandle*)p);
		return p;
	}

	internal unsafe static void DisposeSymbolEdit(detailingSymbolEdit* p)
	{
		ResetHandle((ElemHandle*)p);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnGapDataButton(CreateGapTool* p, MstnButtonEvent* ev, [MarshalAs(UnmanagedType.U1)] bool isDynamics)
	{
		// While the byte at offset 304 is zero, data points are not processed. Otherwise the event
		// is passed on as a point.
		if (*(sbyte*)((IntPtr)p + 304) == 0)
		{
			return false;
		}
		return ProcessGapPoint(p, (_dPoint3d*)ev);
	}

	internal unsafe static int CreateStepElement(CreateStepTool* p, EditElemHandle* newEH, ElemHandle* oldEH, [MarshalAs(UnmanagedType.U1)] bool withParent, DgnModelRef* modelRef)
	{
		// Reads the count and first point of the array referenced at offset 340 before the symbol
		// at offset 416 is released. The symbol's origin is then set from all the points, and the
		// result of the attach call is returned.
		int count = jmdlEmbeddedDPoint3dArray_getCount((EmbeddedDPoint3dArray*)(*(int*)((IntPtr)p + 340)));
		_dPoint3d* points = jmdlEmbeddedDPoint3dArray_getPtr((EmbeddedDPoint3dArray*)(*(int*)((IntPtr)p + 340)), 0);
		ReleaseDetailingSymbol((IDetailingSymbol*)(*(int*)((IntPtr)p + 416)));
		SetDetailingSymbolOrigin((IDetailingSymbol*)(*(int*)((IntPtr)p + 416)), points, 0, count);
		return AttachDetailingSymbol((IDetailingSymbol*)(*(int*)((IntPtr)p + 416)), newEH, oldEH, modelRef);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnOpenSavedViewDataButton(OpenSavedViewFromMarkerTool* p, MstnButtonEvent* ev)
	{
		// The handle at offset 88 holds the located marker. Once it is valid, a data point opens
		// from that marker; until then it locates one.
		if (IsValid((ElemHandle*)((IntPtr)p + 88)))
		{
			return OpenFromLocatedMarker(p, ev);
		}
		return LocateMarker(p, ev);
	}

	internal unsafe static void detailingSymbol_openSavedViewFromSelectedMarker(EditElemHandle* markerEH)
	{
		// Opens the saved view, resets the handle, and then zeroes the reference at offset 0 and
		// the pointer at offset 8.
		openFromSelectedMarker(markerEH, true);
		ResetHandle((ElemHandle*)((void*)markerEH));
		*(IntPtr*)((void*)markerEH) = IntPtr.Zero;
		*(IntPtr*)((IntPtr)markerEH + 8) = IntPtr.Zero;
	}

	internal unsafe static void detailingSymbol_openDrawingFromSelectedMarker(EditElemHandle* markerEH)
	{
		// Same sequence as for the saved view, but false opens the drawing instead.
		openFromSelectedMarker(markerEH, false);
		ResetHandle((ElemHandle*)((void*)markerEH));
		*(IntPtr*)((void*)markerEH) = IntPtr.Zero;
		*(IntPtr*)((IntPtr)markerEH + 8) = IntPtr.Zero;
	}

	internal unsafe static int GetAddViewResult(AddViewTool* p, EditElemHandle* newEH)
	{
		return 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnAddViewDataButton(AddViewTool* p, MstnButtonEvent* ev, [MarshalAs(UnmanagedType.U1)] bool isDynamics)
	{
		return ProcessAddViewPoint(p, (_dPoint3d*)ev);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnAddViewResetButton(AddViewTool* p, MstnButtonEvent* ev)
	{
		// A nonzero byte at offset 284 means an add-view operation must be ended. The default
		// command always starts, and true is returned.
		if (*(sbyte*)((IntPtr)p + 284) != 0)
		{
			EndAddView(p);
		}
		mdlState_startDefaultCommand();
		return true;
	}

	internal unsafe static void OnDeleteViewStart(DeleteViewTool* p)
	{
		// Clears the element-set tool state before the delete-view tool begins.
		ResetElementSetTool((MstnElementSetTool*)p);
	}

	internal unsafe static int GetDeleteViewResult(DeleteViewTool* p, EditElemHandle* delEH)
	{
		return 0;
	}

	internal unsafe static void OnDeleteViewInstall(DeleteViewTool* p)
	{
		// Turns off AccuSnap locate, turns on snapping and AccuDraw, and prints a prompt from
		// resources.
		mdlAccuSnap_enableLocate(0);
		mdlAccuSnap_enableSnap(1);
		mdlAccuDraw_setEnabledState(1);
		mdlOutput_rscPrintf(2, 0U, 2, 23);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OnRotateViewDataButton(RotateViewTool* p, MstnButtonEvent* ev, [MarshalAs(UnmanagedType.U1)] bool isDynamics)
	{
		return ProcessRotatePoint(p, (_dPoint3d*)ev);
	}

	internal unsafe static ElemAgendaEntry* GetFirstAgendaEntry(AgendaStorage* p)
	{
		int value;
		// Returns null for an empty agenda; otherwise it returns the begin pointer at offset 4.
		if (GetElementCount((EntryVector*)p) == 0u)
		{
			value = 0;
		}
		else
		{
			value = *(int*)((IntPtr)p + 4);
		}
		return (ElemAgendaEntry*)value;
	}

	internal unsafe static INamedView* GetNamedView(ScopedRef* p)
	{
		return (INamedView*)(*(int*)p);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEmpty(RefHolder* p)
	{
		int result;
		// Reports empty when the pointer at offset 0 is zero.
		if (0 == *(int*)p)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return 0 == (byte)result;
	}

	internal unsafe static MemoryBlock* AssignAllocator(MemoryBlock* p, MemoryBlock* t)
	{
		// Returns p unchanged because this allocator keeps no state to copy.
		return p;
	}

	internal unsafe static uint GetElementCount(EntryVector* p)
	{
		uint first = (uint)(*(int*)((IntPtr)p + 4));
		int result;
		if (first == 0u)
		{
			result = 0;
		}
		else
		{
			// Entries are 24 bytes, so a span of 48 bytes from begin to end gives 2.
			result = (*(int*)((IntPtr)p + 8) - (int)first) / 24;
		}
		return (uint)result;
	}

	internal unsafe static void FreeBuffer(MemoryBlock* p, char* _Ptr, uint __unnamed001)
	{
		// The element count is ignored because memutil_free needs only the pointer.
		memutil_free(_Ptr);
	}

	internal unsafe static char* AllocateBuffer(MemoryBlock* p, uint _Count)
	{
		// Allocates two bytes per character, so 10 characters request 20 bytes.
		return (char*)memutil_malloc(_Count << 1, 1299005804);
	}

	internal unsafe static uint GetMaxSize(MemoryBlock* p)
	{
		// This fixed maximum is what sets GetCapacity to 2147483646.
		return 2147483647u;
	}

	internal unsafe static char* MoveRangeChars(char* _First1, uint _Size, char* _First2, uint _Count)
	{
		return CopyWideChars(_First1, _Size, _First2, _Count);
	}

	internal static void symbol_createStandardStyle([MarshalAs(UnmanagedType.U1)] bool createStyle)
	{
		// Builds a style creator with the given flag and runs Create.
		new DetailingStyleCreator(createStyle).Create();
	}

	internal static void symbol_createStyleCommand()
	{
		// The command entry always asks for the style to be created.
		symbol_createStandardStyle(true);
	}
}

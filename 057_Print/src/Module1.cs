/*
 * Manages raw native memory for the printer configuration records (custom properties, commands,
 * programs, font maps, forms, pen maps, symbol assignments) and for int vectors, an element handle
 * and a wide string buffer, all by byte offsets. Every vector uses the same three-pointer header:
 * begin at +4, end of used elements at +8, end of storage at +12. Size and capacity come from
 * dividing byte distances by each record's stride. Range helpers walk those strides to destroy,
 * assign or construct elements, and per-record Assign helpers copy scalar fields and embedded wide
 * strings field by field.
 */
using System.Runtime.InteropServices;
using Bentley.Ustn.Element;
using Bentley.Ustn.Plot;
using std;

internal partial class Module1
{
  /// <summary>
  /// Reads the int at +12 as a descriptor pointer. If it is nonzero and the byte at +21 is nonzero,
  /// it frees the whole descriptor chain and clears that byte. The pointer slot is zeroed whenever
  /// it was nonzero, so a second call finds 0 and does nothing.
  /// </summary>
  internal static unsafe void ClearElementDescr(ElemHandle* d)
  {
    // The slot's address is kept rather than its value, so the same pointer serves both for the
    // zero test and as the argument mdlElmdscr_freeAll receives.
    int* local = (int*) ((byte*) d + 12);
    if (*local != 0)
    {
      // When the byte at +21 is zero, the descriptor is not freed here. Only the slot is cleared,
      // and the memory is left in place.
      if (*((byte*) d + 21) != 0)
      {
        mdlElmdscr_freeAll((msElementDescr**) local);
        *((sbyte*) d + 21) = 0;
      }
      *local = 0;
    }
  }

  /// <summary>
  /// The descriptor is cleared before the handle at +4 is released, and ClearElemHandleRef runs last on the
  /// cleared handle.
  /// </summary>
  internal static unsafe void ResetElementHandle(ElemHandle* d)
  {
    ClearElementDescr(d);
    // A zero int at +4 means there is no handle to release, so ReleaseElementHandle is skipped for
    // it.
    if (*(int*) ((byte*) d + 4) != 0)
      ReleaseElementHandle(d, 0U);
    ClearElemHandleRef(d);
  }

  /// <summary>
  /// The int at +24 is the capacity mark: 8 or more means the characters sit in a heap block whose
  /// pointer is stored at +4. If _Built is set and the data is on the heap, up to _Newsize chars
  /// are copied back into the inline area at +4, and then the heap block is freed. Example:
  /// capacity 15, _Newsize 3 moves 3 chars inline, frees the block, sets capacity 7 and length 3.
  /// </summary>
  internal static unsafe void ResetStringBuffer(StringStorage* d, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize)
  {
    if (_Built && 8U <= (uint) *(int*) ((byte*) d + 24))
    {
      StringStorage* s = (StringStorage*) ((byte*) d + 4);
      // The heap pointer is read before ConvertWideBuffer runs, because that call writes into the
      // same bytes at +4 that hold the pointer.
      char* ptr = (char*) *(int*) s;
      if (_Newsize != 0U)
      {
        ConvertWideBuffer((char*) s, 8U, ptr, _Newsize);
      }
      memutil_free(ptr);
    }
    *(int*) ((byte*) d + 24) = 7;
    SetStringLength(d, _Newsize);
  }

  /// <summary>
  /// Uses the same capacity test as ResetStringBuffer. Capacity 7 returns d+4 itself; capacity 20
  /// returns the pointer stored at d+4.
  /// </summary>
  internal static unsafe char* GetStringData(StringStorage* d) => 8U <= (uint) *(int*) ((byte*) d + 24) ? (char*) *(int*) ((byte*) d + 4) : (char*) ((byte*) d + 4);

  /// <summary>
  /// Same logic as GetStringData, so both return the same address for the same buffer.
  /// </summary>
  internal static unsafe char* GetStringChars(StringStorage* d) => 8U <= (uint) *(int*) ((byte*) d + 24) ? (char*) *(int*) ((byte*) d + 4) : (char*) ((byte*) d + 4);

  /// <summary>
  /// Each of these AssignStorage helpers returns the destination unchanged and never reads e.
  /// </summary>
  internal static unsafe NativeValueA* AssignStorageDk(NativeValueA* d, NativeValueA* e) => d;

  internal static unsafe NativeValueB* AssignStorageDm(NativeValueB* d, NativeValueB* e) => d;

  internal static unsafe NativeValueC* AssignStorageDp(NativeValueC* d, NativeValueC* e) => d;

  internal static unsafe NativeValueD* AssignStorageDr(NativeValueD* d, NativeValueD* e) => d;

  internal static unsafe NativeValueE* AssignStorageDt(NativeValueE* d, NativeValueE* e) => d;

  internal static unsafe NativeValueA2* AssignStorageDv(NativeValueA2* d, NativeValueA2* e) => d;

  internal static unsafe NativeValueB2* AssignStorageDx(NativeValueB2* d, NativeValueB2* e) => d;

  internal static unsafe NativeValueC2* AssignStorageDz(NativeValueC2* d, NativeValueC2* e) => d;

  internal static unsafe NativeValueD2* AssignStorageEb(NativeValueD2* d, NativeValueD2* e) => d;

  /// <summary>
  /// This two-argument overload has an empty body and has no effect.
  /// </summary>
  internal static unsafe void delete(void* d, void* e)
  {
  }

  /// <summary>
  /// Frees the int vector embedded at +12 of a pen map entry. DestroyPenMapRange uses this as the
  /// per-element destructor.
  /// </summary>
  internal static unsafe void DestroyPenMapList(PrinterConfigurationPenMap* d) => FreeVectorStorage((SizeHolder*) ((byte*) d + 12));

  /// <summary>
  /// Only the wide string at +16 needs releasing. The program's other fields are bytes and ints
  /// that are simply left behind.
  /// </summary>
  internal static unsafe void DestroyProgramEntry(PrinterConfigurationProgram* d) => DestroyWideString((StringBuffer*) ((byte*) d + 16));

  internal static unsafe void ReleaseRawVector(SizeHolder* d) => FreeVectorStorage(d);

  /// <summary>
  /// A null begin pointer means an empty vector and yields 0 without touching the other slots.
  /// Otherwise capacity is (storage end − begin) &gt;&gt; 2, four bytes per int. Example: begin
  /// 1000, storage end 1040 gives 10.
  /// </summary>
  internal static unsafe uint GetIntVectorCapacity(SizeHolder* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 12) - (int) e) >> 2);
  }

  /// <summary>
  /// Size is measured like capacity but against the used end at +8. Example: begin 1000, end 1012
  /// gives 3.
  /// </summary>
  internal static unsafe uint GetIntVectorSize(SizeHolder* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 8) - (int) e) >> 2);
  }

  /// <summary>
  /// All three pointers are zeroed first, so the vector is valid and empty even when this returns
  /// false or throws. On success begin and end both equal the new block and storage end is block +
  /// capacity*4. Example: capacity 5 at block B gives begin B, end B, storage end B+20, so size 0
  /// and capacity 5.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AllocateIntVector(SizeHolder* d, uint _Capacity)
  {
    *(int*) ((byte*) d + 4) = 0;
    *(int*) ((byte*) d + 8) = 0;
    *(int*) ((byte*) d + 12) = 0;
    // A zero request returns false before any allocation, leaving all three pointers null.
    if (_Capacity == 0U)
      return false;
    // 1073741823 is the largest count whose byte size, count*4, still fits in 32 bits. Larger
    // requests go to ThrowIntVectorTooLong instead of wrapping around.
    if (1073741823U < _Capacity)
      ThrowIntVectorTooLong();
    int* e = AllocateInts(_Capacity, 0);
    *(int*) ((byte*) d + 4) = (int) e;
    *(int*) ((byte*) d + 8) = (int) e;
    *(int*) ((byte*) d + 12) = (int) ((byte*) e + (int) _Capacity * 4);
    return true;
  }

  /// <summary>
  /// Deletes the block only when begin is nonzero. It then zeroes all three pointers so size and
  /// capacity read 0 and a repeated call is harmless.
  /// </summary>
  internal static unsafe void FreeVectorStorage(SizeHolder* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    if (e != 0U)
      delete((void*) e);
    *(int*) ((byte*) d + 4) = 0;
    *(int*) ((byte*) d + 8) = 0;
    *(int*) ((byte*) d + 12) = 0;
  }

  /// <summary>
  /// The return value is the address just past _Count ints after _Ptr, for callers to use as the
  /// new end. Example: _Ptr 2000, _Count 3 gives 2012.
  /// </summary>
  internal static unsafe int* UninitCopyInts(SizeHolder* d, int* _Ptr, uint _Count, int* _Val)
  {
    FillInts(_Ptr, _Count, _Val);
    return (int*) ((byte*) _Ptr + (int) (_Count * 4U));
  }

  /// <summary>
  /// Uses the same header layout as the int vector, with 56-byte elements. Example: begin 1000,
  /// storage end 1112 gives capacity 2.
  /// </summary>
  internal static unsafe uint GetCustomPropertyCapacity(IntPairB* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 12) - (int) e) / 56);
  }

  internal static unsafe uint GetCustomPropertySize(IntPairB* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 8) - (int) e) / 56);
  }

  /// <summary>
  /// Constructs _Count copies of *_Val in raw memory at _Ptr, passing the vector as the allocator
  /// argument. Returns _Ptr + _Count*56, the new end. The other UninitFill helpers follow this
  /// pattern with their own strides.
  /// </summary>
  internal static unsafe PrinterConfigurationCustomProperty* UninitFillCustomProperties(IntPairB* d, PrinterConfigurationCustomProperty* _Ptr, uint _Count, PrinterConfigurationCustomProperty* _Val)
  {
    FillConstructCustomProperties(_Ptr, _Count, _Val, (NativeValueC*) d);
    return (PrinterConfigurationCustomProperty*) ((byte*) _Ptr + (int) (_Count * 56U));
  }

  /// <summary>
  /// Command elements are 120 bytes, so 240 bytes between begin and storage end means capacity 2.
  /// </summary>
  internal static unsafe uint GetCommandCapacity(IntPairC* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 12) - (int) e) / 120);
  }

  internal static unsafe uint GetCommandSize(IntPairC* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 8) - (int) e) / 120);
  }

  internal static unsafe PrinterConfigurationCommand* UninitFillCommands(IntPairC* d, PrinterConfigurationCommand* _Ptr, uint _Count, PrinterConfigurationCommand* _Val)
  {
    FillConstructCommands(_Ptr, _Count, _Val, (NativeValueD*) d);
    return (PrinterConfigurationCommand*) ((byte*) _Ptr + (int) (_Count * 120U));
  }

  /// <summary>
  /// Program elements are 44 bytes, matching the string at +16 plus its 28 bytes.
  /// </summary>
  internal static unsafe uint GetProgramCapacity(IntPairD* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 12) - (int) e) / 44);
  }

  internal static unsafe uint GetProgramSize(IntPairD* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 8) - (int) e) / 44);
  }

  internal static unsafe PrinterConfigurationProgram* UninitFillPrograms(IntPairD* d, PrinterConfigurationProgram* _Ptr, uint _Count, PrinterConfigurationProgram* _Val)
  {
    FillConstructPrograms(_Ptr, _Count, _Val, (NativeValueE*) d);
    return (PrinterConfigurationProgram*) ((byte*) _Ptr + (int) (_Count * 44U));
  }

  /// <summary>
  /// Font map elements are 104 bytes, the size AssignFontMap's last field (a double at +96)
  /// reaches.
  /// </summary>
  internal static unsafe uint GetFontMapCapacity(FontVector* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 12) - (int) e) / 104);
  }

  internal static unsafe uint GetFontMapSize(FontVector* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 8) - (int) e) / 104);
  }

  internal static unsafe PrinterConfigurationFontMap* UninitFillFontMaps(FontVector* d, PrinterConfigurationFontMap* _Ptr, uint _Count, PrinterConfigurationFontMap* _Val)
  {
    FillConstructFontMaps(_Ptr, _Count, _Val, (NativeValueA2*) d);
    return (PrinterConfigurationFontMap*) ((byte*) _Ptr + (int) (_Count * 104U));
  }

  /// <summary>
  /// Form elements are 168 bytes, and the division uses that stride directly.
  /// </summary>
  internal static unsafe uint GetFormCapacity(FormVector* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 12) - (int) e) / 168);
  }

  internal static unsafe uint GetFormSize(FormVector* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 8) - (int) e) / 168);
  }

  internal static unsafe PrinterConfigurationForm* UninitFillForms(FormVector* d, PrinterConfigurationForm* _Ptr, uint _Count, PrinterConfigurationForm* _Val)
  {
    FillConstructForms(_Ptr, _Count, _Val, (NativeValueB2*) d);
    return (PrinterConfigurationForm*) ((byte*) _Ptr + (int) (_Count * 168U));
  }

  /// <summary>
  /// Pen map elements are 64 bytes, so &gt;&gt; 6 divides by 64. Example: 128 bytes gives 2.
  /// </summary>
  internal static unsafe uint GetPenMapCapacity(PenMapVector* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 12) - (int) e) >> 6);
  }

  internal static unsafe uint GetPenMapSize(PenMapVector* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 8) - (int) e) >> 6);
  }

  internal static unsafe PrinterConfigurationPenMap* UninitFillPenMaps(PenMapVector* d, PrinterConfigurationPenMap* _Ptr, uint _Count, PrinterConfigurationPenMap* _Val)
  {
    FillConstructPenMaps(_Ptr, _Count, _Val, (NativeValueC2*) d);
    return (PrinterConfigurationPenMap*) ((byte*) _Ptr + (int) (_Count * 64U));
  }

  /// <summary>
  /// Symbol assignments share the 64-byte stride of pen maps, hence the same shift.
  /// </summary>
  internal static unsafe uint GetSymbolAssignCapacity(SymbolAssignVector* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 12) - (int) e) >> 6);
  }

  internal static unsafe uint GetSymbolAssignSize(SymbolAssignVector* d)
  {
    uint e = (uint) *(int*) ((byte*) d + 4);
    return e == 0U ? 0U : (uint) ((*(int*) ((byte*) d + 8) - (int) e) >> 6);
  }

  internal static unsafe PrinterConfigurationSymbolAssign* UninitFillSymbolAssigns(SymbolAssignVector* d, PrinterConfigurationSymbolAssign* _Ptr, uint _Count, PrinterConfigurationSymbolAssign* _Val)
  {
    FillConstructSymbolAssigns(_Ptr, _Count, _Val, (NativeValueD2*) d);
    return (PrinterConfigurationSymbolAssign*) ((byte*) _Ptr + (int) (_Count * 64U));
  }

  /// <summary>
  /// The allocator and count arguments are ignored, and every block is handed straight to delete.
  /// </summary>
  internal static unsafe void DeallocateIntBuffer(NativeValueA* d, int* _Ptr, uint __unnamed001) => delete(_Ptr);

  internal static unsafe void DeallocateCustomProperties(NativeValueC* d, PrinterConfigurationCustomProperty* _Ptr, uint __unnamed001) => delete(_Ptr);

  internal static unsafe void DeallocateCommands(NativeValueD* d, PrinterConfigurationCommand* _Ptr, uint __unnamed001) => delete(_Ptr);

  internal static unsafe void DeallocatePrograms(NativeValueE* d, PrinterConfigurationProgram* _Ptr, uint __unnamed001) => delete(_Ptr);

  internal static unsafe void DeallocateFontMaps(NativeValueA2* d, PrinterConfigurationFontMap* _Ptr, uint __unnamed001) => delete(_Ptr);

  internal static unsafe void DeallocateForms(NativeValueB2* d, PrinterConfigurationForm* _Ptr, uint __unnamed001) => delete(_Ptr);

  internal static unsafe void DeallocatePenMaps(NativeValueC2* d, PrinterConfigurationPenMap* _Ptr, uint __unnamed001) => delete(_Ptr);

  internal static unsafe void DeallocateSymbolAssigns(NativeValueD2* d, PrinterConfigurationSymbolAssign* _Ptr, uint __unnamed001) => delete(_Ptr);

  /// <summary>
  /// Copies the six bytes at offsets 0–5 and the ints at 8 and 12, then the string at +16 through
  /// AssignWideString. Bytes 6 and 7 are not copied. It differs from AssignProgramWithName only in
  /// how the string is copied.
  /// </summary>
  internal static unsafe PrinterConfigurationProgram* AssignProgramFields(PrinterConfigurationProgram* d, PrinterConfigurationProgram* e)
  {
    *(byte*) d = *(byte*) e;
    *((byte*) d + 1) = *((byte*) e + 1);
    *((byte*) d + 2) = *((byte*) e + 2);
    *((byte*) d + 3) = *((byte*) e + 3);
    *((byte*) d + 4) = *((byte*) e + 4);
    *((byte*) d + 5) = *((byte*) e + 5);
    *(int*) ((byte*) d + 8) = *(int*) ((byte*) e + 8);
    *(int*) ((byte*) d + 12) = *(int*) ((byte*) e + 12);
    AssignWideString((StringBuffer*) ((byte*) d + 16), (StringBuffer*) ((byte*) e + 16));
    return d;
  }

  /// <summary>
  /// The iterator is just the begin pointer written into e. Returning e lets the caller use the
  /// call inline.
  /// </summary>
  internal static unsafe IntCell* GetVectorBeginIterator(SizeHolder* d, IntCell* e)
  {
    *(int*) e = *(int*) ((byte*) d + 4);
    return e;
  }

  /// <summary>
  /// The end iterator is the used-end pointer at +8, not the storage end at +12.
  /// </summary>
  internal static unsafe IntCell* GetVectorEndIterator(SizeHolder* d, IntCell* e)
  {
    *(int*) e = *(int*) ((byte*) d + 8);
    return e;
  }

  internal static unsafe int* CopyIntRange(SizeHolder* d, int* _First, int* _Last, int* _Ptr) => UninitCopyIntRange(_First, _Last, _Ptr, (NativeValueA*) d);

  /// <summary>
  /// Writes *_Val into each int of [_First, _Last), stepping four bytes. An empty range returns at
  /// once. The do-while stops only on exact equality, so _Last must lie a whole number of ints
  /// after _First.
  /// </summary>
  internal static unsafe void FillInts(int* _First, int* _Last, int* _Val)
  {
    if (_First == _Last)
      return;
    do
    {
      *_First = *_Val;
      _First = (int*) ((byte*) _First + 4);
    }
    while (_First != _Last);
  }

  /// <summary>
  /// Runs the per-element destructor over each 56-byte element. The allocator argument is unused,
  /// and the memory itself is freed separately by the Deallocate helpers. The other Destroy*Range
  /// methods differ only in stride and destructor.
  /// </summary>
  internal static unsafe void DestroyCustomPropertyRange(PrinterConfigurationCustomProperty* _First, PrinterConfigurationCustomProperty* _Last, NativeValueC* _Al)
  {
    if (_First == _Last)
      return;
    do
    {
      DestroyCustomPropertyEntry(_First);
      _First = (PrinterConfigurationCustomProperty*) ((byte*) _First + 56);
    }
    while (_First != _Last);
  }

  /// <summary>
  /// Copy-constructs [_First, _Last) into raw memory at _Ptr, passing the vector as allocator. This
  /// is unlike the Fill helpers, which assign over elements that already exist.
  /// </summary>
  internal static unsafe PrinterConfigurationCustomProperty* UninitCopyCustomProperties(IntPairB* d, PrinterConfigurationCustomProperty* _First, PrinterConfigurationCustomProperty* _Last, PrinterConfigurationCustomProperty* _Ptr) => CopyConstructCustomProperties(_First, _Last, _Ptr, (NativeValueC*) d);

  internal static unsafe void DestroyCommandRange(PrinterConfigurationCommand* _First, PrinterConfigurationCommand* _Last, NativeValueD* _Al)
  {
    if (_First == _Last)
      return;
    do
    {
      DestroyCommandEntry(_First);
      _First = (PrinterConfigurationCommand*) ((byte*) _First + 120);
    }
    while (_First != _Last);
  }

  internal static unsafe PrinterConfigurationCommand* UninitCopyCommands(IntPairC* d, PrinterConfigurationCommand* _First, PrinterConfigurationCommand* _Last, PrinterConfigurationCommand* _Ptr) => CopyConstructCommands(_First, _Last, _Ptr, (NativeValueD*) d);

  internal static unsafe void DestroyProgramRange(PrinterConfigurationProgram* _First, PrinterConfigurationProgram* _Last, NativeValueE* _Al)
  {
    if (_First == _Last)
      return;
    do
    {
      DestroyProgramEntry(_First);
      _First = (PrinterConfigurationProgram*) ((byte*) _First + 44);
    }
    while (_First != _Last);
  }

  internal static unsafe PrinterConfigurationProgram* UninitCopyPrograms(IntPairD* d, PrinterConfigurationProgram* _First, PrinterConfigurationProgram* _Last, PrinterConfigurationProgram* _Ptr) => CopyConstructPrograms(_First, _Last, _Ptr, (NativeValueE*) d);

  internal static unsafe void DestroyFontMapRange(PrinterConfigurationFontMap* _First, PrinterConfigurationFontMap* _Last, NativeValueA2* _Al)
  {
    if (_First == _Last)
      return;
    do
    {
      DestroyFontMapEntry(_First);
      _First = (PrinterConfigurationFontMap*) ((byte*) _First + 104);
    }
    while (_First != _Last);
  }

  internal static unsafe PrinterConfigurationFontMap* UninitCopyFontMaps(FontVector* d, PrinterConfigurationFontMap* _First, PrinterConfigurationFontMap* _Last, PrinterConfigurationFontMap* _Ptr) => CopyConstructFontMaps(_First, _Last, _Ptr, (NativeValueA2*) d);

  internal static unsafe void DestroyFormRange(PrinterConfigurationForm* _First, PrinterConfigurationForm* _Last, NativeValueB2* _Al)
  {
    if (_First == _Last)
      return;
    do
    {
      DestroyFormEntry(_First);
      _First = (PrinterConfigurationForm*) ((byte*) _First + 168);
    }
    while (_First != _Last);
  }

  internal static unsafe PrinterConfigurationForm* UninitCopyForms(FormVector* d, PrinterConfigurationForm* _First, PrinterConfigurationForm* _Last, PrinterConfigurationForm* _Ptr) => CopyConstructForms(_First, _Last, _Ptr, (NativeValueB2*) d);

  /// <summary>
  /// Each pen map is torn down through DestroyPenMapList, which frees only its embedded vector at
  /// +12.
  /// </summary>
  internal static unsafe void DestroyPenMapRange(PrinterConfigurationPenMap* _First, PrinterConfigurationPenMap* _Last, NativeValueC2* _Al)
  {
    if (_First == _Last)
      return;
    do
    {
      DestroyPenMapList(_First);
      _First = (PrinterConfigurationPenMap*) ((byte*) _First + 64);
    }
    while (_First != _Last);
  }

  internal static unsafe PrinterConfigurationPenMap* UninitCopyPenMaps(PenMapVector* d, PrinterConfigurationPenMap* _First, PrinterConfigurationPenMap* _Last, PrinterConfigurationPenMap* _Ptr) => CopyConstructPenMaps(_First, _Last, _Ptr, (NativeValueC2*) d);

  internal static unsafe void DestroySymbolAssignRange(PrinterConfigurationSymbolAssign* _First, PrinterConfigurationSymbolAssign* _Last, NativeValueD2* _Al)
  {
    if (_First == _Last)
      return;
    do
    {
      DestroySymbolAssignEntry(_First);
      _First = (PrinterConfigurationSymbolAssign*) ((byte*) _First + 64);
    }
    while (_First != _Last);
  }

  internal static unsafe PrinterConfigurationSymbolAssign* UninitCopySymbolAssigns(SymbolAssignVector* d, PrinterConfigurationSymbolAssign* _First, PrinterConfigurationSymbolAssign* _Last, PrinterConfigurationSymbolAssign* _Ptr) => CopyConstructSymbolAssigns(_First, _Last, _Ptr, (NativeValueD2*) d);

  /// <summary>
  /// This variant takes iterator cells by value instead of raw pointers.
  /// </summary>
  internal static unsafe int* UninitCopyIntsByIterator(SizeHolder* d, IntCell _First, IntCell _Last, int* _Ptr) => UninitCopyIntCells(_First, _Last, _Ptr, (NativeValueA*) d);

  /// <summary>
  /// Assigns *_Val over each already-constructed element with AssignCustomProperty. The stride must
  /// match the 56 used by the size helpers, or the walk would misalign.
  /// </summary>
  internal static unsafe void FillCustomProperties(PrinterConfigurationCustomProperty* _First, PrinterConfigurationCustomProperty* _Last, PrinterConfigurationCustomProperty* _Val)
  {
    if (_First == _Last)
      return;
    do
    {
      AssignCustomProperty(_First, _Val);
      _First = (PrinterConfigurationCustomProperty*) ((byte*) _First + 56);
    }
    while (_First != _Last);
  }

  internal static unsafe void FillCommands(PrinterConfigurationCommand* _First, PrinterConfigurationCommand* _Last, PrinterConfigurationCommand* _Val)
  {
    if (_First == _Last)
      return;
    do
    {
      AssignCommand(_First, _Val);
      _First = (PrinterConfigurationCommand*) ((byte*) _First + 120);
    }
    while (_First != _Last);
  }

  internal static unsafe void FillPrograms(PrinterConfigurationProgram* _First, PrinterConfigurationProgram* _Last, PrinterConfigurationProgram* _Val)
  {
    if (_First == _Last)
      return;
    do
    {
      AssignProgramWithName(_First, _Val);
      _First = (PrinterConfigurationProgram*) ((byte*) _First + 44);
    }
    while (_First != _Last);
  }

  internal static unsafe void FillFontMaps(PrinterConfigurationFontMap* _First, PrinterConfigurationFontMap* _Last, PrinterConfigurationFontMap* _Val)
  {
    if (_First == _Last)
      return;
    do
    {
      AssignFontMap(_First, _Val);
      _First = (PrinterConfigurationFontMap*) ((byte*) _First + 104);
    }
    while (_First != _Last);
  }

  internal static unsafe void FillForms(PrinterConfigurationForm* _First, PrinterConfigurationForm* _Last, PrinterConfigurationForm* _Val)
  {
    if (_First == _Last)
      return;
    do
    {
      AssignFormEntry(_First, _Val);
      _First = (PrinterConfigurationForm*) ((byte*) _First + 168);
    }
    while (_First != _Last);
  }

  internal static unsafe void FillPenMaps(PrinterConfigurationPenMap* _First, PrinterConfigurationPenMap* _Last, PrinterConfigurationPenMap* _Val)
  {
    if (_First == _Last)
      return;
    do
    {
      AssignPenMapEntry(_First, _Val);
      _First = (PrinterConfigurationPenMap*) ((byte*) _First + 64);
    }
    while (_First != _Last);
  }

  internal static unsafe void FillSymbolAssigns(PrinterConfigurationSymbolAssign* _First, PrinterConfigurationSymbolAssign* _Last, PrinterConfigurationSymbolAssign* _Val)
  {
    if (_First == _Last)
      return;
    do
    {
      AssignSymbolAssign(_First, _Val);
      _First = (PrinterConfigurationSymbolAssign*) ((byte*) _First + 64);
    }
    while (_First != _Last);
  }

  /// <summary>
  /// The two wide strings sit at offsets 0 and 28, one 28-byte string object apart, and each goes
  /// through AppendWideString.
  /// </summary>
  internal static unsafe PrinterConfigurationCustomProperty* AssignCustomProperty(PrinterConfigurationCustomProperty* d, PrinterConfigurationCustomProperty* e)
  {
    AppendWideString((StringBuffer*) d, (StringBuffer*) e);
    AppendWideString((StringBuffer*) ((byte*) d + 28), (StringBuffer*) ((byte*) e + 28));
    return d;
  }

  /// <summary>
  /// Copies the flag byte, four strings 28 bytes apart (4, 32, 60, 88) and the int at 116. 116+4 =
  /// 120 matches the command stride.
  /// </summary>
  internal static unsafe PrinterConfigurationCommand* AssignCommand(PrinterConfigurationCommand* d, PrinterConfigurationCommand* e)
  {
    *(byte*) d = *(byte*) e;
    AppendWideString((StringBuffer*) ((byte*) d + 4), (StringBuffer*) ((byte*) e + 4));
    AppendWideString((StringBuffer*) ((byte*) d + 32), (StringBuffer*) ((byte*) e + 32));
    AppendWideString((StringBuffer*) ((byte*) d + 60), (StringBuffer*) ((byte*) e + 60));
    AppendWideString((StringBuffer*) ((byte*) d + 88), (StringBuffer*) ((byte*) e + 88));
    *(int*) ((byte*) d + 116) = *(int*) ((byte*) e + 116);
    return d;
  }

  /// <summary>
  /// Copies the same fields as AssignProgramFields but uses AppendWideString for the string at +16.
  /// FillPrograms relies on this variant.
  /// </summary>
  internal static unsafe PrinterConfigurationProgram* AssignProgramWithName(PrinterConfigurationProgram* d, PrinterConfigurationProgram* e)
  {
    *(byte*) d = *(byte*) e;
    *((byte*) d + 1) = *((byte*) e + 1);
    *((byte*) d + 2) = *((byte*) e + 2);
    *((byte*) d + 3) = *((byte*) e + 3);
    *((byte*) d + 4) = *((byte*) e + 4);
    *((byte*) d + 5) = *((byte*) e + 5);
    *(int*) ((byte*) d + 8) = *(int*) ((byte*) e + 8);
    *(int*) ((byte*) d + 12) = *(int*) ((byte*) e + 12);
    AppendWideString((StringBuffer*) ((byte*) d + 16), (StringBuffer*) ((byte*) e + 16));
    return d;
  }

  /// <summary>
  /// Copies two flag bytes, three strings at 4, 32 and 60, the int at 88 and the double at 96. 96+8
  /// = 104 is the font map stride.
  /// </summary>
  internal static unsafe PrinterConfigurationFontMap* AssignFontMap(PrinterConfigurationFontMap* d, PrinterConfigurationFontMap* e)
  {
    *(byte*) d = *(byte*) e;
    *((byte*) d + 1) = *((byte*) e + 1);
    AppendWideString((StringBuffer*) ((byte*) d + 4), (StringBuffer*) ((byte*) e + 4));
    AppendWideString((StringBuffer*) ((byte*) d + 32), (StringBuffer*) ((byte*) e + 32));
    AppendWideString((StringBuffer*) ((byte*) d + 60), (StringBuffer*) ((byte*) e + 60));
    *(int*) ((byte*) d + 88) = *(int*) ((byte*) e + 88);
    *(double*) ((byte*) d + 96) = *(double*) ((byte*) e + 96);
    return d;
  }

  /// <summary>
  /// Copies the byte at 0, strings at 4 and 32, and the byte at 60, all within the 64-byte element.
  /// </summary>
  internal static unsafe PrinterConfigurationSymbolAssign* AssignSymbolAssign(PrinterConfigurationSymbolAssign* d, PrinterConfigurationSymbolAssign* e)
  {
    *(byte*) d = *(byte*) e;
    AppendWideString((StringBuffer*) ((byte*) d + 4), (StringBuffer*) ((byte*) e + 4));
    AppendWideString((StringBuffer*) ((byte*) d + 32), (StringBuffer*) ((byte*) e + 32));
    *((byte*) d + 60) = *((byte*) e + 60);
    return d;
  }

  /// <summary>
  /// Self-assignment is skipped. An empty source clears the destination. If the source is no larger
  /// than the destination's size, the prefix is overwritten. If it fits the capacity, existing
  /// slots are overwritten and the rest is constructed after the old end. Otherwise the block is
  /// reallocated to exactly the source size.
  /// </summary>
  internal static unsafe SizeHolder* CopyIntVector(SizeHolder* d, SizeHolder* _Right)
  {
    if (d != _Right)
    {
      if (GetIntVectorSize(_Right) == 0U)
        ClearIntVector(d);
      else if (GetIntVectorSize(_Right) <= GetIntVectorSize(d))
      {
        // Example: destination size 5, source size 3. Three ints are copied and end becomes
        // begin+12, so the two old ints past end are no longer counted.
        CopyInts((int*) *(int*) ((byte*) _Right + 4), (int*) *(int*) ((byte*) _Right + 8), (int*) *(int*) ((byte*) d + 4));
        *(int*) ((byte*) d + 8) = (int) GetIntVectorSize(_Right) * 4 + *(int*) ((byte*) d + 4);
      }
      else if (GetIntVectorSize(_Right) <= GetIntVectorCapacity(d))
      {
        // Example: destination size 2, capacity 6, source size 5. The first 2 ints overwrite
        // existing slots, and the remaining 3 are constructed from the old end, giving end =
        // begin+20.
        int* sourceBegin = (int*) *(int*) ((byte*) _Right + 4);
        int* last = (int*) ((byte*) sourceBegin + (int) (GetIntVectorSize(d) * 4U));
        CopyInts(sourceBegin, last, (int*) *(int*) ((byte*) d + 4));
        int* destEnd = (int*) *(int*) ((byte*) d + 8);
        int* sourceEnd = (int*) *(int*) ((byte*) _Right + 8);
        *(int*) ((byte*) d + 8) = (int) UninitCopyIntRange(last, sourceEnd, destEnd, (NativeValueA*) d);
      }
      else
      {
        // The old block is deleted before AllocateIntVector runs, because that call zeroes the
        // pointers first and the old address would be lost.
        int oldBlock = *(int*) ((byte*) d + 4);
        if (oldBlock != 0)
          delete((void*) oldBlock);
        // The source size is nonzero here, so AllocateIntVector either allocates or throws for
        // counts over 1073741823. Its false result for zero does not arise.
        if (AllocateIntVector(d, GetIntVectorSize(_Right)))
        {
          int* destBegin = (int*) *(int*) ((byte*) d + 4);
          int* sourceEnd = (int*) *(int*) ((byte*) _Right + 8);
          int* sourceBegin = (int*) *(int*) ((byte*) _Right + 4);
          *(int*) ((byte*) d + 8) = (int) UninitCopyIntRange(sourceBegin, sourceEnd, destBegin, (NativeValueA*) d);
        }
      }
    }
    // Returns d even on self-assignment, so calls can be chained.
    return d;
  }
}

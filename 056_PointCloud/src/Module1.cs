/*
 * Gives managed code direct access to native point cloud objects by reading and writing their
 * fields at fixed byte offsets. These objects are a wide string with an inline or heap buffer,
 * element handles, export options with their 152-byte extension, and a vector of 32-byte display
 * style records. The string and vector helpers call one another the way a standard library
 * container would, so every offset and the capacity rule must agree across all of them. Tool
 * callbacks return fixed default answers, and GC-handle helpers keep managed strings reachable
 * from native memory. The last methods forward commands to PointCloudApp.AppObject or derive
 * export attribute bits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Bentley.PointCloud;

internal partial class Module1
{
  /// <summary>
  /// Treats the bytes 12 past the start of the error object as a narrow string and returns that
  /// string's character pointer through StdStringCStr.
  /// </summary>
  internal static unsafe sbyte* LogicErrorWhat(std.logic_error* error) { return StdStringCStr((std.StdString*)((nint)error + 12)); }

  /// <summary>
  /// StringTidy with _Built true and size 0 frees any heap buffer (capacity 8 or more) and puts the
  /// string back in its empty inline state, so the object stays usable after this call.
  /// </summary>
  internal static unsafe void WStringDestroy(Bentley.WString* str) { StringTidy((std.StdWString*)str, true, 0u); }

  /// <summary>
  /// The descriptor pointer at offset 12 is freed only when the byte at offset 21 is set, which
  /// marks the handle as owning it; otherwise the pointer is just dropped. Both paths zero the
  /// pointer, so a second call finds 0 and does nothing.
  /// </summary>
  internal static unsafe void ElemHandleClearDescr(Bentley.Ustn.Element.ElemHandle* handle) { Bentley.Ustn.Element.ElemHandle* descr = (Bentley.Ustn.Element.ElemHandle*)((nint)handle + 12); if (*(int*)descr != 0) { if (*(byte*)((nint)handle + 21) != 0) { mdlElmdscr_freeAll((msElementDescr**)descr); *(sbyte*)((nint)handle + 21) = 0; } *(int*)descr = 0; } }

  /// <summary>
  /// The descriptor is cleared first, then ana runs only when the int at offset 4 is non-zero, and
  /// rc runs in every case.
  /// </summary>
  internal static unsafe void ElemHandleDestroy(Bentley.Ustn.Element.ElemHandle* handle) { ElemHandleClearDescr(handle); if (*(int*)((nint)handle + 4) != 0) { ana(handle); } rc(handle); }

  /// <summary>
  /// Fills every slot of the handle: the element ref at 0, the model ref at 8, and zeros at 4, 12
  /// and 16. The byte at 20 records whether an element ref was given, and the ownership byte at 21
  /// starts clear, so clearing a fresh handle frees nothing.
  /// </summary>
  internal static unsafe void ElemHandleInit(Bentley.Ustn.Element.ElemHandle* handle, Bentley.IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef) { *(Bentley.IElementRef**)handle = elRef; *(int*)((nint)handle + 4) = 0; *(Bentley.Ustn.DgnModelRef**)((nint)handle + 8) = modelRef; *(int*)((nint)handle + 12) = 0; *(sbyte*)((nint)handle + 20) = (sbyte)(elRef != null ? 1 : 0); *(sbyte*)((nint)handle + 21) = 0; *(int*)((nint)handle + 16) = 0; }

  internal static unsafe void ElemHandleDispose(Bentley.Ustn.Element.ElemHandle* handle) { ElemHandleDestroy(handle); }
  
  /// <summary>
  /// The edit handle is passed on as a plain handle, so destruction reads it with the same offsets
  /// as ElemHandleDestroy.
  /// </summary>
  internal static unsafe void EditElemHandleDispose(Bentley.Ustn.Element.EditElemHandle* handle) { ElemHandleDestroy((Bentley.Ustn.Element.ElemHandle*)handle); }

  /// <summary>
  /// Offset 0 with count uint.MaxValue copies the whole source, because StringAssign clips the
  /// count to the source length.
  /// </summary>
  internal static unsafe Bentley.WString* WStringAssign(Bentley.WString* target, Bentley.WString* source) { StringAssign((std.StdWString*)target, (std.StdWString*)source, 0u, uint.MaxValue); return target; }

  [SpecialName] internal static unsafe Bentley.WString* WStringConstruct(Bentley.WString* target, Bentley.WString* source) { StringConstruct((std.StdWString*)target, (std.StdWString*)source); return target; }

  /// <summary>
  /// The export option accessors below address the options object by raw offsets: name string at 4,
  /// region at 32, option flags at 36, number at 48, percent byte at 52, include bytes at 53 to 56,
  /// flag bits at 80. A getter and its setter must use the same offset.
  /// </summary>
  internal static unsafe std.ac* GetExportOptionsCollection(Bentley.PointCloud.PointCloudExportOptions* options) { return (std.ac*)((nint)options + 84); }

  internal static unsafe void SetExportRegion(Bentley.PointCloud.PointCloudExportOptions* options, Bentley.PointCloud.PointCloudExportOptions.Export_Region region) { *(int*)((nint)options + 32) = (int)region; }

  internal static unsafe Bentley.PointCloud.PointCloudExportOptions.Export_Region GetExportRegion(Bentley.PointCloud.PointCloudExportOptions* options) { return (Bentley.PointCloud.PointCloudExportOptions.Export_Region)(*(int*)((nint)options + 32)); }

  /// <summary>
  /// idx selects one bit of the 32-bit word at offset 80, and the other bits are untouched. For
  /// example, idx 3 with state true ORs in 8, and with state false ANDs with ~8. C# takes an int
  /// shift count modulo 32, so idx 35 reaches the same bit as idx 3.
  /// </summary>
  internal static unsafe void SetExportFlag(Bentley.PointCloud.PointCloudExportOptions* options, byte idx, [MarshalAs(UnmanagedType.U1)] bool state) {  if (state) { *(int*)((nint)options + 80) = *(int*)((nint)options + 80) | 1 << idx; } else { *(int*)((nint)options + 80) = *(int*)((nint)options + 80) & ~(1 << idx); } }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool GetExportFlag(Bentley.PointCloud.PointCloudExportOptions* options, byte idx) { return 0 != (1 << idx & *(int*)((nint)options + 80)); }

  /// <summary>
  /// Clamps before storing into a single byte. 150 is stored as 100, while 40 is kept as 40.
  /// </summary>
  internal static unsafe void SetExportPercent(Bentley.PointCloud.PointCloudExportOptions* options, byte value) {  int percent; if (100u < value) { percent = 100; } else { percent = value; } *(sbyte*)((nint)options + 52) = (sbyte)percent; }

  internal static unsafe byte GetExportPercent(Bentley.PointCloud.PointCloudExportOptions* options) { return *(byte*)((nint)options + 52); }

  /// <summary>
  /// Returns the raw word at offset 36. Bit 16 of this word decides whether GetExportNumber returns
  /// the stored number.
  /// </summary>
  internal static unsafe int GetExportOptionFlags(Bentley.PointCloud.PointCloudExportOptions* options) { return *(int*)((nint)options + 36); }

  /// <summary>
  /// Each include flag is one byte: first at 53, second at 54, third at 55, fourth at 56. Setters
  /// write a bool byte, and getters treat any non-zero byte as true.
  /// </summary>
  internal static unsafe void SetIncludeSecond(Bentley.PointCloud.PointCloudExportOptions* options, [MarshalAs(UnmanagedType.U1)] bool include) { *(bool*)((nint)options + 54) = include; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool GetIncludeSecond(Bentley.PointCloud.PointCloudExportOptions* options) { return *(byte*)((nint)options + 54) != 0; }

  internal static unsafe void SetIncludeFirst(Bentley.PointCloud.PointCloudExportOptions* options, [MarshalAs(UnmanagedType.U1)] bool include) { *(bool*)((nint)options + 53) = include; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool GetIncludeFirst(Bentley.PointCloud.PointCloudExportOptions* options) { return *(byte*)((nint)options + 53) != 0; }

  internal static unsafe void SetIncludeThird(Bentley.PointCloud.PointCloudExportOptions* options, [MarshalAs(UnmanagedType.U1)] bool include) { *(bool*)((nint)options + 55) = include; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool GetIncludeThird(Bentley.PointCloud.PointCloudExportOptions* options) { return *(byte*)((nint)options + 55) != 0; }

  internal static unsafe void SetIncludeFourth(Bentley.PointCloud.PointCloudExportOptions* options, [MarshalAs(UnmanagedType.U1)] bool include) { *(bool*)((nint)options + 56) = include; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool GetIncludeFourth(Bentley.PointCloud.PointCloudExportOptions* options) { return *(byte*)((nint)options + 56) != 0; }

  /// <summary>
  /// Writing the number does not touch the flag word at offset 36. GetExportNumber gives this value
  /// back only while bit 16 of that word is set.
  /// </summary>
  internal static unsafe void SetExportNumber(Bentley.PointCloud.PointCloudExportOptions* options, int num) { *(int*)((nint)options + 48) = num; }

  /// <summary>
  /// With bit 16 of the word at offset 36 clear, the fixed value 2075 is returned and the stored
  /// number is ignored. For example, a flag word of 16 returns the stored number, and a flag word
  /// of 0 returns 2075.
  /// </summary>
  internal static unsafe int GetExportNumber(Bentley.PointCloud.PointCloudExportOptions* options) { if ((*(int*)((nint)options + 36) & 16) != 0) { return *(int*)((nint)options + 48); } return 2075; }

  /// <summary>
  /// Copies the whole name into the string embedded at offset 4. This is the same storage that
  /// GetExportName exposes.
  /// </summary>
  internal static unsafe void SetExportName(Bentley.PointCloud.PointCloudExportOptions* options, Bentley.WString* name) { StringAssign((std.StdWString*)((nint)options + 4), (std.StdWString*)name, 0u, uint.MaxValue); }

  /// <summary>
  /// Returns a pointer into the options object itself, not a separate string, so it changes when
  /// SetExportName runs.
  /// </summary>
  internal static unsafe Bentley.WString* GetExportName(Bentley.PointCloud.PointCloudExportOptions* options) { return (Bentley.WString*)((nint)options + 4); }

  internal static unsafe std.ad* GetExportOptionsArray(Bentley.PointCloud.PointCloudExportOptions* options) { return (std.ad*)((nint)options + 60); }

  internal static unsafe Bentley.PointCloud.PointCloudExportOptions.ExportFormat GetExportFormat(Bentley.PointCloud.PointCloudExportOptions* options) { return (Bentley.PointCloud.PointCloudExportOptions.ExportFormat)(*(int*)((nint)options + 76)); }

  /// <summary>
  /// The format is stored at offset 76 before aeu is called with the options, so that call runs
  /// after the new value is in place.
  /// </summary>
  internal static unsafe void SetExportFormat(Bentley.PointCloud.PointCloudExportOptions* options, Bentley.PointCloud.PointCloudExportOptions.ExportFormat newFormat) { *(int*)((nint)options + 76) = (int)newFormat; aeu(options); }

  /// <summary>
  /// The extension object keeps extra fields past the base options: a list at 136 and a single byte
  /// at 148, inside its 152-byte size.
  /// </summary>
  internal static unsafe std.ae* GetExportOptionsExtList(Bentley.PointCloud.PointCloudExportOptionsExt* options) { return (std.ae*)((nint)options + 136); }

  internal static unsafe byte GetExportOptionsExtValue(Bentley.PointCloud.PointCloudExportOptionsExt* options) { return *(byte*)((nint)options + 148); }

  internal static unsafe void SetExportOptionsExtValue(Bentley.PointCloud.PointCloudExportOptionsExt* options, byte val) { *(byte*)((nint)options + 148) = val; }

  /// <summary>
  /// Capacity 7 marks the inline buffer as current, and the length is then zeroed. StringAssign
  /// therefore starts from a consistent empty string instead of reading uninitialised capacity and
  /// length slots.
  /// </summary>
  [SpecialName] internal static unsafe std.StdWString* StringConstruct(std.StdWString* str, std.StdWString* _Right) { *(int*)((nint)str + 24) = 7; StringSetLength(str, 0u); StringAssign(str, _Right, 0u, uint.MaxValue); return str; }

  internal static unsafe void StringDestroy(std.StdWString* str) { StringTidy(str, true, 0u); }

  /// <summary>
  /// Copies up to _Count chars starting at _Roff; an offset past the source length raises through
  /// ThrowOutOfRange(). Self-assignment trims in place, erasing the tail first and then the head, so the kept
  /// slice ends up at index 0 without a copy. Example: length 10, _Roff 3, _Count 4 erases from 7
  /// on, then the first 3, leaving 4 chars.
  /// </summary>
  internal static unsafe std.StdWString* StringAssign(std.StdWString* str, std.StdWString* _Right, uint _Roff, uint _Count) {  if ((uint)(*(int*)((nint)_Right + 20)) < _Roff) { ThrowOutOfRange(); } uint count = (uint)(*(int*)((nint)_Right + 20)) - _Roff; if (_Count < count) { count = _Count; } if ((nint)str == (nint)_Right) { StringErase(str, count + _Roff, uint.MaxValue); StringErase(str, 0u, _Roff); } else if (StringGrow(str, count, false)) { CharTraitsCopy(StringBuffer(str), (uint)(*(int*)((nint)str + 24)), (char*)((int)(_Roff * 2u) + (nint)StringConstBuffer(_Right)), count); StringSetLength(str, count); } return str; }

  /// <summary>
  /// Ensures room for _Newsize chars and returns whether that count is non-zero, so callers skip
  /// the copy for an empty result. Sizes over 2147483646 raise through ThrowLengthError(). With _Trim and a size
  /// under 8, the heap buffer is released back into the inline one; a zero size with enough
  /// capacity only resets the length.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool StringGrow(std.StdWString* str, uint _Newsize, [MarshalAs(UnmanagedType.U1)] bool _Trim) {  if (2147483646u < _Newsize) { ThrowLengthError(); } if ((uint)(*(int*)((nint)str + 24)) < _Newsize) { StringReallocate(str, _Newsize, (uint)(*(int*)((nint)str + 20))); } else if (_Trim && _Newsize < 8u) {  uint keepSize; uint currentSize = (uint)(*(int*)((nint)str + 20)); if (_Newsize < currentSize) { keepSize = _Newsize; } else { keepSize = currentSize; } StringTidy(str, true, keepSize); } else if (_Newsize == 0u) { StringSetLength(str, 0u); } return 0u < _Newsize; }

  /// <summary>
  /// When the string is built and uses a heap buffer (capacity 8 or more), the first _Newsize chars
  /// are copied into the inline area that begins at the pointer slot itself, and then the heap
  /// block is freed. For example, a heap string "abcdef" tidied with _Newsize 3 ends up inline as
  /// "abc", capacity 7, length 3.
  /// </summary>
  internal static unsafe void StringTidy(std.StdWString* str, [MarshalAs(UnmanagedType.U1)] bool _Built, uint _Newsize) {  if (_Built && 8u <= (uint)(*(int*)((nint)str + 24))) {  char** bufferField = (char**)((nint)str + 4); char* buffer = *bufferField; if (0u < _Newsize) { CharTraitsCopy((char*)bufferField, 8u, buffer, _Newsize); } memutil_free(buffer); } *(int*)((nint)str + 24) = 7; StringSetLength(str, _Newsize); }

  /// <summary>
  /// Capacity 8 or more means the slot at offset 4 holds a heap address, read as a 32-bit int;
  /// below that, the characters start directly at offset 4.
  /// </summary>
  internal static unsafe char* StringBuffer(std.StdWString* str) {  nint buffer; if (8u <= (uint)(*(int*)((nint)str + 24))) { buffer = *(int*)((nint)str + 4); } else { buffer = (nint)str + 4; } return (char*)buffer; }
  
  /// <summary>
  /// Uses the same capacity test as StringBuffer, for read-only callers such as StringAssign and
  /// StringCompare.
  /// </summary>
  internal static unsafe char* StringConstBuffer(std.StdWString* str) {  nint buffer; if (8u <= (uint)(*(int*)((nint)str + 24))) { buffer = *(int*)((nint)str + 4); } else { buffer = (nint)str + 4; } return (char*)buffer; }

  /// <summary>
  /// An offset past the length raises through ThrowOutOfRange(); a count past the end is clipped to what
  /// remains. The tail is moved down over the gap and the length shrinks by the erased count, so a
  /// zero count leaves the string unchanged.
  /// </summary>
  internal static unsafe std.StdWString* StringErase(std.StdWString* str, uint _Off, uint _Count) {  if ((uint)(*(int*)((nint)str + 20)) < _Off) { ThrowOutOfRange(); } uint remaining = (uint)(*(int*)((nint)str + 20)) - _Off; if (remaining < _Count) { _Count = remaining; } if (0u < _Count) { MoveChars((char*)((int)(_Off * 2u) + (nint)StringBuffer(str)), (uint)(*(int*)((nint)str + 24)) - _Off, (char*)((int)((_Off + _Count) * 2u) + (nint)StringBuffer(str)), remaining - _Count); StringSetLength(str, (uint)(*(int*)((nint)str + 20)) - _Count); } return str; }
  
  /// <summary>
  /// The size passed is _Count shifted left by one, two bytes per char, so 10 chars request 20
  /// bytes. A fixed tag value goes to memutil_malloc with it.
  /// </summary>
  internal static unsafe char* AllocateChars(Bentley.Memory.CharAllocator* allocator, uint _Count) { return (char*)memutil_malloc(_Count << 1, 1299005804); }

  internal static unsafe char* CopyChars(char* _First1, uint _Size, char* _First2, uint _Count) { return CharTraitsCopy(_First1, _Size, _First2, _Count); }

  /// <summary>
  /// StringErase calls this because it shifts the tail down within the same buffer, where source
  /// and destination overlap.
  /// </summary>
  internal static unsafe char* MoveChars(char* _First1, uint _Size, char* _First2, uint _Count) { return CharTraitsMove(_First1, _Size, _First2, _Count); }

  /// <summary>
  /// Returns false as soon as a second display style node is seen. Zero or one style node gives
  /// true, so [style, other, style] stops at the third node with false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool OnlyOneStyleInSelection(List<Bentley.DesignExplorer.NavigatorNode> navigatorNodesIn) { bool styleFound = false; foreach (Bentley.DesignExplorer.NavigatorNode node in navigatorNodesIn) { if (node.DomainAdapter is Bentley.PointCloud.DisplayStyleNavObject) { if (styleFound) { return false; } styleFound = true; } } return true; }

  /// <summary>
  /// The tool settings window is looked up, and it is hidden only when the lookup returns a
  /// non-null window.
  /// </summary>
  internal static unsafe void HideToolSettings(ApplySelectedDisplayStyle* tool) { if (!(0 == (nint)mdlDialog_getToolSettings()))  mdlWindow_show((mswindow*)mdlDialog_getToolSettings(), 0); }

  internal static unsafe void StyleListDestroy(std.DisplayStyleInfoVector* list) { StyleListTidy(list); }

  /// <summary>
  /// Reuses existing storage when it is large enough and reallocates only when the source size
  /// exceeds the current capacity. Elements are 32 bytes, so sizes and pointer steps are multiplied
  /// by 32.
  /// </summary>
  internal static unsafe std.DisplayStyleInfoVector* StyleListAssign(std.DisplayStyleInfoVector* list, std.DisplayStyleInfoVector* _Right)
  {
    // Self-assignment is skipped entirely; the trimming branches would otherwise destroy or
    // overwrite the elements being read.
    if ((nint)list != (nint)_Right)
    {
      DisplayStyleInfo** first = (DisplayStyleInfo**)((nint)list + 4);
      DisplayStyleInfo** last = (DisplayStyleInfo**)((nint)list + 8);
      DisplayStyleInfo* rightFirst = *(DisplayStyleInfo**)((nint)_Right + 4);
      DisplayStyleInfo* rightLast = *(DisplayStyleInfo**)((nint)_Right + 8);
      uint rightSize = StyleListSize(_Right);
      // An empty source clears the list but keeps its storage for later use.
      if (rightSize == 0u) { StyleListClear(list); }
      else if (rightSize <= StyleListSize(list))
      {
        // The source fits within the live elements. The first rightSize elements are assigned
        // over, the leftover ones are destroyed, and last moves to first plus rightSize*32. For
        // example, with size 5 and source 3, elements 0 to 2 are assigned, 3 and 4 are destroyed,
        // and last becomes first+96.
        DestroyStyles(CopyStyles(rightFirst, rightLast, *first), *last, (std.DisplayStyleInfoAllocator*)list);
        *last = (DisplayStyleInfo*)((int)rightSize * 32 + (nint)(*first));
      }
      else if (rightSize <= StyleListCapacity(list))
      {
        // Splits the source at the current size. The first part is assigned over live elements and
        // the rest is constructed into raw capacity by StyleCopyUninitialized.
        DisplayStyleInfo* rightMid = (DisplayStyleInfo*)((int)(StyleListSize(list) * 32u) + (nint)rightFirst);
        // For example, with size 2, capacity 8 and source 5, two elements are assigned here and
        // the remaining three are copy-constructed after them.
        CopyStyles(rightFirst, rightMid, *first);
        *last = StyleCopyUninitialized(rightMid, rightLast, *last, (std.DisplayStyleInfoAllocator*)list);
      }
      else
      {
        // The capacity is too small. All live elements are destroyed and the block freed, and
        // StyleListAllocate then zeros the three pointers before allocating exactly rightSize
        // slots, so no freed address remains in the list.
        if (*first != null) { DestroyStyles(*first, *last, (std.DisplayStyleInfoAllocator*)list); delete(*first); }
        // StyleListAllocate returns true only for a non-zero request, and rightSize is non-zero on
        // this branch, so the copy always runs here.
        if (StyleListAllocate(list, rightSize)) { *last = StyleCopyUninitialized(rightFirst, rightLast, *first, (std.DisplayStyleInfoAllocator*)list); }
      }
    }
    return list;
  }
  
  /// <summary>
  /// Compares only the first 4 bytes of each iterator, the element address they hold.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IteratorNotEqual(std.DisplayStyleInfoIterator* iterator, std.DisplayStyleInfoIterator* _Right) { return *(int*)iterator != *(int*)_Right; }

  /// <summary>
  /// Capacity is (end minus first) shifted right by 5, that is, divided by 32. A null first reads
  /// as 0. For example, 256 bytes of storage give 8.
  /// </summary>
  internal static unsafe uint StyleListCapacity(std.DisplayStyleInfoVector* list) {  uint first = (uint)(*(int*)((nint)list + 4)); int capacity; if (first == 0u) { capacity = 0; } else { capacity = *(int*)((nint)list + 12) - (int)first >> 5; } return (uint)capacity; }
  
  /// <summary>
  /// Size uses the last pointer at offset 8 the same way. A list with first == last has size 0 but
  /// may still have capacity.
  /// </summary>
  internal static unsafe uint StyleListSize(std.DisplayStyleInfoVector* list) {  uint first = (uint)(*(int*)((nint)list + 4)); int size; if (first == 0u) { size = 0; } else { size = *(int*)((nint)list + 8) - (int)first >> 5; } return (uint)size; }
  
  /// <summary>
  /// Always zeroes the three pointers first, so a zero request leaves an empty list and returns
  /// false. More than 134217727 elements (32 bytes each) would overflow a 32-bit size, so that case
  /// raises through ThrowStyleListTooLong().
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool StyleListAllocate(std.DisplayStyleInfoVector* list, uint _Capacity) {  *(int*)((nint)list + 4) = 0; *(int*)((nint)list + 8) = 0; *(int*)((nint)list + 12) = 0; if (_Capacity == 0u) { return false; } if (134217727u < _Capacity) { ThrowStyleListTooLong(); } DisplayStyleInfo* storage = StyleAllocate(_Capacity, 0); *(DisplayStyleInfo**)((nint)list + 4) = storage; *(DisplayStyleInfo**)((nint)list + 8) = storage; *(DisplayStyleInfo**)((nint)list + 12) = (DisplayStyleInfo*)((int)_Capacity * 32 + (nint)storage); return true; }
  
  /// <summary>
  /// Destroys the live range, frees the block and zeros all three pointers, so calling it again or
  /// destroying the list later does nothing more.
  /// </summary>
  internal static unsafe void StyleListTidy(std.DisplayStyleInfoVector* list) {  DisplayStyleInfo* first = *(DisplayStyleInfo**)((nint)list + 4); if (first != null) { DestroyStyles(first, *(DisplayStyleInfo**)((nint)list + 8), (std.DisplayStyleInfoAllocator*)list); delete(first); } *(int*)((nint)list + 4) = 0; *(int*)((nint)list + 8) = 0; *(int*)((nint)list + 12) = 0; }
  
  /// <summary>
  /// Constructs _Count copies of _Val in raw storage at _Ptr and returns the address just past
  /// them. A count of 3 returns _Ptr+96.
  /// </summary>
  internal static unsafe DisplayStyleInfo* StyleListFill(std.DisplayStyleInfoVector* list, DisplayStyleInfo* _Ptr, uint _Count, DisplayStyleInfo* _Val) { StyleFillUninitialized(_Ptr, _Count, _Val, (std.DisplayStyleInfoAllocator*)list); return (DisplayStyleInfo*)((int)(_Count * 32u) + (nint)_Ptr); }

  /// <summary>
  /// The block is released with delete; the count is not needed for that.
  /// </summary>
  internal static unsafe void StyleAllocatorDeallocate(std.DisplayStyleInfoAllocator* allocator, DisplayStyleInfo* _Ptr, uint count) { delete(_Ptr); }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool StringNotEqual(std.StdWString* _Left, std.StdWString* _Right) { return !StringEqual(_Left, _Right); }

  internal static unsafe DisplayStyleInfo* StyleListCopyRange(std.DisplayStyleInfoVector* list, std.DisplayStyleInfoIterator _First, std.DisplayStyleInfoIterator _Last, DisplayStyleInfo* _Ptr) { return StyleCopyRangeUninitialized(_First, _Last, _Ptr, (std.DisplayStyleInfoAllocator*)list); }

  /// <summary>
  /// Assigns into elements that already exist, stepping 32 bytes, and returns one past the last
  /// written slot. An empty range returns _Dest unchanged.
  /// </summary>
  internal static unsafe DisplayStyleInfo* CopyStyles(DisplayStyleInfo* _First, DisplayStyleInfo* _Last, DisplayStyleInfo* _Dest) {  DisplayStyleInfo* source; DisplayStyleInfo* dest = _Dest; source = _First; if ((nint)_First != (nint)_Last) {  do {  StyleAssign(dest, source); dest = (DisplayStyleInfo*)((nint)dest + 32); source = (DisplayStyleInfo*)((nint)source + 32); } while ((nint)source != (nint)_Last); } return dest; }

  /// <summary>
  /// Runs StyleDestroy on each element but frees no storage; callers follow it with delete or keep
  /// the block for reuse.
  /// </summary>
  internal static unsafe void DestroyStyles(DisplayStyleInfo* _First, DisplayStyleInfo* _Last, std.DisplayStyleInfoAllocator* _Al) {  DisplayStyleInfo* current = _First; if ((nint)_First != (nint)_Last) {  do {  StyleDestroy(current); current = (DisplayStyleInfo*)((nint)current + 32); } while ((nint)current != (nint)_Last); } }

  internal static unsafe DisplayStyleInfo* StyleListCopy(std.DisplayStyleInfoVector* list, DisplayStyleInfo* _First, DisplayStyleInfo* _Last, DisplayStyleInfo* _Ptr) { return StyleCopyUninitialized(_First, _Last, _Ptr, (std.DisplayStyleInfoAllocator*)list); }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool StringEqual(std.StdWString* _Left, std.StdWString* _Right) { return StringCompare(_Left, _Right) == 0; }
  
  /// <summary>
  /// Assigns the same value into every existing element in the range.
  /// </summary>
  internal static unsafe void FillStyles(DisplayStyleInfo* _First, DisplayStyleInfo* _Last, DisplayStyleInfo* _Val) {  if ((nint)_First != (nint)_Last) {  do {  StyleAssign(_First, _Val); _First = (DisplayStyleInfo*)((nint)_First + 32); } while ((nint)_First != (nint)_Last); } }

  /// <summary>
  /// A record is assigned in two parts: the leading part through StyleBaseAssign, then the name
  /// string at offset 4 through WStringAssign.
  /// </summary>
  internal static unsafe DisplayStyleInfo* StyleAssign(DisplayStyleInfo* target, DisplayStyleInfo* source) { StyleBaseAssign((Bentley.cf*)target, (Bentley.cf*)source); WStringAssign((Bentley.WString*)((nint)target + 4), (Bentley.WString*)((nint)source + 4)); return target; }

  /// <summary>
  /// Compares the whole left string with the right string's buffer and full length.
  /// </summary>
  internal static unsafe int StringCompare(std.StdWString* str, std.StdWString* _Right) {  uint rightSize = (uint)(*(int*)((nint)_Right + 20)); return StringCompare(str, 0u, (uint)(*(int*)((nint)str + 20)), StringConstBuffer(_Right), rightSize); }

  /// <summary>
  /// _N0 is clipped to what lies past _Off, and only the shorter length is compared char by char.
  /// If those chars are equal, the shorter string sorts first. For example, "abc" against "abcd"
  /// compares 3 equal chars and returns -1 because 3 &lt; 4.
  /// </summary>
  internal static unsafe int StringCompare(std.StdWString* str, uint _Off, uint _N0, char* _Ptr, uint _Count) {  if ((uint)(*(int*)((nint)str + 20)) < _Off) { ThrowOutOfRange(); } int lengthResult, result; uint compared, compareCount; uint available = (uint)(*(int*)((nint)str + 20)) - _Off; if (available < _N0) { _N0 = available; } if (_N0 < _Count) { compareCount = _N0; } else { compareCount = _Count; } compared = (uint)CharTraitsCompare((char*)((int)(_Off * 2u) + (nint)StringConstBuffer(str)), _Ptr, compareCount); if (compared != 0u) { result = (int)compared; } else {  if (_N0 < _Count) { lengthResult = -1; } else {  int longer; if (_N0 != _Count) { longer = 1; } else { longer = 0; } lengthResult = longer; } result = lengthResult; } return result; }
  
  /// <summary>
  /// Walks from the end toward the start, writing each element before the ones below it. A range
  /// shifted to higher addresses within the same block is therefore read before it is overwritten.
  /// Returns the new start of the destination. The three tag parameters only pick this overload.
  /// </summary>
  internal static unsafe DisplayStyleInfo* CopyStylesBackward(DisplayStyleInfo* _First, DisplayStyleInfo* _Last, DisplayStyleInfo* _Dest, std.random_access_iterator_tag iteratorTag, std._Nonscalar_ptr_iterator_tag pointerTag, std._Range_checked_iterator_tag checkedTag) { if ((nint)_First != (nint)_Last) {  do {  _Last = (DisplayStyleInfo*)((nint)_Last - 32); _Dest = (DisplayStyleInfo*)((nint)_Dest - 32); StyleAssign(_Dest, _Last); } while ((nint)_Last != (nint)_First); } return _Dest; }
  
  /// <summary>
  /// If StyleCopyConstruct throws, the matching placement delete runs, which here does nothing. A null target skips
  /// construction but still counts as done.
  /// </summary>
  internal static unsafe void ConstructStyle(DisplayStyleInfo* _Ptr, DisplayStyleInfo* _Val) {  DisplayStyleInfo* target = _Ptr; bool constructed = false; try { if (_Ptr != null) { StyleCopyConstruct(_Ptr, _Val); } constructed = true; } finally { if (!constructed) { delete(target, _Ptr); } } }
  
  /// <summary>
  /// These tool hooks give fixed answers. The input, button, wheel and key handlers return false,
  /// the query hooks return false, and the view and no-op hooks do nothing.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool On3DInput(Bentley.Ustn.MstnTool* tool, Bentley.Ustn.Mstn3DInputEvent* inputEvent) { return false; }

  internal static unsafe void OnViewChanged(Bentley.Ustn.MstnViewTool* tool, int oldViewIndex, int newViewIndex) { }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ToolDefaultQuery1(Bentley.Ustn.MstnTool* tool) { return false; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ToolDefaultQuery2(Bentley.Ustn.MstnTool* tool) { return false; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ToolDefaultQuery3(Bentley.Ustn.MstnTool* tool) { return false; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ToolDefaultQuery4(Bentley.Ustn.MstnTool* tool) { return false; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ToolDefaultQuery5(Bentley.Ustn.MstnTool* tool) { return false; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OnViewportInput(Bentley.Ustn.MstnViewTool* tool, Bentley.Ustn.Viewport* viewport, inputq_element* input) { return false; }

  /// <summary>
  /// Returns 32768 for every index.
  /// </summary>
  internal static unsafe int GetToolDefaultValue(Bentley.Ustn.MstnTool* tool, int index) { return 32768; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ToolDefaultQuery6(Bentley.Ustn.MstnTool* tool) { return false; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OnModifierKeyTransition(Bentley.Ustn.MstnTool* tool, [MarshalAs(UnmanagedType.U1)] bool wentDown, int key) { return false; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OnMouseWheel(Bentley.Ustn.MstnTool* tool, Bentley.Ustn.MstnMouseWheelEvent* ev) { return false; }
  
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OnButton1(Bentley.Ustn.MstnTool* tool, Bentley.Ustn.MstnButtonEvent* ev) { return false; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OnButton2(Bentley.Ustn.MstnTool* tool, Bentley.Ustn.MstnButtonEvent* ev) { return false; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OnButton3(Bentley.Ustn.MstnTool* tool, Bentley.Ustn.MstnButtonEvent* ev) { return false; }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OnButton4(Bentley.Ustn.MstnTool* tool, Bentley.Ustn.MstnButtonEvent* ev) { return false; }
  
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool OnButton5(Bentley.Ustn.MstnTool* tool, Bentley.Ustn.MstnButtonEvent* ev) { return false; }

  internal static unsafe void OnViewportEvent(Bentley.Ustn.MstnTool* tool, Bentley.Ustn.Viewport* vp) { }

  internal static unsafe void ToolNoOp1(Bentley.Ustn.MstnTool* tool) { }

  /// <summary>
  /// Unlike the other default queries, this hook always answers true.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool ToolDefaultTrue(Bentley.Ustn.MstnTool* tool) { return true; }

  /// <summary>
  /// Adds one to the count at offset 4 and returns the new value, so a count of 1 becomes 2 and 2
  /// is returned.
  /// </summary>
  internal static unsafe uint AddRef(Bentley.Ustn.UstnRefCountedBase* counted) { *(int*)((nint)counted + 4) = *(int*)((nint)counted + 4) + 1; return (uint)(*(int*)((nint)counted + 4)); }

  /// <summary>
  /// A no-op placement delete, called by ConstructStyle only when copy-construction throws.
  /// </summary>
  internal static unsafe void delete(void* pointer, void* place) { }

  internal static unsafe void ToolNoOp2(Bentley.Ustn.MstnTool* tool) { }

  /// <summary>
  /// Returns null when the byte at offset 4 is set. Otherwise, the first call copies the rooted
  /// managed string into memory from Marshal.StringToHGlobalUni and caches the pointer at offset
  /// 16, and later calls return that same pointer. Such memory is released with
  /// Marshal.FreeHGlobal.
  /// </summary>
  internal static unsafe char* ScopedStringGetChars(Bentley.Interop.ScopedString* scoped) { if (*(byte*)((nint)scoped + 4) != 0) { return null; } if (0 == *(int*)((nint)scoped + 16)) {  IntPtr chars = Marshal.StringToHGlobalUni(GcRootGetString((StringRoot*)((nint)scoped + 8))); *(char**)((nint)scoped + 16) = (char*)chars.ToPointer(); } return *(char**)((nint)scoped + 16); }
  
  /// <summary>
  /// The root holds a GCHandle stored as a 32-bit int. It is turned back into a handle, and the
  /// target is cast to string, which is null for a freshly constructed root.
  /// </summary>
  internal static unsafe string GcRootGetString(StringRoot* root) {  IntPtr pointer = new IntPtr(*(int*)root); GCHandle handle = (GCHandle)pointer; return (string)handle.Target; }

  /// <summary>
  /// Frees the handle and zeros the slot. Converting a zero IntPtr back to a GCHandle throws, so
  /// the root must be constructed again before it is reused.
  /// </summary>
  [DebuggerStepThrough] internal static unsafe void GcRootFree(StringRoot* root) {  IntPtr pointer = new IntPtr(*(int*)root); GCHandle handle = (GCHandle)pointer; handle.Free(); *(int*)root = 0; }

  /// <summary>
  /// Allocates a normal handle with a null target. GcRootAssign then sets the string, and
  /// GcRootFree must release the handle.
  /// </summary>
  [DebuggerStepThrough] internal static unsafe StringRoot* GcRootConstruct(StringRoot* root) {  IntPtr pointer = (IntPtr)GCHandle.Alloc(null); *(int*)root = (int)pointer; return root; }

  /// <summary>
  /// Replaces the target of the existing handle; no new handle is allocated.
  /// </summary>
  [DebuggerStepThrough] internal static unsafe StringRoot* GcRootAssign(StringRoot* root, string t) {  IntPtr pointer = new IntPtr(*(int*)root); GCHandle handle = (GCHandle)pointer; handle.Target = t; return root; }

  internal static unsafe void ToolNoOp3(Bentley.Ustn.MstnTool* tool) { }

  internal static unsafe Bentley.WString* WStringConstruct(Bentley.WString* target) { StringConstruct((std.StdWString*)target); return target; }
  
  /// <summary>
  /// Sets up an empty string in its inline state: capacity 7 and length 0.
  /// </summary>
  internal static unsafe std.StdWString* StringConstruct(std.StdWString* str) { *(int*)((nint)str + 24) = 7; StringSetLength(str, 0u); return str; }
  
  internal static unsafe Bentley.WString* WStringConstruct(Bentley.WString* target, char* source) { StringConstruct((std.StdWString*)target, source); return target; }

  internal static unsafe std.StdWString* StringConstruct(std.StdWString* str, char* _Ptr) { *(int*)((nint)str + 24) = 7; StringSetLength(str, 0u); StringAssign(str, _Ptr); return str; }

  /// <summary>
  /// Takes the length from CharTraitsLength, counting up to the terminator, and copies that many
  /// chars.
  /// </summary>
  internal static unsafe std.StdWString* StringAssign(std.StdWString* str, char* _Ptr) { return StringAssignChars(str, _Ptr, CharTraitsLength(_Ptr)); }

  /// <summary>
  /// True only for addresses in the half-open byte range from the buffer start to start+length*2.
  /// For example, with length 4, buffer+6 is inside and buffer+8, the terminator slot, is not.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool StringInside(std.StdWString* str, char* _Ptr) { if ((nuint)_Ptr >= (nuint)StringBuffer(str) && (nuint)(*(int*)((nint)str + 20) * 2 + (nint)StringBuffer(str)) > (nuint)_Ptr) { return true; } return false; }

  internal static unsafe Bentley.Ustn.Element.EditElemHandle* EditElemHandleConstruct(Bentley.Ustn.Element.EditElemHandle* handle, Bentley.IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef) { ElemHandleInit((Bentley.Ustn.Element.ElemHandle*)handle, elRef, modelRef); return handle; }
  
  internal static unsafe Bentley.Ustn.Element.ElemHandle* ElemHandleConstruct(Bentley.Ustn.Element.ElemHandle* handle, Bentley.IElementRef* elRef, Bentley.Ustn.DgnModelRef* modelRef) { ElemHandleInit(handle, elRef, modelRef); return handle; }
  
  /// <summary>
  /// Compares the stored pointers only, not the objects they point to.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool RefPtrNotEqual(Bentley.PointCloudMstnGCSPtr* pointer, Bentley.PointCloudMstnGCSPtr* rhs) { return *(int*)pointer != *(int*)rhs; }
  
  internal static unsafe Bentley.Ustn.PointCloud.PointCloudMstnGCS* RefPtrGet(Bentley.PointCloudMstnGCSPtr* pointer) { return *(Bentley.Ustn.PointCloud.PointCloudMstnGCS**)pointer; }


    /// <summary>
    /// An empty path sends control to AttachMultiple; any other path is attached through
    /// AttachCoincident.
    /// </summary>
    internal static unsafe void AttachPointCloud(sbyte* filepath)
        {
        string path = new string(filepath);
        if (path == string.Empty)
            PointCloudApp.AppObject.AttachMultiple();
        else
            PointCloudApp.AppObject.AttachCoincident(path);
        // Runs after either branch, so the current command restarts however the attach went.
        mdlState_restartCurrentCommandNoHome();
        }

    internal static void ImportPointCloud()
        {
        // Import receives null as its argument.
        PointCloudApp.AppObject.Import(null);
        }

    /// <summary>
    /// Shows FilenameForm modally for the current moniker. Only OK writes the new moniker back
    /// through AssignMoniker, and the return value tells the caller whether that happened.
    /// </summary>
    internal static unsafe bool EditDocumentMoniker(MSDocumentMonikerPtr* moniker)
        {
        FilenameForm form = new FilenameForm(moniker->Pointer);
        DialogResult result = form.ShowDialog();
        if (DialogResult.OK == result)
            AssignMoniker(moniker, form.GetMoniker());
        if (form != null)
            form.Dispose();
        return DialogResult.OK == result;
        }

    /// <summary>
    /// These three entry points forward straight to the application object's tab form methods.
    /// </summary>
    internal static void CloseTabForm()
        {
        PointCloudApp.AppObject.CloseTabForm();
        }

    internal static void ReloadTabForm()
        {
        PointCloudApp.AppObject.ReloadTabForm();
        }

    internal static void ShowTabForm()
        {
        PointCloudApp.AppObject.ShowTabForm();
        }

    /// <summary>
    /// Wraps the base options in a newly allocated extension object and hands that to the extension
    /// overload.
    /// </summary>
    internal static unsafe bool ShowExportOptions(PointCloudExportOptions* options)
        {
        return ShowExportOptions(NewExportOptionsExt(options));
        }

    /// <summary>
    /// Derives Attributes from RequestedAttributes and from the bits the chosen format supports.
    /// Format index 0 adds 16400 (16384|16) to the import type 112 bits, index 1 uses the import
    /// type 104 bits, and any other index uses 1792 (1024|512|256).
    /// </summary>
    internal static unsafe void UpdateExportAttributes(PointCloudExportOptions* options)
        {
        options->SupportedAttributes = 0;
        int formatIndex = options->FormatIndex;
        if (0 == formatIndex)
            options->SupportedAttributes = GetImportFormatAttributes((IPointCloudImportFormat.Type)112) | 16400;
        else if (1 == formatIndex)
            options->SupportedAttributes = GetImportFormatAttributes((IPointCloudImportFormat.Type)104);
        else
            options->SupportedAttributes = 1792;

        // Attributes start as the request, and each rule below then forces or filters one bit.
        int requested = options->RequestedAttributes;
        options->Attributes = requested;
        int supported = options->SupportedAttributes;

        // Bits 16384 and 16 follow the supported set alone, whatever was requested.
        if ((supported & 16384) != 0)
            options->Attributes = requested | 16384;
        else
            options->Attributes = requested & ~16384;

        if ((supported & 16) != 0)
            options->Attributes |= 16;
        else
            options->Attributes &= ~16;

        // Bit 4 survives only if requested and supported has 1024; bit 1 needs 256; bit 2 needs
        // 512 or 8. For example, index 2 with request 7 keeps 4, 1 and 2 and clears 16384 and 16,
        // giving 7.
        if ((requested & 4) != 0 && (supported & 1024) != 0)
            options->Attributes |= 4;
        else
            options->Attributes &= ~4;

        if ((requested & 1) != 0 && (supported & 256) != 0)
            options->Attributes |= 1;
        else
            options->Attributes &= ~1;

        if ((requested & 2) != 0 && ((supported & 512) != 0 || (supported & 8) != 0))
            options->Attributes |= 2;
        else
            options->Attributes &= ~2;
        }

    /// <summary>
    /// Allocates 152 raw bytes and returns null if that fails. If InitExportOptionsExt throws, the
    /// finally block frees the block before the exception propagates, so no half-built object
    /// escapes.
    /// </summary>
    internal static unsafe PointCloudExportOptionsExt* NewExportOptionsExt()
        {
        PointCloudExportOptionsExt* memory = (PointCloudExportOptionsExt*)NativeNew(152u);
        if (memory == null)
            return null;
        bool constructed = false;
        try
            {
            PointCloudExportOptionsExt* result = InitExportOptionsExt(memory);
            constructed = true;
            return result;
            }
        finally
            {
            if (!constructed)
                NativeDelete(memory);
            }
        }

    /// <summary>
    /// Same allocation and cleanup pattern, but the new extension is initialised from the given
    /// base options.
    /// </summary>
    internal static unsafe PointCloudExportOptionsExt* NewExportOptionsExt(PointCloudExportOptions* options)
        {
        PointCloudExportOptionsExt* memory = (PointCloudExportOptionsExt*)NativeNew(152u);
        if (memory == null)
            return null;
        bool constructed = false;
        try
            {
            PointCloudExportOptionsExt* result = InitExportOptionsExt(memory, options);
            constructed = true;
            return result;
            }
        finally
            {
            if (!constructed)
                NativeDelete(memory);
            }
        }

    /// <summary>
    /// A plain pointer cast, so it relies on the base options sitting at the start of the extension
    /// object.
    /// </summary>
    internal static unsafe PointCloudExportOptions* AsExportOptions(PointCloudExportOptionsExt* options)
        {
        return (PointCloudExportOptions*)options;
        }

    internal static unsafe bool GetExportState(PointCloudExportOptionsExt* options)
        {
        // Any non-zero State byte reads as true; SetExportState stores only 1 or 0.
        return options->State != 0;
        }

    internal static unsafe void SetExportState(PointCloudExportOptionsExt* options, bool state)
        {
        options->State = (byte)(state ? 1 : 0);
        }

    internal static unsafe bool IsClassificationEnabled(PointCloudExportOptionsExt* options, byte idx)
        {
        // idx >> 3 picks the byte of ClassificationMask and idx % 8 the bit within it. For
        // example, idx 13 tests bit 5 (mask 32) of byte 1.
        return 0 != ((1 << idx % 8) & options->ClassificationMask[idx >> 3]);
        }

    /// <summary>
    /// Sets or clears one bit using the same byte and bit split as IsClassificationEnabled, leaving
    /// the other bits of that byte unchanged.
    /// </summary>
    internal static unsafe void SetClassificationEnabled(PointCloudExportOptionsExt* options, byte idx, bool state)
        {
        int index = idx >> 3;
        int bit = idx % 8;
        if (state)
            options->ClassificationMask[index] = (byte)((1 << bit) | options->ClassificationMask[index]);
        else
            options->ClassificationMask[index] = (byte)(~(1 << bit) & options->ClassificationMask[index]);
        }

    internal static unsafe TakeGeoCSFrom GetTakeGeoCSFrom(PointCloudExportOptionsExt* options)
        {
        // Returns the selectionMode field of the extension as stored.
        return options->selectionMode;
        }
}

/*
 * Managed helpers over native storage for printer-configuration records and arrays of doubles,
 * together with GCHandle wrappers, print message routing, progress-form control and EC property
 * and query utilities. The vector helpers read a block whose 32-bit words at offsets 4, 8 and 12
 * hold the start of storage, the end of the used elements and the end of storage. Allocate sets
 * these words, Size and Capacity derive counts from them, First and Last copy the start and
 * used-end words into iterators, and Free destroys the elements and zeroes all three words. An
 * iterator is a single word holding an element pointer, and two iterators are compared by that
 * word, so a loop runs from First until NotEquals against Last returns false. Each handle type
 * keeps a GCHandle as an int in its first word and must be created before its Set, Get or Free is
 * used.
 */
using Bentley;
using Bentley.Collections;
using Bentley.DGNECPlugin;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Expressions;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.UI.MultiPropertyGrid;
using Bentley.ECPlugin.Common;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.Interop;
using Bentley.MicroStation.Print;
using Bentley.Print;
using Bentley.Serialization;
using Bentley.Ustn;
using Bentley.Ustn.Plot;
using std;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;

internal partial class Module1
{
	/// <summary>
	/// The empty test goes through GetProgramSize, so it always agrees with the count that helper
	/// derives from the stored pointers.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ProgramVectorIsEmpty(IntPairD* self)
	{
		return GetProgramSize(self) == 0u;
	}

	/// <summary>
	/// Copies the start-of-storage word at offset 4 into the caller's iterator and returns that
	/// same iterator pointer so that calls can be chained. ProgramVectorLast copies the used-end
	/// word at offset 8, giving a half-open range; neither reads the iterator's old value.
	/// </summary>
	internal unsafe static FontIterator* ProgramVectorFirst(FontVector* self, FontIterator* result)
	{
		*(int*)result = *(int*)((nint)self + 4);
		return result;
	}

	internal unsafe static FontIterator* ProgramVectorLast(FontVector* self, FontIterator* result)
	{
		*(int*)result = *(int*)((nint)self + 8);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FontVectorIsEmpty(FontVector* self)
	{
		return GetFontMapSize(self) == 0u;
	}

	/// <summary>
	/// This uses the same start/used-end pattern as the pair above, applied here to a FormVector.
	/// </summary>
	internal unsafe static FormIterator* FontVectorFirst(FormVector* self, FormIterator* result)
	{
		*(int*)result = *(int*)((nint)self + 4);
		return result;
	}

	internal unsafe static FormIterator* FontVectorLast(FormVector* self, FormIterator* result)
	{
		*(int*)result = *(int*)((nint)self + 8);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FormVectorIsEmpty(FormVector* self)
	{
		return GetFormSize(self) == 0u;
	}

	/// <summary>
	/// This is the same pattern again for pen maps, and SymbolAssignVectorFirst/Last below repeat
	/// it for symbol assignments.
	/// </summary>
	internal unsafe static PenMapIterator* PenMapVectorFirst(PenMapVector* self, PenMapIterator* result)
	{
		*(int*)result = *(int*)((nint)self + 4);
		return result;
	}

	internal unsafe static PenMapIterator* PenMapVectorLast(PenMapVector* self, PenMapIterator* result)
	{
		*(int*)result = *(int*)((nint)self + 8);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PenMapVectorIsEmpty(PenMapVector* self)
	{
		return GetPenMapSize(self) == 0u;
	}

	internal unsafe static SymbolAssignIterator* SymbolAssignVectorFirst(SymbolAssignVector* self, SymbolAssignIterator* result)
	{
		*(int*)result = *(int*)((nint)self + 4);
		return result;
	}

	internal unsafe static SymbolAssignIterator* SymbolAssignVectorLast(SymbolAssignVector* self, SymbolAssignIterator* result)
	{
		*(int*)result = *(int*)((nint)self + 8);
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SymbolAssignVectorIsEmpty(SymbolAssignVector* self)
	{
		return GetSymbolAssignSize(self) == 0u;
	}

	/// <summary>
	/// The iterator's only word is reinterpreted as the element pointer. The result is valid to
	/// dereference only while the iterator lies before the used end of its vector.
	/// </summary>
	internal unsafe static double* DoubleIteratorPointer(DoubleIterator* self)
	{
		return (double*)*(int*)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DoubleIteratorNotEquals(DoubleIterator* self, DoubleIterator* _Right)
	{
		// Equality is purely pointer identity, so only iterators taken from the same vector give a
		// meaningful loop bound.
		return *(int*)self != *(int*)_Right;
	}

	internal unsafe static PrinterConfigurationPenMap* PenMapIteratorCurrent(PenMapIterator* self)
	{
		return (PrinterConfigurationPenMap*)*(int*)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool PenMapIteratorNotEquals(PenMapIterator* self, PenMapIterator* _Right)
	{
		return *(int*)self != *(int*)_Right;
	}

	internal unsafe static PrinterConfigurationFontMap* FontIteratorCurrent(FontIterator* self)
	{
		return (PrinterConfigurationFontMap*)*(int*)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FontIteratorNotEquals(FontIterator* self, FontIterator* _Right)
	{
		return *(int*)self != *(int*)_Right;
	}

	internal unsafe static PrinterConfigurationForm* FormIteratorCurrent(FormIterator* self)
	{
		return (PrinterConfigurationForm*)*(int*)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FormIteratorNotEquals(FormIterator* self, FormIterator* _Right)
	{
		return *(int*)self != *(int*)_Right;
	}

	internal unsafe static PrinterConfigurationSymbolAssign* SymbolAssignIteratorCurrent(SymbolAssignIterator* self)
	{
		return (PrinterConfigurationSymbolAssign*)*(int*)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SymbolAssignIteratorNotEquals(SymbolAssignIterator* self, SymbolAssignIterator* _Right)
	{
		return *(int*)self != *(int*)_Right;
	}

	/// <summary>
	/// The Command, Program and CustomProperty iterators repeat the single-word current/compare
	/// pattern. The program iterator is typed as IntValueD here.
	/// </summary>
	internal unsafe static PrinterConfigurationCommand* CommandIteratorCurrent(CommandIterator* self)
	{
		return (PrinterConfigurationCommand*)*(int*)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CommandIteratorNotEquals(CommandIterator* self, CommandIterator* _Right)
	{
		return *(int*)self != *(int*)_Right;
	}

	internal unsafe static PrinterConfigurationProgram* ProgramIteratorCurrent(IntValueD* self)
	{
		return (PrinterConfigurationProgram*)*(int*)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ProgramIteratorNotEquals(IntValueD* self, IntValueD* _Right)
	{
		return *(int*)self != *(int*)_Right;
	}

	internal unsafe static PrinterConfigurationCustomProperty* CustomPropertyIteratorCurrent(CustomPropertyIterator* self)
	{
		return (PrinterConfigurationCustomProperty*)*(int*)self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CustomPropertyIteratorNotEquals(CustomPropertyIterator* self, CustomPropertyIterator* _Right)
	{
		return *(int*)self != *(int*)_Right;
	}

	internal unsafe static uint DoubleVectorSize(DoubleVector* self)
	{
		// A zero start word means the vector was never given storage, and in that case the size is
		// 0. Otherwise the byte gap to the used end is divided by 8 through the shift, so a start
		// of 0x1000 and a used end of 0x1018 give 24 >> 3 = 3 doubles.
		uint first = (uint)*(int*)((nint)self + 4);
		return (first != 0) ? ((uint)(*(int*)((nint)self + 8) - (int)first >> 3)) : 0u;
	}

	internal unsafe static int ApplyPrinterConfigFile(char* prnCfgFileHfs, PrinterConfiguration* prnCfg)
	{
		// The file is loaded into an EC instance and then applied to prnCfg. The result is 0 only
		// when both steps succeed, and 32768 is returned when the load yields null or the apply
		// returns nonzero.
		IECInstance iECInstance = LoadPrinterConfigInstance(prnCfgFileHfs, false);
		return (iECInstance == null) ? 32768 : ((0 == ApplyPrinterConfigInstance(prnCfg, iECInstance)) ? 0 : 32768);
	}

	internal unsafe static DoubleVector* DoubleVectorInitialize(DoubleVector* self)
	{
		// Allocating with capacity 0 only zeroes the three words and returns false, which leaves
		// an empty vector with no buffer.
		DoubleVectorAllocate(self, 0u);
		return self;
	}

	internal unsafe static void DoubleVectorRelease(DoubleVector* self)
	{
		// The Release helpers delegate to Free, so the pointer words are zero afterwards and a
		// second release finds nothing to delete.
		DoubleVectorFree(self);
	}

	internal unsafe static void ProgramVectorRelease(IntPairD* self)
	{
		ProgramVectorFree(self);
	}

	internal unsafe static void FontVectorRelease(FontVector* self)
	{
		FontVectorFree(self);
	}

	internal unsafe static void FormVectorRelease(FormVector* self)
	{
		FormVectorFree(self);
	}

	/// <summary>
	/// All three words are zeroed first, so the zero-capacity path and any caller that inspects the
	/// vector afterwards see a consistent empty state.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool DoubleVectorAllocate(DoubleVector* self, uint _Capacity)
	{
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 12) = 0;
		uint count = _Capacity;
		bool result;
		if (count == 0)
		{
			result = false;
		}
		else
		{
			// Any count above this limit goes to ThrowDoubleVectorTooLong before any memory is
			// requested.
			if (536870911 < count)
			{
				ThrowDoubleVectorTooLong();
			}
			// The start and the used end both point at the new buffer, so the vector holds no
			// elements yet. The end of storage lies count × 8 bytes further on; for example, a
			// capacity of 4 places it 32 bytes past the start.
			double* buffer = AllocateDoubles(_Capacity, 0);
			*(int*)((nint)self + 4) = (int)buffer;
			*(int*)((nint)self + 8) = (int)buffer;
			*(int*)((nint)self + 12) = (int)buffer + (int)count * 8;
			result = true;
		}
		return result;
	}

	internal unsafe static void DoubleVectorFree(DoubleVector* self)
	{
		// Doubles have no per-element destroy step here, so the buffer is deleted directly. The
		// words are then zeroed, which makes repeated calls harmless.
		uint first = (uint)*(int*)((nint)self + 4);
		if (first != 0)
		{
			delete((void*)first);
		}
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 12) = 0;
	}

	/// <summary>
	/// This follows the same layout as DoubleVectorAllocate with a 44-byte stride per program
	/// record. A capacity of 3 therefore places the end of storage 132 bytes past the start.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ProgramVectorAllocate(IntPairD* self, uint _Capacity)
	{
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 12) = 0;
		uint count = _Capacity;
		bool result;
		if (count == 0)
		{
			result = false;
		}
		else
		{
			if (97612893 < count)
			{
				ThrowProgramVectorTooLong();
			}
			PrinterConfigurationProgram* buffer = AllocatePrograms(_Capacity, 0);
			*(int*)((nint)self + 4) = (int)buffer;
			*(int*)((nint)self + 8) = (int)buffer;
			*(int*)((nint)self + 12) = (int)buffer + (int)count * 44;
			result = true;
		}
		return result;
	}

	internal unsafe static void ProgramVectorFree(IntPairD* self)
	{
		// The live range [start, used end) is destroyed before the block is deleted, so each
		// record runs its own cleanup first. The vector itself is passed as the allocator argument
		// to DestroyProgramRange.
		uint first = (uint)*(int*)((nint)self + 4);
		if (first != 0)
		{
			DestroyProgramRange((PrinterConfigurationProgram*)first, (PrinterConfigurationProgram*)*(int*)((nint)self + 8), (NativeValueE*)self);
			delete((void*)*(int*)((nint)self + 4));
		}
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 12) = 0;
	}

	/// <summary>
	/// Font maps use a 104-byte stride and their own count limit. Apart from that, the steps match
	/// the other Allocate methods.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FontVectorAllocate(FontVector* self, uint _Capacity)
	{
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 12) = 0;
		uint count = _Capacity;
		bool result;
		if (count == 0)
		{
			result = false;
		}
		else
		{
			if (41297762 < count)
			{
				ThrowFontVectorTooLong();
			}
			PrinterConfigurationFontMap* buffer = AllocateFontMaps(_Capacity, 0);
			*(int*)((nint)self + 4) = (int)buffer;
			*(int*)((nint)self + 8) = (int)buffer;
			*(int*)((nint)self + 12) = (int)buffer + (int)count * 104;
			result = true;
		}
		return result;
	}

	internal unsafe static void FontVectorFree(FontVector* self)
	{
		// The order is destroy live font maps, delete storage, then zero the three words, just as
		// in ProgramVectorFree.
		uint first = (uint)*(int*)((nint)self + 4);
		if (first != 0)
		{
			DestroyFontMapRange((PrinterConfigurationFontMap*)first, (PrinterConfigurationFontMap*)*(int*)((nint)self + 8), (NativeValueA2*)self);
			delete((void*)*(int*)((nint)self + 4));
		}
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 12) = 0;
	}

	/// <summary>
	/// Forms use a 168-byte stride, so a capacity of 2 sets the end of storage 336 bytes past the
	/// start.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool FormVectorAllocate(FormVector* self, uint _Capacity)
	{
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 12) = 0;
		uint count = _Capacity;
		bool result;
		if (count == 0)
		{
			result = false;
		}
		else
		{
			if (25565281 < count)
			{
				ThrowFormVectorTooLong();
			}
			PrinterConfigurationForm* buffer = AllocateForms(_Capacity, 0);
			*(int*)((nint)self + 4) = (int)buffer;
			*(int*)((nint)self + 8) = (int)buffer;
			*(int*)((nint)self + 12) = (int)buffer + (int)count * 168;
			result = true;
		}
		return result;
	}

	internal unsafe static void FormVectorFree(FormVector* self)
	{
		uint first = (uint)*(int*)((nint)self + 4);
		if (first != 0)
		{
			DestroyFormRange((PrinterConfigurationForm*)first, (PrinterConfigurationForm*)*(int*)((nint)self + 8), (NativeValueB2*)self);
			delete((void*)*(int*)((nint)self + 4));
		}
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(int*)((nint)self + 12) = 0;
	}

	/// <summary>
	/// The count is ignored because the whole block is released with a single delete of its start
	/// pointer.
	/// </summary>
	internal unsafe static void DoubleAllocatorDeallocate(NativeValueB* self, double* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static char* WideStringSearch(char* _Str, char* _SubStr)
	{
		// This is a thin pass-through to SearchWideString, kept so that callers go through a
		// single named entry point.
		return SearchWideString(_Str, _SubStr);
	}

	internal unsafe static void WStringDispose(WString* self)
	{
		// The string's storage is handed to ResetStringBuffer together with the flag and size
		// arguments shown.
		ResetStringBuffer((StringStorage*)self, true, 0u);
	}

	/// <summary>
	/// Text is written to the plot message views and can also be echoed to the message center. A
	/// null text means nothing is reported at all, not even the details.
	/// </summary>
	internal unsafe static void ReportPrintMessage(int priority, char* text, char* details)
	{
		sbyte* detailsBuffer = null;
		if (text != null)
		{
			// Priority 10 goes to the error view and every other priority goes to the general
			// message view. In both cases the details are written as a second entry only when they
			// are present and non-empty.
			if (priority == 10)
			{
				mdlPlot_DBERRVW(text, 0);
				if (details != null && 0 != *(short*)details)
				{
					mdlPlot_DBERRVW(details, 0);
				}
			}
			else
			{
				mdlPlot_DBMSGVW(text, 0);
				if (details != null && 0 != *(short*)details)
				{
					mdlPlot_DBMSGVW(details, 0);
				}
			}
			// The message-center echo runs only when the byte at offset 6 of mgds_modesP is zero.
			if (0 == *(byte*)((nint)mgds_modesP + 6))
			{
				char* textEnd = text;
				if (0 != *(short*)text)
				{
					do
					{
						textEnd++;
					}
					while (0 != *(short*)textEnd);
				}
				// The byte count is the UTF-16 length times two plus two, so "abc" gives 3 × 2 + 2
				// = 8 bytes. That covers the terminator for the single-byte conversion that
				// follows.
				int byteCount = ((int)textEnd - (int)text >> 1) * 2 + 2;
				sbyte* textBuffer = (sbyte*)malloc((uint)byteCount);
				// Code page 0 is the system ANSI page. A length of -1 makes WideCharToMultiByte
				// convert up to and including the terminating null.
				WideCharToMultiByte(0u, 0u, text, -1, textBuffer, byteCount, null, null);
				AppendBytes(textBuffer, 10, textBuffer);
				if (details != null)
				{
					char* detailsEnd = details;
					if (0 != *(short*)details)
					{
						do
						{
							detailsEnd++;
						}
						while (0 != *(short*)detailsEnd);
					}
					byteCount = ((int)detailsEnd - (int)details >> 1) * 2 + 2;
					detailsBuffer = (sbyte*)malloc((uint)byteCount);
					WideCharToMultiByte(0u, 0u, details, -1, detailsBuffer, byteCount, null, null);
					AppendBytes(detailsBuffer, 10, detailsBuffer);
				}
				// detailsBuffer remains null when details is null, and both malloc'd buffers are
				// freed right after the call.
				mdlOutput_messageCenter(priority, textBuffer, detailsBuffer, 0);
				if (textBuffer != null)
				{
					free(textBuffer);
				}
				if (detailsBuffer != null)
				{
					free(detailsBuffer);
				}
			}
		}
	}

	/// <summary>
	/// With no subscriber to s_onUserMessage, the message falls back to the plot message views and
	/// the key is dropped. Otherwise a UserMessage is built and passed to
	/// PrintFoundation.OutputMessage.
	/// </summary>
	internal unsafe static void ReportUserMessage(int priority, char* text, char* details, char* key)
	{
		if (null == PrintFoundation.s_onUserMessage)
		{
			ReportPrintMessage(priority, text, details);
		}
		else
		{
			UserMessageSeverity severity;
			// Priority 10 maps to Error, 11 to Warning and 12 to Info, and any other value maps to
			// Debug.
			switch (priority)
			{
			case 10:
				severity = UserMessageSeverity.Error;
				break;
			case 11:
				severity = UserMessageSeverity.Warning;
				break;
			default:
				severity = ((priority != 12) ? UserMessageSeverity.Debug : UserMessageSeverity.Info);
				break;
			}
			string message = new string(text);
			// Missing details or key become empty strings, so the UserMessage never receives null
			// for them.
			string detailsText = (details != null) ? new string(details) : string.Empty;
			string keyText = (key != null) ? new string(key) : string.Empty;
			PrintFoundation.OutputMessage(new UserMessage(severity, message, detailsText, keyText));
		}
	}

	/// <summary>
	/// Allocating with a null target yields a normal handle whose target is set later. The handle's
	/// IntPtr is truncated to an int and stored in the first word.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static SelectFileHandle* SelectFileHandleCreate(SelectFileHandle* self)
	{
		*(int*)self = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
		return self;
	}

	[DebuggerStepThrough]
	internal unsafe static void SelectFileHandleFree(SelectFileHandle* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static SelectFileHandle* SelectFileHandleSetTarget(SelectFileHandle* self, SelectFileDelegate t)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Target = t;
		return self;
	}

	internal unsafe static SelectFileDelegate SelectFileHandleGetTarget(SelectFileHandle* self)
	{
		// The cast to SelectFileDelegate fails if some other kind of object was stored as the
		// target, while a null target simply returns null.
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		return (SelectFileDelegate)handle.Target;
	}

	/// <summary>
	/// ObjectHandle repeats the create/free/set/get pattern with an untyped target, so GetTarget
	/// returns whatever was stored without any cast.
	/// </summary>
	[DebuggerStepThrough]
	internal unsafe static ObjectHandle* ObjectHandleCreate(ObjectHandle* self)
	{
		*(int*)self = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
		return self;
	}

	[DebuggerStepThrough]
	internal unsafe static void ObjectHandleFree(ObjectHandle* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static ObjectHandle* ObjectHandleSetTarget(ObjectHandle* self, object t)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Target = t;
		return self;
	}

	internal unsafe static object ObjectHandleGetTarget(ObjectHandle* self)
	{
		IntPtr value = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)value;
		return handle.Target;
	}

	internal unsafe static uint DoubleVectorCapacity(DoubleVector* self)
	{
		// The capacity is measured to the end of storage rather than the used end, so a start of
		// 0x2000 and an end of storage of 0x2040 give 64 >> 3 = 8 slots.
		uint first = (uint)*(int*)((nint)self + 4);
		return (first != 0) ? ((uint)(*(int*)((nint)self + 12) - (int)first >> 3)) : 0u;
	}

	internal unsafe static double* DoubleFillCount(DoubleVector* self, double* _Ptr, uint _Count, double* _Val)
	{
		// After filling, the returned pointer is one past the last written double, which is _Ptr
		// plus _Count × 8 bytes.
		DoubleRangeFillCount(_Ptr, _Count, _Val);
		return (double*)((int)(_Count * 8u) + (nint)_Ptr);
	}

	/// <summary>
	/// Unwrapping is an identity here, because these iterators are already raw pointers.
	/// </summary>
	internal unsafe static NativeValueE2* StringIteratorUnwrap(NativeValueE2* self)
	{
		return self;
	}

	[SpecialName]
	internal unsafe static NativeValueE2* StringIteratorUnwrap(NativeValueE2* self, NativeValueE2* other)
	{
		return self;
	}

	/// <summary>
	/// The count is not used, because the entire node block is released with a single delete.
	/// </summary>
	internal unsafe static void TreeNodeAllocatorDeallocate(TreeNodeAllocator* self, TreeNodeContainer._Node* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}

	internal unsafe static TreeNodeContainer._Node* TreeNodeAllocatorAllocate(TreeNodeAllocator* self, uint _Count)
	{
		return AllocateTreeNodes(_Count, 0);
	}

	/// <summary>
	/// Constructing a node does nothing here; the node memory comes from AllocateTreeNodes.
	/// </summary>
	internal unsafe static void TreeNodeAllocatorConstruct(TreeNodeAllocator* self, TreeNodeContainer._Node* _Ptr)
	{
	}

	internal unsafe static void TreeNodeIteratorAssign(TreeNodeIterator* self, TreeNodeContainer._Node** _Ptr, TreeNodeContainer._Node** _Val)
	{
		// A null destination slot is skipped; otherwise the pointer word is copied from _Val.
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	internal unsafe static void TreeNodeIteratorDestroy(TreeNodeIterator* self, TreeNodeContainer._Node** _Ptr)
	{
	}

	/// <summary>
	/// This has the same null-guarded word copy as TreeNodeIteratorAssign, applied to character
	/// pointers.
	/// </summary>
	internal unsafe static void StringIteratorAssign(NativeValueE2* self, char** _Ptr, char** _Val)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)_Val;
		}
	}

	/// <summary>
	/// The maximum is a fixed constant and does not depend on self.
	/// </summary>
	internal unsafe static uint StringIteratorMaxSize(NativeValueE2* self)
	{
		return 1073741823u;
	}

	internal unsafe static double* DoubleVectorCopyBackward(DoubleVector* self, double* _First, double* _Last, double* _Ptr)
	{
		// The backward copy is delegated to the range-checked helper, with the vector passed as
		// the allocator argument.
		return DoubleRangeCopyBackwardChecked(_First, _Last, _Ptr, (NativeValueB*)self);
	}

	internal unsafe static void DoubleRangeFill(double* _First, double* _Last, double* _Val)
	{
		// The loop writes *_Val into each slot from _First up to, but not including, _Last. When
		// _First equals _Last, nothing is written.
		double* ptr = _First;
		if (ptr != _Last)
		{
			do
			{
				*ptr = *_Val;
				ptr++;
			}
			while (ptr != _Last);
		}
	}

	internal unsafe static void DoubleRangeFillCount(double* _First, uint _Count, double* _Val)
	{
		// The count-driven fill writes exactly _Count doubles and never compares the pointer
		// against an end.
		for (uint remaining = _Count; remaining > 0; remaining--)
		{
			*_First = *_Val;
			_First++;
		}
	}

	internal unsafe static double* DoubleRangeCopyBackward(double* _First, double* _Last, double* _Dest, random_access_iterator_tag iteratorCategory, _Scalar_ptr_iterator_tag pointerCategory, _Range_checked_iterator_tag rangeChecked)
	{
		// The source span is counted in doubles, and the destination block ends at _Dest. For
		// example, with _First = 0x100, _Last = 0x118 and _Dest = 0x200, count is 3, 24 bytes
		// move, and 0x1E8 is returned. memmove_s allows the two ranges to overlap.
		int count = (int)_Last - (int)_First >> 3;
		int byteCount = count * 8;
		double* ptr = (double*)((int)_Dest - byteCount);
		if (count > 0)
		{
			memmove_s(ptr, (uint)byteCount, _First, (uint)byteCount);
		}
		return ptr;
	}

	internal unsafe static double* DoubleRangeCopy(double* _First, double* _Last, double* _Dest, NativeValueB* allocator, _Scalar_ptr_iterator_tag pointerCategory, _Range_checked_iterator_tag rangeChecked)
	{
		// The forward copy returns the end of the destination block, _Dest plus count × 8 bytes.
		// An empty source copies nothing and returns _Dest.
		uint count = (uint)((int)_Last - (int)_First >> 3);
		int byteCount = (int)count * 8;
		int result = byteCount + (int)_Dest;
		if (count > 0)
		{
			memmove_s(_Dest, (uint)byteCount, _First, (uint)byteCount);
		}
		return (double*)result;
	}

	internal unsafe static int HandlePrintEngineNotification(PrintNotificationManager* self, NotifyMessageDetails* msg)
	{
		// The message type is read from offset 4. Types 10 and 17 raise an error built from
		// "_PrintEngineError", with the string at offset 16 as its details, and type 17 also fires
		// the terminate event; the method always returns 0.
		int messageType = *(int*)((int)msg + 4);
		if (10 == messageType || 17 == messageType)
		{
			IUserMessage userMessage = PrintFoundation.BuildErrorMessage("_PrintEngineError");
			char* value = GetStringChars((StringStorage*)((int)msg + 16));
			userMessage.Details = new string(value);
			PrintFoundation.InvokeUserMessageEvent(userMessage);
			if (17 == messageType)
			{
				PrintFoundation.InvokeTerminateEvent();
			}
		}
		return 0;
	}

	internal unsafe static void mdlPrintProgressForm_end()
	{
		// Only an active progress form is ended. The cancel callback is cleared and the flags are
		// reset, so a second call does nothing.
		if (s_printProgressActive)
		{
			PrintProgressAndCancel.EndPrint();
			PrintProgressAndCancel.OnPrintCancelled = null;
			s_printProgressActive = false;
			s_printProgressValue = 0;
		}
	}

	internal unsafe static void mdlPrintProgressForm_setPrintStatus(char* text)
	{
		// Status text sent while no progress form is active is dropped.
		if (s_printProgressActive)
		{
			PrintProgressAndCancel.SetPrintStatusText(new string(text));
		}
	}

	internal unsafe static IntPtr ScopedStringGetHandle(std.ScopedString* self)
	{
		// A nonzero byte at offset 4 yields IntPtr.Zero, and in that case no conversion takes
		// place.
		if (0 != *(byte*)((nint)self + 4))
		{
			return IntPtr.Zero;
		}
		// On first use the string held by the handle at offset 8 is converted to an ANSI HGlobal
		// buffer. The result is cached at offset 12, so later calls return the same buffer without
		// converting again.
		if (0 == *(int*)((nint)self + 12))
		{
			IntPtr ansiText = Marshal.StringToHGlobalAnsi(StringHandleGetTarget((NativeMessageSink*)((nint)self + 8)));
			*(int*)((nint)self + 12) = ansiText.ToInt32();
		}
		return new IntPtr(*(int*)((nint)self + 12));
	}

	internal unsafe static sbyte* ScopedStringGetPointer(std.ScopedString* self)
	{
		if (0 != *(byte*)((nint)self + 4))
		{
			return null;
		}
		return (sbyte*)ScopedStringGetHandle(self).ToPointer();
	}

	internal static int PrintStyleNameCompare(PrintStyleName name1, PrintStyleName name2)
	{
		// A null name sorts before any non-null one: ~0 is -1 for (null, x), two nulls compare
		// equal, and (x, null) returns 1. Two non-null names are compared with string.Compare
		// using the current culture.
		if (name1 == null)
		{
			int result = 0;
			if (name2 != null)
			{
				result = ~result;
			}
			return result;
		}
		if (name2 == null)
		{
			return 1;
		}
		return string.Compare(name1.Name, name2.Name);
	}

	[DebuggerStepThrough]
	internal unsafe static NativeMessageSink* StringHandleCreate(NativeMessageSink* self)
	{
		*(int*)self = ((IntPtr)GCHandle.Alloc(null)).ToInt32();
		return self;
	}

	[DebuggerStepThrough]
	internal unsafe static void StringHandleFree(NativeMessageSink* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Free();
		*(int*)self = 0;
	}

	[DebuggerStepThrough]
	internal unsafe static NativeMessageSink* StringHandleSetTarget(NativeMessageSink* self, string t)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		handle.Target = t;
		return self;
	}

	internal unsafe static string StringHandleGetTarget(NativeMessageSink* self)
	{
		IntPtr handleValue = new IntPtr(*(int*)self);
		GCHandle handle = (GCHandle)handleValue;
		return (string)handle.Target;
	}

	internal static string GetPropertyTypeName(IECProperty iecProperty)
	{
		// An extended type name wins. Otherwise, if a type converter exists, null is returned so
		// that lookup by name is skipped, and failing both the ECType's name is used. A type that
		// is not an ECType also gives null.
		string extendedTypeName = ECPropertyPane.GetExtendedTypeName(iecProperty);
		if (extendedTypeName != null)
		{
			return extendedTypeName;
		}
		if (ECPropertyPane.GetTypeConverter(iecProperty) != null)
		{
			return null;
		}
		ECType eCType = iecProperty.Type as ECType;
		return (eCType != null) ? eCType.Name : null;
	}

	internal static string FormatPropertyValue(IECPropertyValue iecPropertyValue)
	{
		IECProperty property = iecPropertyValue.Property;
		string typeName = GetPropertyTypeName(property);
		IECPropertyValueFormatter iECPropertyValueFormatter = null;
		if (typeName != null)
		{
			iECPropertyValueFormatter = ECPropertyPane.GetPropertyValueFormatter(typeName) as IECPropertyValueFormatter;
		}
		string displayString;
		// If the lookup by type name already found a formatter, the else branch formats with it.
		// If not, a lookup by property is tried, and only when that also fails is the default
		// display string used.
		if ((iECPropertyValueFormatter != null) ? false : ((iECPropertyValueFormatter = ECPropertyPane.GetPropertyValueFormatter(property)) == null))
		{
			displayString = ECMultiInstancePropertyAdapter.GetDefaultDisplayString(iecPropertyValue);
		}
		else
		{
			IECInstance formatControl = iECPropertyValueFormatter.GetFormatControl(mdlSystem_getWorkmode(), false);
			displayString = iECPropertyValueFormatter.GetFormattedString(iecPropertyValue, formatControl);
		}
		// When the formatter or the default adapter returns null, the display string falls back to
		// the raw StringValue.
		if (null == displayString)
		{
			displayString = iecPropertyValue.StringValue;
		}
		return displayString;
	}

	internal static RepositoryConnection OpenDgnRepositoryConnection(ECSession ecSession)
	{
		RepositoryConnectionService service = RepositoryConnectionServiceFactory.GetService();
		string empty = string.Empty;
		// The connection is opened read-only, without change notifications, and with
		// property-enabler search enabled for all cases. The other options are left at their
		// defaults.
		DgnECConnectionOptions dgnECConnectionOptions = new DgnECConnectionOptions();
		dgnECConnectionOptions.DiscoverComponentTypes = default(DiscoverComponentTypesOptions);
		dgnECConnectionOptions.PropertyEnablerSearchSupport = PropertyEnablerSearchSupportOptions.All;
		dgnECConnectionOptions.ReferenceModelScope = default(ReferenceModelScopeOptions);
		dgnECConnectionOptions.AllowEditing = false;
		dgnECConnectionOptions.ChangeNotifications = false;
		string repositoryLabel = "DGN Model Repository";
		// The location is built from two empty strings, and the same label serves as both the name
		// and the description of the identifier.
		RepositoryIdentifier repositoryIdentifier = new RepositoryIdentifier(Constants.PluginID, ECRepositoryConnectionHelper.BuildLocation(empty, empty), repositoryLabel, repositoryLabel, "");
		return service.Open(ecSession, repositoryIdentifier, dgnECConnectionOptions.ConnectionInfoObject, null);
	}

	internal static void CloseRepositoryConnection(RepositoryConnection connection)
	{
		// The connection is closed through the same service factory that
		// OpenDgnRepositoryConnection uses.
		RepositoryConnectionServiceFactory.GetService().Close(connection, null);
	}

	internal static ECQuery LoadECQueryFromFile(RepositoryConnection connection, string filename)
	{
		FileStream fileStream = null;
		XmlTextReader xmlTextReader = null;
		try
		{
			// The file is opened for reading with FileShare.Read, so other readers can keep it
			// open at the same time.
			fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
			IExtendedParameters extendedParameters = ExtendedParameters.Create();
			xmlTextReader = new XmlTextReader(fileStream);
			// Setting the resolver to null stops the reader from resolving external DTDs or
			// entities referenced by the file.
			xmlTextReader.XmlResolver = null;
			// The connection's schema context is placed in the extended parameters so that the
			// deserializer can resolve the classes named in the query.
			NamedValueAccessor<QueryDeserializationSchemaContext, object>.SetIn(extendedParameters, PersistenceServiceFactory.GetService().GetSchemaContext(connection));
			// The as-cast returns null when the XML describes something other than an ECQuery. The
			// finally block then closes the reader before the stream, whether or not
			// deserialization throws.
			return DynamicXmlSerializer.Deserialize(xmlTextReader, extendedParameters) as ECQuery;
		}
		finally
		{
			if (xmlTextReader != null)
			{
				xmlTextReader.Close();
			}
			if (fileStream != null)
			{
				fileStream.Close();
			}
		}
	}
}

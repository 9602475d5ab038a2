// The glue's own helpers that its compiled form calls but does not hold: the vector and wide-string operations
// over the native printer configuration records (32-bit layout, storage from the host allocator below 2 GB).
using System;
using System.Runtime.InteropServices;
using Bentley.Ustn.Element;
using Bentley.Ustn.Plot;
using std;

internal partial class Module1
{
  // A wide string: characters inline at +4 while the capacity at +24 is below 8, else a heap pointer at +4; size at +20.
  private const int StringSize = 28;

  internal static bool s_printProgressActive;
  internal static double s_printProgressValue;

  private static unsafe void* Allocate(uint bytes)
  {
    void* block = malloc(bytes);
    if (block == null)
      throw new OutOfMemoryException();
    return block;
  }

  private static void ThrowVectorTooLong() => throw new InvalidOperationException("vector<T> too long");

  internal static void ThrowIntVectorTooLong() => ThrowVectorTooLong();
  internal static void ThrowDoubleVectorTooLong() => ThrowVectorTooLong();
  internal static void ThrowProgramVectorTooLong() => ThrowVectorTooLong();
  internal static void ThrowFontVectorTooLong() => ThrowVectorTooLong();
  internal static void ThrowFormVectorTooLong() => ThrowVectorTooLong();

  internal static unsafe int* AllocateInts(uint count, int hint) => (int*) Allocate(count * 4U);
  internal static unsafe double* AllocateDoubles(uint count, int hint) => (double*) Allocate(count * 8U);
  internal static unsafe PrinterConfigurationProgram* AllocatePrograms(uint count, int hint) => (PrinterConfigurationProgram*) Allocate(count * 44U);
  internal static unsafe PrinterConfigurationFontMap* AllocateFontMaps(uint count, int hint) => (PrinterConfigurationFontMap*) Allocate(count * 104U);
  internal static unsafe PrinterConfigurationForm* AllocateForms(uint count, int hint) => (PrinterConfigurationForm*) Allocate(count * 168U);
  internal static unsafe TreeNodeContainer._Node* AllocateTreeNodes(uint count, int hint) => (TreeNodeContainer._Node*) Allocate(count * (uint) sizeof(TreeNodeContainer._Node));

  // ---- wide strings ----

  internal static unsafe char* GetWideStringChars(StringBuffer* s) => GetStringChars((StringStorage*) s);

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool IsWideStringEmpty(StringBuffer* s) => *(int*) ((byte*) s + 20) == 0;

  internal static unsafe void DestroyWideString(StringBuffer* s) => ResetStringBuffer((StringStorage*) s, true, 0U);

  /// <summary>Copies count characters; the destination holds destSize characters.</summary>
  internal static unsafe void ConvertWideBuffer(char* dest, uint destSize, char* src, uint count)
  {
    if (count > destSize)
      throw new ArgumentOutOfRangeException("count");
    Buffer.MemoryCopy(src, dest, destSize * 2L, count * 2L);
  }

  /// <summary>Sets the size and writes the terminator after the last character.</summary>
  internal static unsafe void SetStringLength(StringStorage* d, uint newSize)
  {
    *(int*) ((byte*) d + 20) = (int) newSize;
    GetStringData(d)[newSize] = '\0';
  }

  /// <summary>An empty string in raw storage.</summary>
  private static unsafe void InitWideString(byte* s)
  {
    *(int*) (s + 20) = 0;
    *(int*) (s + 24) = 7;
    *(char*) (s + 4) = '\0';
  }

  /// <summary>Gives d the characters of e; a short text goes inline, a long one in a block of its own.</summary>
  internal static unsafe void AssignWideString(StringBuffer* d, StringBuffer* e)
  {
    if (d == e)
      return;
    uint length = (uint) *(int*) ((byte*) e + 20);
    char* source = GetStringChars((StringStorage*) e);
    string text = new string(source, 0, (int) length);
    ResetStringBuffer((StringStorage*) d, true, 0U);
    if (length >= 8U)
    {
      char* block = (char*) Allocate((length + 1U) * 2U);
      *(int*) ((byte*) d + 4) = (int) (long) block;
      *(int*) ((byte*) d + 24) = (int) length;
    }
    char* target = GetStringData((StringStorage*) d);
    for (int i = 0; i < (int) length; i++)
      target[i] = text[i];
    SetStringLength((StringStorage*) d, length);
  }

  internal static unsafe void AppendWideString(StringBuffer* d, StringBuffer* e) => AssignWideString(d, e);

  internal static unsafe char* SearchWideString(char* str, char* subStr)
  {
    int index = new string(str).IndexOf(new string(subStr), StringComparison.Ordinal);
    return index < 0 ? null : str + index;
  }

  // ---- int vectors ----

  internal static unsafe int* UninitCopyIntRange(int* first, int* last, int* ptr, NativeValueA* al)
  {
    for (; first != last; first++, ptr++)
      *ptr = *first;
    return ptr;
  }

  internal static unsafe int* CopyInts(int* first, int* last, int* dest) => UninitCopyIntRange(first, last, dest, null);

  internal static unsafe int* UninitCopyIntCells(IntCell first, IntCell last, int* ptr, NativeValueA* al) =>
    UninitCopyIntRange((int*) (long) *(int*) &first, (int*) (long) *(int*) &last, ptr, al);

  /// <summary>Erases every element: the last-used pointer goes back to begin.</summary>
  internal static unsafe void ClearIntVector(SizeHolder* d) => *(int*) ((byte*) d + 8) = *(int*) ((byte*) d + 4);

  internal static unsafe double* DoubleRangeCopyBackwardChecked(double* first, double* last, double* ptr, NativeValueB* al)
  {
    while (first != last)
      *--ptr = *--last;
    return ptr;
  }

  // ---- records ----

  /// <summary>
  /// Copies a record: scalars byte for byte, each string deep. construct marks raw target storage, whose strings
  /// (and the pen map's int vector) start empty.
  /// </summary>
  private static unsafe void CopyRecord(byte* d, byte* e, int size, int[] stringOffsets, int vectorOffset, bool construct)
  {
    if (d == e)
      return;
    byte[] keep = new byte[size];
    Marshal.Copy((IntPtr) d, keep, 0, size);
    Buffer.MemoryCopy(e, d, size, size);
    foreach (int offset in stringOffsets)
    {
      if (construct)
        InitWideString(d + offset);
      else
        Marshal.Copy(keep, offset, (IntPtr) (d + offset), StringSize);
      AssignWideString((StringBuffer*) (d + offset), (StringBuffer*) (e + offset));
    }
    if (vectorOffset >= 0)
    {
      if (construct)
        for (int i = 4; i < 16; i++) d[vectorOffset + i] = 0;
      else
        Marshal.Copy(keep, vectorOffset, (IntPtr) (d + vectorOffset), 16);
      CopyIntVector((SizeHolder*) (d + vectorOffset), (SizeHolder*) (e + vectorOffset));
    }
  }

  private static readonly int[] s_customPropertyStrings = { 0, 28 };
  private static readonly int[] s_commandStrings = { 4, 32, 60, 88 };
  private static readonly int[] s_programStrings = { 16 };
  private static readonly int[] s_fontMapStrings = { 4, 32, 60 };
  private static readonly int[] s_formStrings = { 8, 36 };
  private static readonly int[] s_noStrings = { };
  private static readonly int[] s_symbolAssignStrings = { 4, 32 };

  internal static unsafe void AssignCustomPropertyFields(PrinterConfigurationCustomProperty* d, PrinterConfigurationCustomProperty* e) => CopyRecord((byte*) d, (byte*) e, 56, s_customPropertyStrings, -1, true);
  internal static unsafe void AssignCommandFields(PrinterConfigurationCommand* d, PrinterConfigurationCommand* e) => CopyRecord((byte*) d, (byte*) e, 120, s_commandStrings, -1, true);
  internal static unsafe void AssignFontMapFields(PrinterConfigurationFontMap* d, PrinterConfigurationFontMap* e) => CopyRecord((byte*) d, (byte*) e, 104, s_fontMapStrings, -1, true);
  internal static unsafe void AssignFormFields(PrinterConfigurationForm* d, PrinterConfigurationForm* e) => CopyRecord((byte*) d, (byte*) e, 168, s_formStrings, -1, true);
  internal static unsafe void AssignPenMapFields(PrinterConfigurationPenMap* d, PrinterConfigurationPenMap* e) => CopyRecord((byte*) d, (byte*) e, 64, s_noStrings, 12, true);
  internal static unsafe void AssignSymbolAssignFields(PrinterConfigurationSymbolAssign* d, PrinterConfigurationSymbolAssign* e) => CopyRecord((byte*) d, (byte*) e, 64, s_symbolAssignStrings, -1, true);

  internal static unsafe void AssignForm(PrinterConfigurationForm* d, PrinterConfigurationForm* e) => CopyRecord((byte*) d, (byte*) e, 168, s_formStrings, -1, false);
  internal static unsafe void AssignPenMap(PrinterConfigurationPenMap* d, PrinterConfigurationPenMap* e) => CopyRecord((byte*) d, (byte*) e, 64, s_noStrings, 12, false);
  internal static unsafe void AssignFormEntry(PrinterConfigurationForm* d, PrinterConfigurationForm* e) => AssignForm(d, e);
  internal static unsafe void AssignPenMapEntry(PrinterConfigurationPenMap* d, PrinterConfigurationPenMap* e) => AssignPenMap(d, e);

  private static unsafe void DestroyStrings(byte* record, int[] stringOffsets)
  {
    foreach (int offset in stringOffsets)
      DestroyWideString((StringBuffer*) (record + offset));
  }

  internal static unsafe void DestroyCustomPropertyEntry(PrinterConfigurationCustomProperty* p) => DestroyStrings((byte*) p, s_customPropertyStrings);
  internal static unsafe void DestroyCommandEntry(PrinterConfigurationCommand* p) => DestroyStrings((byte*) p, s_commandStrings);
  internal static unsafe void DestroyFontMapEntry(PrinterConfigurationFontMap* p) => DestroyStrings((byte*) p, s_fontMapStrings);
  internal static unsafe void DestroyFormEntry(PrinterConfigurationForm* p) => DestroyStrings((byte*) p, s_formStrings);
  internal static unsafe void DestroySymbolAssignEntry(PrinterConfigurationSymbolAssign* p) => DestroyStrings((byte*) p, s_symbolAssignStrings);

  // Uninitialized fill of _Count records from one value, and uninitialized copy of a range.
  internal static unsafe void FillConstructCustomProperties(PrinterConfigurationCustomProperty* p, uint n, PrinterConfigurationCustomProperty* v, NativeValueC* al) { for (uint i = 0; i < n; i++) ConstructCustomPropertyAt((PrinterConfigurationCustomProperty*) ((byte*) p + i * 56), v); }
  internal static unsafe void FillConstructCommands(PrinterConfigurationCommand* p, uint n, PrinterConfigurationCommand* v, NativeValueD* al) { for (uint i = 0; i < n; i++) ConstructCommandAt((PrinterConfigurationCommand*) ((byte*) p + i * 120), v); }
  internal static unsafe void FillConstructPrograms(PrinterConfigurationProgram* p, uint n, PrinterConfigurationProgram* v, NativeValueE* al) { for (uint i = 0; i < n; i++) ConstructProgramAt((PrinterConfigurationProgram*) ((byte*) p + i * 44), v); }
  internal static unsafe void FillConstructFontMaps(PrinterConfigurationFontMap* p, uint n, PrinterConfigurationFontMap* v, NativeValueA2* al) { for (uint i = 0; i < n; i++) ConstructFontMapAt((PrinterConfigurationFontMap*) ((byte*) p + i * 104), v); }
  internal static unsafe void FillConstructForms(PrinterConfigurationForm* p, uint n, PrinterConfigurationForm* v, NativeValueB2* al) { for (uint i = 0; i < n; i++) ConstructFormAt((PrinterConfigurationForm*) ((byte*) p + i * 168), v); }
  internal static unsafe void FillConstructPenMaps(PrinterConfigurationPenMap* p, uint n, PrinterConfigurationPenMap* v, NativeValueC2* al) { for (uint i = 0; i < n; i++) ConstructPenMapAt((PrinterConfigurationPenMap*) ((byte*) p + i * 64), v); }
  internal static unsafe void FillConstructSymbolAssigns(PrinterConfigurationSymbolAssign* p, uint n, PrinterConfigurationSymbolAssign* v, NativeValueD2* al) { for (uint i = 0; i < n; i++) ConstructSymbolAssignAt((PrinterConfigurationSymbolAssign*) ((byte*) p + i * 64), v); }

  internal static unsafe PrinterConfigurationCustomProperty* CopyConstructCustomProperties(PrinterConfigurationCustomProperty* f, PrinterConfigurationCustomProperty* l, PrinterConfigurationCustomProperty* p, NativeValueC* al) { for (; f != l; f = (PrinterConfigurationCustomProperty*) ((byte*) f + 56), p = (PrinterConfigurationCustomProperty*) ((byte*) p + 56)) ConstructCustomPropertyAt(p, f); return p; }
  internal static unsafe PrinterConfigurationCommand* CopyConstructCommands(PrinterConfigurationCommand* f, PrinterConfigurationCommand* l, PrinterConfigurationCommand* p, NativeValueD* al) { for (; f != l; f = (PrinterConfigurationCommand*) ((byte*) f + 120), p = (PrinterConfigurationCommand*) ((byte*) p + 120)) ConstructCommandAt(p, f); return p; }
  internal static unsafe PrinterConfigurationProgram* CopyConstructPrograms(PrinterConfigurationProgram* f, PrinterConfigurationProgram* l, PrinterConfigurationProgram* p, NativeValueE* al) { for (; f != l; f = (PrinterConfigurationProgram*) ((byte*) f + 44), p = (PrinterConfigurationProgram*) ((byte*) p + 44)) ConstructProgramAt(p, f); return p; }
  internal static unsafe PrinterConfigurationFontMap* CopyConstructFontMaps(PrinterConfigurationFontMap* f, PrinterConfigurationFontMap* l, PrinterConfigurationFontMap* p, NativeValueA2* al) { for (; f != l; f = (PrinterConfigurationFontMap*) ((byte*) f + 104), p = (PrinterConfigurationFontMap*) ((byte*) p + 104)) ConstructFontMapAt(p, f); return p; }
  internal static unsafe PrinterConfigurationForm* CopyConstructForms(PrinterConfigurationForm* f, PrinterConfigurationForm* l, PrinterConfigurationForm* p, NativeValueB2* al) { for (; f != l; f = (PrinterConfigurationForm*) ((byte*) f + 168), p = (PrinterConfigurationForm*) ((byte*) p + 168)) ConstructFormAt(p, f); return p; }
  internal static unsafe PrinterConfigurationPenMap* CopyConstructPenMaps(PrinterConfigurationPenMap* f, PrinterConfigurationPenMap* l, PrinterConfigurationPenMap* p, NativeValueC2* al) { for (; f != l; f = (PrinterConfigurationPenMap*) ((byte*) f + 64), p = (PrinterConfigurationPenMap*) ((byte*) p + 64)) ConstructPenMapAt(p, f); return p; }
  internal static unsafe PrinterConfigurationSymbolAssign* CopyConstructSymbolAssigns(PrinterConfigurationSymbolAssign* f, PrinterConfigurationSymbolAssign* l, PrinterConfigurationSymbolAssign* p, NativeValueD2* al) { for (; f != l; f = (PrinterConfigurationSymbolAssign*) ((byte*) f + 64), p = (PrinterConfigurationSymbolAssign*) ((byte*) p + 64)) ConstructSymbolAssignAt(p, f); return p; }

  /// <summary>After the release the handle no longer refers to an element.</summary>
  internal static unsafe void ClearElemHandleRef(ElemHandle* d) => *(int*) ((byte*) d + 4) = 0;
}

internal partial class Module1
{
  /// <summary>The Win32 conversion of a wide string to the ANSI code page (code page 0); returns the bytes written.</summary>
  internal static unsafe int WideCharToMultiByte(uint codePage, uint flags, char* source, int count, sbyte* target, int size, sbyte* defaultChar, int* usedDefault)
  {
    string text = count < 0 ? new string(source) : new string(source, 0, count);
    byte[] bytes = System.Text.Encoding.Default.GetBytes(text);
    int written = Math.Min(bytes.Length, size - 1);
    Marshal.Copy(bytes, 0, (IntPtr) target, written);
    target[written] = 0;
    return written + 1;
  }

  /// <summary>Appends the character to the text (the buffer has room for it).</summary>
  internal static unsafe void AppendBytes(sbyte* target, int character, sbyte* text)
  {
    int length = 0;
    while (text[length] != 0)
      length++;
    if (target != text)
      Buffer.MemoryCopy(text, target, length, length);
    target[length] = (sbyte) character;
    target[length + 1] = 0;
  }
}

internal partial class Module1
{
  [DllImport(PlotDll, EntryPoint = "mdlPlot_applyPrinterConfigXml", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
  private static extern unsafe int mdlPlot_applyPrinterConfigXml(PrinterConfiguration* prnCfg, string xml);

  /// <summary>The printer configuration instance a .pltcfg file holds; null when the file is missing or unreadable.</summary>
  internal static unsafe Bentley.ECObjects.Instance.IECInstance LoadPrinterConfigInstance(char* prnCfgFileHfs, [MarshalAs(UnmanagedType.U1)] bool reportErrors)
  {
    string hfs = new string(prnCfgFileHfs);
    try
    {
      return new Bentley.ECObjects.XML.ECInstanceXmlStringReader(System.IO.File.ReadAllText(hfs)).Deserialize();
    }
    catch (Exception exception)
    {
      if (reportErrors)
        Bentley.MicroStation.Print.PrintFoundation.OutputMessage(Bentley.MicroStation.Print.PrintFoundation.BuildErrorMessage("PrnCfgReadError", hfs, exception.Message));
      return null;
    }
  }

  /// <summary>Hands the instance to the plot engine, which sets the configuration from it; 0 on success.</summary>
  internal static unsafe int ApplyPrinterConfigInstance(PrinterConfiguration* prnCfg, Bentley.ECObjects.Instance.IECInstance prnCfgInstance)
  {
    string xml = new Bentley.ECObjects.XML.ECInstanceXmlStringWriter().Serialize(prnCfgInstance);
    return mdlPlot_applyPrinterConfigXml(prnCfg, xml);
  }
}

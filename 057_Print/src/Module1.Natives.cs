// The C runtime and host functions the print foundation's glue calls without a declaration of its own.
using System.Runtime.InteropServices;
using Bentley.Ustn.Plot;
using Bentley.Ustn.Element;

internal partial class Module1
{
  // The glue keeps pointers in 32-bit record fields, so its blocks come from the host allocator, which hands out
  // addresses below 2 GB.

  /// <summary>The C++ operator delete: frees a block the glue allocated with malloc.</summary>
  [DllImport("ustation.dll", EntryPoint = "ustn_delete", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void delete(void* block);

  [DllImport("ustation.dll", EntryPoint = "ustn_new", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void* malloc(uint size);

  [DllImport("ustation.dll", EntryPoint = "ustn_delete", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void free(void* block);

  [DllImport("msvcrt", EntryPoint = "memmove_s", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe int memmove_s(void* dest, uint destSize, void* src, uint count);

  [DllImport("ustation.dll", EntryPoint = "ustn_delete", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void memutil_free(void* block);

  [DllImport("ustation.dll", EntryPoint = "mdlElmdscr_freeAll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void mdlElmdscr_freeAll(msElementDescr** elemDscrPP);
}

/// <summary>The plot glue's and the host's functions that the print foundation calls without a declaration.</summary>
internal partial class Module1
{
  private const string PlotDll = "Bentley.MicroStation.PrintFoundation.dll";

  [DllImport("kernel32", EntryPoint = "GlobalAlloc")]
  internal static extern unsafe void* GlobalAlloc(uint flags, uint bytes);

  [DllImport("kernel32", EntryPoint = "GlobalLock")]
  internal static extern unsafe void* GlobalLock(void* hMem);

  [DllImport("kernel32", EntryPoint = "GlobalUnlock")]
  internal static extern unsafe int GlobalUnlock(void* hMem);

  [DllImport("kernel32", EntryPoint = "GlobalFree")]
  internal static extern unsafe void* GlobalFree(void* hMem);

  [DllImport(PlotDll, EntryPoint = "mdlPlot_endFeature", CallingConvention = CallingConvention.Cdecl)]
  internal static extern void mdlPlot_endFeature(int featureType);

  [DllImport(PlotDll, EntryPoint = "mdlPlot_isPWIntegratedSession", CallingConvention = CallingConvention.Cdecl)]
  internal static extern int mdlPlot_isPWIntegratedSession();

  [DllImport(PlotDll, EntryPoint = "IsPlotEnabled", CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern bool IsPlotEnabled([MarshalAs(UnmanagedType.U1)] bool outputErrorMsg);

  [DllImport(PlotDll, EntryPoint = "mdlPlot_getPreferences", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe IPlotPreferences* mdlPlot_getPreferences();

  [DllImport(PlotDll, EntryPoint = "mdlPlot_allocatePlotterForm", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe IPrivatePlotterForm* mdlPlot_allocatePlotterForm(int flags);

  [DllImport(PlotDll, EntryPoint = "mdlPlot_freePlotterForm", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void mdlPlot_freePlotterForm(IPrivatePlotterForm* form);

  [DllImport(PlotDll, EntryPoint = "CopyPlotterFormSettings", CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool CopyPlotterFormSettings(IPlotterForm* form1, IPlotterForm* form2, Bentley.MicroStation.Print.Orientation orientation, [MarshalAs(UnmanagedType.U1)] bool comparePrintableArea);

  [DllImport("ustation.dll", EntryPoint = "mdlXAttribute_cloneHandle", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void CloneXAttributeHandle(XAttributeHandle* target, XAttributeHandle* source);

  [DllImport("ustation.dll", EntryPoint = "mdlXAttribute_releaseHandle", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void ReleaseXAttributeHandle(XAttributeHandle* handle);

  [DllImport("ustation.dll", EntryPoint = "mdlDgnFileObj_isActive", CallingConvention = CallingConvention.Cdecl)]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static extern unsafe bool IsDgnFileWriteable(Bentley.Ustn.MSDgnFile* dgnFile);

  [DllImport("ustation.dll", EntryPoint = "mdlDgnFileObj_checkRights", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe int mdlDgnFileObj_checkRights(Bentley.DgnFile* dgnFile, uint rights, Bentley.MicroStation.MessageDestination destination);

  [DllImport("ustation.dll", EntryPoint = "dgnFileObj_isWriteable", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe int dgnFileObj_isWriteable(Bentley.DgnFile* dgnFile);

  [DllImport("ustation.dll", EntryPoint = "msDgnFile_release", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void msDgnFile_release(Bentley.DgnFile* dgnFile);

  [DllImport("ustation.dll", EntryPoint = "dgnFileObj_findElemByID", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void* dgnFileObj_findElemByID(Bentley.DgnFile* dgnFile, ulong elementId, int dictionary);

  [DllImport("ustation.dll", EntryPoint = "mdlElmdscr_undoableDelete", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe int mdlElmdscr_undoableDelete(int elemDscr, uint filePos, int display);

  [DllImport("ustation.dll", EntryPoint = "elementRef_getFilePos", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe uint elementRef_getFilePos(IElementRef* elemRef);
}

/// <summary>The plot engine's message views and the host's message center, work mode and mode flags.</summary>
internal partial class Module1
{
  [DllImport(PlotDll, EntryPoint = "mdlPlot_DBERRVW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void mdlPlot_DBERRVW(char* text, int flags);

  [DllImport(PlotDll, EntryPoint = "mdlPlot_DBMSGVW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void mdlPlot_DBMSGVW(char* text, int flags);

  [DllImport("ustation.dll", EntryPoint = "mdlOutput_messageCenter", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void mdlOutput_messageCenter(int priority, sbyte* text, sbyte* details, int openAlert);

  [DllImport("ustation.dll", EntryPoint = "mdlSystem_getWorkmode", CallingConvention = CallingConvention.Cdecl)]
  internal static extern int mdlSystem_getWorkmode();

  [DllImport("ustation.dll", EntryPoint = "mdlSystem_getModes", CallingConvention = CallingConvention.Cdecl)]
  private static extern unsafe void* mdlSystem_getModes();

  /// <summary>The host's mode flags (byte 6 set: no message center output).</summary>
  internal static unsafe void* mgds_modesP => mdlSystem_getModes();
}

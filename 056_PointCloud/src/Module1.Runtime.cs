// The C++ runtime and host functions the module's glue (Module1) calls: its wide strings (StringSetLength, StringReallocate, StringAssignChars, CharTraitsCopy, CharTraitsMove, CharTraitsLength,
// CharTraitsCompare, ThrowOutOfRange, ThrowLengthError), its display style vectors (StyleListClear, StyleCopyConstruct, StyleDestroy, StyleBaseAssign, StyleFillUninitialized, StyleAllocate, StyleCopyRangeUninitialized, StyleCopyUninitialized, ThrowStyleListTooLong), the message string's characters (StdStringCStr), element handles
// (ana, rc) and the host's memory, dialog and window calls. No job reaches this glue: these are its declarations.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    [DllImport("ustation.dll", EntryPoint = "amy", CallingConvention = CallingConvention.Cdecl)] internal static extern sbyte* StdStringCStr(std.StdString* what);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void ana(Bentley.Ustn.Element.ElemHandle* handle);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void rc(Bentley.Ustn.Element.ElemHandle* handle);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int mdlElmdscr_freeAll(msElementDescr** descr);
    [DllImport("ustation.dll", EntryPoint = "sl", CallingConvention = CallingConvention.Cdecl)] internal static extern void StringSetLength(std.StdWString* str, uint newSize);
    [DllImport("ustation.dll", EntryPoint = "ss", CallingConvention = CallingConvention.Cdecl)] internal static extern void StringReallocate(std.StdWString* str, uint newSize, uint oldSize);
    [DllImport("ustation.dll", EntryPoint = "sn", CallingConvention = CallingConvention.Cdecl)] internal static extern std.StdWString* StringAssignChars(std.StdWString* str, char* ptr, uint count);
    [DllImport("ustation.dll", EntryPoint = "amu", CallingConvention = CallingConvention.Cdecl)] internal static extern char* CharTraitsCopy(char* dest, uint size, char* source, uint count);
    [DllImport("ustation.dll", EntryPoint = "amv", CallingConvention = CallingConvention.Cdecl)] internal static extern char* CharTraitsMove(char* dest, uint size, char* source, uint count);
    [DllImport("ustation.dll", EntryPoint = "ang", CallingConvention = CallingConvention.Cdecl)] internal static extern uint CharTraitsLength(char* str);
    [DllImport("ustation.dll", EntryPoint = "anh", CallingConvention = CallingConvention.Cdecl)] internal static extern int CharTraitsCompare(char* first, char* second, uint count);
    [DllImport("ustation.dll", EntryPoint = "anc", CallingConvention = CallingConvention.Cdecl)] internal static extern void ThrowOutOfRange();
    [DllImport("ustation.dll", EntryPoint = "anb", CallingConvention = CallingConvention.Cdecl)] internal static extern void ThrowLengthError();
    [DllImport("ustation.dll", EntryPoint = "ua", CallingConvention = CallingConvention.Cdecl)] internal static extern void ThrowStyleListTooLong();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void memutil_free(void* block);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void* memutil_malloc(uint size, int tag);
    [DllImport("ustation.dll", EntryPoint = "operator_delete", CallingConvention = CallingConvention.Cdecl)] internal static extern void delete(void* block);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void aeu(Bentley.PointCloud.PointCloudExportOptions* options);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void* mdlDialog_getToolSettings();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void mdlWindow_show(mswindow* window, int show);
    [DllImport("ustation.dll", EntryPoint = "tt", CallingConvention = CallingConvention.Cdecl)] internal static extern void StyleListClear(std.DisplayStyleInfoVector* list);
    [DllImport("ustation.dll", EntryPoint = "ta", CallingConvention = CallingConvention.Cdecl)] internal static extern void StyleCopyConstruct(DisplayStyleInfo* target, DisplayStyleInfo* source);
    [DllImport("ustation.dll", EntryPoint = "tb", CallingConvention = CallingConvention.Cdecl)] internal static extern void StyleDestroy(DisplayStyleInfo* style);
    [DllImport("ustation.dll", EntryPoint = "tg", CallingConvention = CallingConvention.Cdecl)] internal static extern void StyleBaseAssign(Bentley.cf* target, Bentley.cf* source);
    [DllImport("ustation.dll", EntryPoint = "uf", CallingConvention = CallingConvention.Cdecl)] internal static extern void StyleFillUninitialized(DisplayStyleInfo* first, uint count, DisplayStyleInfo* value, std.DisplayStyleInfoAllocator* allocator);
    [DllImport("ustation.dll", EntryPoint = "ui", CallingConvention = CallingConvention.Cdecl)] internal static extern DisplayStyleInfo* StyleAllocate(uint count, int hint);
    [DllImport("ustation.dll", EntryPoint = "uk", CallingConvention = CallingConvention.Cdecl)] internal static extern DisplayStyleInfo* StyleCopyRangeUninitialized(std.DisplayStyleInfoIterator first, std.DisplayStyleInfoIterator last, DisplayStyleInfo* dest, std.DisplayStyleInfoAllocator* allocator);
    [DllImport("ustation.dll", EntryPoint = "ul", CallingConvention = CallingConvention.Cdecl)] internal static extern DisplayStyleInfo* StyleCopyUninitialized(DisplayStyleInfo* first, DisplayStyleInfo* last, DisplayStyleInfo* dest, std.DisplayStyleInfoAllocator* allocator);
}

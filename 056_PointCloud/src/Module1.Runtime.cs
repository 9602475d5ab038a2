// The C++ runtime and host functions the module's glue (Module1) calls: its wide strings (sl, ss, sn, amu, amv, ang,
// anh, anc, anb), its display style vectors (tt, ta, tb, tg, uf, ui, uk, ul, ua), exceptions (amy), element handles
// (ana, rc) and the host's memory, dialog and window calls. No job reaches this glue: these are its declarations.
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern sbyte* amy(std.q* what);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void ana(Bentley.Ustn.Element.ElemHandle* handle);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void rc(Bentley.Ustn.Element.ElemHandle* handle);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int mdlElmdscr_freeAll(msElementDescr** descr);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void sl(std.af* str, uint newSize);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void ss(std.af* str, uint newSize, uint oldSize);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern std.af* sn(std.af* str, char* ptr, uint count);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern char* amu(char* dest, uint size, char* source, uint count);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern char* amv(char* dest, uint size, char* source, uint count);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern uint ang(char* str);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern int anh(char* first, char* second, uint count);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void anc();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void anb();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void ua();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void memutil_free(void* block);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void* memutil_malloc(uint size, int tag);
    [DllImport("ustation.dll", EntryPoint = "operator_delete", CallingConvention = CallingConvention.Cdecl)] internal static extern void delete(void* block);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void aeu(Bentley.PointCloud.PointCloudExportOptions* options);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void* mdlDialog_getToolSettings();
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void mdlWindow_show(mswindow* window, int show);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void tt(std.cd* list);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void ta(DisplayStyleInfo* target, DisplayStyleInfo* source);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void tb(DisplayStyleInfo* style);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void tg(Bentley.cf* target, Bentley.cf* source);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern void uf(DisplayStyleInfo* first, uint count, DisplayStyleInfo* value, std.ch* allocator);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern DisplayStyleInfo* ui(uint count, int hint);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern DisplayStyleInfo* uk(std.cb first, std.cb last, DisplayStyleInfo* dest, std.ch* allocator);
    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)] internal static extern DisplayStyleInfo* ul(DisplayStyleInfo* first, DisplayStyleInfo* last, DisplayStyleInfo* dest, std.ch* allocator);
}

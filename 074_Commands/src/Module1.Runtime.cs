using System.Runtime.InteropServices;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("074_Commands.Tests")]

/// <summary>
/// What the glue's start-up and string code calls but does not hold: the C++ runtime's module state, and the C++
/// runtime's functions under their short names (from its library; the add-in's jobs reach none of them).
/// </summary>
internal unsafe partial class Module1
{
    internal static __enative_startup_state __native_startup_state;
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static uint __native_vcclrit_reason = uint.MaxValue;
    /// <summary>This domain's start-up ran (DomainStartupDone), the native start-up ran (NativeStartupDone), the C runtime must be ended (CRuntimeExitOwed).</summary>
    internal static bool DomainStartupDone, NativeStartupDone, CRuntimeExitOwed;
    /// <summary>Domains that hold the module.</summary>
    internal static int DomainCount;
    /// <summary>The module's at-exit list: begin (kept encoded), end, capacity.</summary>
    internal static delegate*<void>* __onexitbegin_m;
    internal static delegate*<void>* __onexitend_m;
    internal static uint __exit_list_size;
    /// <summary>The importer whose surface names SurfaceNameFilter lets through.</summary>
    internal static Bentley.DTM.Commands.LandXMLImporter* SurfaceFilterImporter;

    /// <summary>Runs the domain's at-exit callbacks, last registered first.</summary>
    internal static void _app_exit_callback()
    {
        if (__onexitbegin_app_domain == null)
            return;
        delegate*<void>* begin = (delegate*<void>*)_decode_pointer(__onexitbegin_app_domain);
        while (__onexitend_app_domain > begin)
        {
            __onexitend_app_domain--;
            if (*__onexitend_app_domain != null)
                (*__onexitend_app_domain)();
        }
    }

    internal static void _exit_callback()
    {
        _app_exit_callback();
    }

    [DllImport("msvcrt.dll", EntryPoint = "nv", CallingConvention = CallingConvention.ThisCall)]
    internal static extern void StringSetLength(std.StdWString* b, uint newSize);

    [DllImport("msvcrt.dll", EntryPoint = "nw", CallingConvention = CallingConvention.ThisCall)]
    internal static extern std.StdWString* StringAssignChars(std.StdWString* b, char* ptr, uint count);

    [DllImport("msvcrt.dll", EntryPoint = "oa", CallingConvention = CallingConvention.ThisCall)]
    internal static extern void StringReallocate(std.StdWString* b, uint newSize, uint oldSize);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall)]
    internal static extern void lz(Bentley.Ustn.Element.ElemHandle* b);

    [DllImport("msvcrt.dll", EntryPoint = "rc")]
    internal static extern void RunModuleExitCallbacks();

    [DllImport("msvcrt.dll", EntryPoint = "rk")]
    internal static extern void StoreCookie(object cookie);

    [DllImport("msvcrt.dll", EntryPoint = "rl")]
    internal static extern object GetCookie();

    [DllImport("msvcrt.dll", EntryPoint = "rm")]
    internal static extern void FreeCookie();

    [DllImport("msvcrt.dll", EntryPoint = "qz")]
    internal static extern void InitializePerAppDomain(CrtImplementationDetails.LanguageSupport* b);

    [DllImport("msvcrt.dll", EntryPoint = "ql")]
    internal static extern void ThrowDefaultDomainLoadFailure();

    [DllImport("msvcrt.dll", EntryPoint = "qi")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsDefaultDomain();

    [DllImport("msvcrt.dll", EntryPoint = "qj")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool IsNativeStartupOwed();
}

namespace CrtImplementationDetails
{
    /// <summary>The module the glue's method tokens belong to.</summary>
    internal sealed class ThisModule
    {
    }
}

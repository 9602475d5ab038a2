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
    /// <summary>This domain's start-up ran (ld), the native start-up ran (lf), the C runtime must be ended (lj).</summary>
    internal static bool ld, lf, lj;
    /// <summary>Domains that hold the module.</summary>
    internal static int lg;
    /// <summary>The module's at-exit list: begin (kept encoded), end, capacity.</summary>
    internal static delegate*<void>* lo;
    internal static delegate*<void>* lp;
    internal static uint ln;
    /// <summary>The importer whose surface names SurfaceNameFilter lets through.</summary>
    internal static Bentley.DTM.Commands.LandXMLImporter* eb;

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

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall)]
    internal static extern void nv(std.am* b, uint newSize);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall)]
    internal static extern std.am* nw(std.am* b, char* ptr, uint count);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall)]
    internal static extern void oa(std.am* b, uint newSize, uint oldSize);

    [DllImport("msvcrt.dll", CallingConvention = CallingConvention.ThisCall)]
    internal static extern void lz(Bentley.Ustn.Element.ElemHandle* b);

    [DllImport("msvcrt.dll")]
    internal static extern void rc();

    [DllImport("msvcrt.dll")]
    internal static extern void rk(object cookie);

    [DllImport("msvcrt.dll")]
    internal static extern object rl();

    [DllImport("msvcrt.dll")]
    internal static extern void rm();

    [DllImport("msvcrt.dll")]
    internal static extern void qz(c.LanguageSupport* b);

    [DllImport("msvcrt.dll")]
    internal static extern void ql();

    [DllImport("msvcrt.dll")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool qi();

    [DllImport("msvcrt.dll")]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool qj();
}

namespace c
{
    /// <summary>The module the glue's method tokens belong to.</summary>
    internal sealed class ThisModule
    {
    }
}

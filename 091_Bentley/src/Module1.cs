using System.Runtime.InteropServices;
using Bentley.Memory;
using std;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("091_Bentley.Tests")]

/// <summary>
/// The add-in's native functions: the rendering tools' own code (short names) from its native library, and the
/// host's C API.
/// </summary>
internal static unsafe class Module1
{
    /// <summary>The tools' native main: starts the rendering tools with the add-in's arguments.</summary>
    [DllImport("mptools.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int afk(int argc, sbyte** argv);

    [DllImport("mptools.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern NativeStruct* afl(NativeStruct* target, NativeStruct* source);

    [DllImport("mptools.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void afm(NativeStruct* target);

    [DllImport("mptools.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern MemoryBlock* afn(MemoryBlock* target, MemoryBlock* source);

    [DllImport("mptools.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void afo(MemoryBlock* target);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern mdlDesc* mdlSystem_getCurrMdlDesc();
}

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
    [DllImport("mptools.dll", EntryPoint = "afk", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int MPToolsMain(int argc, sbyte** argv);

    [DllImport("mptools.dll", EntryPoint = "afl", CallingConvention = CallingConvention.Cdecl)]
    internal static extern NativeStruct* AssignNativeStruct(NativeStruct* target, NativeStruct* source);

    [DllImport("mptools.dll", EntryPoint = "afm", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DestroyNativeStruct(NativeStruct* target);

    [DllImport("mptools.dll", EntryPoint = "afn", CallingConvention = CallingConvention.Cdecl)]
    internal static extern MemoryBlock* AssignMemoryBlock(MemoryBlock* target, MemoryBlock* source);

    [DllImport("mptools.dll", EntryPoint = "afo", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void DestroyMemoryBlock(MemoryBlock* target);

    [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern mdlDesc* mdlSystem_getCurrMdlDesc();
}

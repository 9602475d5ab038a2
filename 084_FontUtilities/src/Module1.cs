using System.Runtime.InteropServices;

/// <summary>
/// Host functions the add-in imports.
/// </summary>
internal static unsafe class Module1
    {
    [DllImport ("ustation.dll", EntryPoint = "mdlNativeWindow_getMainHandle", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* mdlNativeWindow_getMainHandle (int screen);
    }

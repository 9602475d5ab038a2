using System.Runtime.InteropServices;

internal enum BentleyStatus
    {
    SUCCESS = 0,
    ERROR = 32768,
    }

/// <summary>
/// Native functions loaded from the host and the C runtime.
/// </summary>
internal static unsafe class LibLoad
    {
    /// <summary>Creates an empty resource file; 0 on success.</summary>
    [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int mdlResource_createFile (sbyte* path, int type, int overwrite);

    [DllImport ("msvcrt", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int fseek (_iobuf* file, long offset, int origin);

    [DllImport ("msvcrt", CallingConvention = CallingConvention.Cdecl)]
    internal static extern ulong fread (void* buffer, ulong size, ulong count, _iobuf* file);
    }

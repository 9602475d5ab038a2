// The C runtime and host functions the print foundation's glue calls without a declaration of its own.
using System.Runtime.InteropServices;

internal partial class Module1
{
  /// <summary>The C++ operator delete: frees a block the glue allocated with malloc.</summary>
  [DllImport("msvcrt", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void delete(void* block);

  [DllImport("msvcrt", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void* malloc(uint size);

  [DllImport("msvcrt", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void free(void* block);

  [DllImport("msvcrt", EntryPoint = "memmove_s", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe int memmove_s(void* dest, uint destSize, void* src, uint count);

  [DllImport("ustation.dll", EntryPoint = "memutil_free", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void memutil_free(void* block);

  [DllImport("ustation.dll", EntryPoint = "mdlElmdscr_freeAll", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void mdlElmdscr_freeAll(msElementDescr** elemDscrPP);
}

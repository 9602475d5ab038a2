// The C runtime and system functions the print services' glue calls without a declaration of its own, and the
// native records it points at.
using System.Runtime.InteropServices;

internal partial class Module1
{
  [DllImport("ustation.dll", EntryPoint = "ustn_new", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void* malloc(uint size);

  [DllImport("ustation.dll", EntryPoint = "ustn_delete", CallingConvention = CallingConvention.Cdecl)]
  internal static extern unsafe void free(void* block);

  [DllImport("kernel32.dll")]
  internal static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* section);

  [DllImport("kernel32.dll")]
  internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* section);

  [DllImport("kernel32.dll")]
  internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* section);

  [DllImport("kernel32.dll")]
  internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* section);
}

/// <summary>The system's critical section record (24 bytes in the 32-bit layout the glue allocates).</summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
public struct _RTL_CRITICAL_SECTION
{
}

/// <summary>The print server's message status file record, opaque to managed code (only a pointer to it is kept).</summary>
internal struct MessageStatusFile
{
}

using System;
using System.Runtime.InteropServices;

namespace PrintOrganizer.Controls
{
  //
  // Structure attached with ListView notification event messages.
  //
  [StructLayout(LayoutKind.Sequential)]
  public struct ELVNMHDR
  {
    /// <summary>
    /// Sequential layout keeps the field order matching the native notification header.
    /// </summary>
    public IntPtr hwndFrom;
    public IntPtr idFrom;
    public Int32 code;
  }
}

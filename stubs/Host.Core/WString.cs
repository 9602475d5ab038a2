// Stand-in for the host program's C++ API: its wide string (the C++ library's string of 2-byte characters: buffer
// or inline text at +4, length at +20, capacity at +24), a native block managed code points at.
using System.Runtime.InteropServices;

namespace Bentley
{
    [StructLayout (LayoutKind.Sequential, Size = 28)]
    public struct WString
    {
    }
}

// Stand-in for the host program: the native named scale an element handler passes: its NUL-terminated name
// first, then the ratio.
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation.Native
{
    [StructLayout (LayoutKind.Sequential)]
    public unsafe struct scaleInfo
    {
        public fixed sbyte name[512];
        public double scale;
    }
}

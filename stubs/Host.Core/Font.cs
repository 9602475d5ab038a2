// Stand-in for the host program: the native font base that reference counting takes (an RscFont is one).
using System.Runtime.InteropServices;

namespace Bentley.Ustn.Text
{
    [StructLayout (LayoutKind.Sequential)]
    public struct Font
    {
    }
}

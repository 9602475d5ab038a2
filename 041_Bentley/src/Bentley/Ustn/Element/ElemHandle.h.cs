/*
 * Gives a 24-byte native-layout handle two pointer operations: CopyFrom fills p from o through
 * Module1.CopyHandle, and Release disposes of p through Module1.DisposeHandle, with no other logic
 * of its own.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace Bentley.Ustn.Element
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [MiscellaneousBits(65)]
    [DebugInfoInPDB]
    internal struct ElemHandle
    {
        [SpecialName]
        public unsafe static void CopyFrom(ElemHandle* p, ElemHandle* o)
        {
            Module1.CopyHandle(p, o);
        }

        [SpecialName]
        public unsafe static void Release(ElemHandle* p)
        {
            Module1.DisposeHandle(p);
        }
    }
}

/*
 * Wraps a 4-byte native-layout reference with two pointer operations: CopyFrom writes into p from
 * o through Module1.CopyScopedRef, and Release acts on p alone through Module1.ReleaseScopedRef.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace Bentley
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct ScopedRef
    {
        [SpecialName]
        public unsafe static void CopyFrom(ScopedRef* p, ScopedRef* o)
        {
            Module1.CopyScopedRef(p, o);
        }

        [SpecialName]
        public unsafe static void Release(ScopedRef* p)
        {
            Module1.ReleaseScopedRef(p);
        }
    }
}

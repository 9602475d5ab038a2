/*
 * A four-byte value type whose copy and destroy operations are forwarded through pointers to
 * Module1 routines; CopyValue takes the target first, then the source.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace Bentley
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct NativeValue
    {
        public static unsafe void CopyValue(NativeValue* target, NativeValue* source) {
            Module1.CopyNativeValue(target, source); 
        }
        public static unsafe void DestroyValue(NativeValue* target) {
            Module1.DestroyNativeValue(target);
        }
    }
}

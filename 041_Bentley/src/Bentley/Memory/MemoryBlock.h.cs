/*
 * Gives a native-layout block a copy-from operation that passes destination p and source o
 * straight to Module1.AssignAllocator.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace Bentley.Memory
{
    [NativeCppClass]
    [MiscellaneousBits(64)]
    [DebugInfoInPDB]
    internal struct MemoryBlock
    {
        [SpecialName]
        public unsafe static void CopyFrom(MemoryBlock* p, MemoryBlock* o)
        {
            Module1.AssignAllocator(p, o);
        }
    }
}

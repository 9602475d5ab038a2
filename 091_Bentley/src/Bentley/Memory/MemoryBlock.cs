/*
 * Declares a field-less value type that stands for a native object, and forwards both
 * copy-assignment and destruction, by pointer, to routines in Module1.
 */
using System.Runtime.CompilerServices;
using Microsoft.VisualC;

namespace Bentley.Memory;

[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
internal struct MemoryBlock
{
	[SpecialName]
	public static unsafe void AssignFrom(MemoryBlock* target, MemoryBlock* source)
	{
		Module1.AssignMemoryBlock(target, source);
	}

	[SpecialName]
	public static unsafe void Destroy(MemoryBlock* target)
	{
		Module1.DestroyMemoryBlock(target);
	}
}

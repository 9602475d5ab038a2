/*
 * Declares a native struct with sequential layout and a fixed 28-byte size, whose assignment and
 * destruction are forwarded by pointer to routines in Module1.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualC;

namespace std;

[StructLayout(LayoutKind.Sequential, Size = 28)]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
internal struct NativeStruct
{
	[SpecialName]
	public static unsafe void AssignFrom(NativeStruct* target, NativeStruct* source)
	{
		Module1.AssignNativeStruct(target, source);
	}

	[SpecialName]
	public static unsafe void Destroy(NativeStruct* target)
	{
		Module1.DestroyNativeStruct(target);
	}
}

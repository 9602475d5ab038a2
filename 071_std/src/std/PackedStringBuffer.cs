/*
 * Mirrors a 28-byte native string buffer. CopyFrom copies through Module1.AssignStringObject, and
 * ReleaseBuffer frees through Module1.DisposeString.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct PackedStringBuffer
	{
		[SpecialName]
		public unsafe static void CopyFrom([In] PackedStringBuffer *p, [In] PackedStringBuffer *s)
		{
			Module1.AssignStringObject(p, s);
		}

		[SpecialName]
		public unsafe static void ReleaseBuffer(PackedStringBuffer *p)
		{
			Module1.DisposeString(p);
		}
	}
}

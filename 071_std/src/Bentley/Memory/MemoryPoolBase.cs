/*
 * Native-layout placeholder struct whose CopyFrom hook takes a destination and a source pointer
 * and copies nothing.
 */
using Microsoft.VisualC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bentley.Memory
{
	[NativeCppClass]
	[MiscellaneousBits(64)]
	[DebugInfoInPDB]
	internal struct MemoryPoolBase
	{
		[SpecialName]
		public unsafe static void CopyFrom([In] MemoryPoolBase *p, [In] MemoryPoolBase *s)
		{
		}
	}
}

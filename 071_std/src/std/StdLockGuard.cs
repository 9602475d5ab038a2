/*
 * Native-layout struct whose CopyFrom hook takes a destination and a source pointer and copies
 * nothing.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct StdLockGuard
	{
		[SpecialName]
		public unsafe static void CopyFrom([In] StdLockGuard *p, [In] StdLockGuard *s)
		{
		}
	}
}

/*
 * Native-layout struct whose CopyFrom hook receives destination and source pointers and leaves the
 * destination unchanged.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[DebugInfoInPDB]
	[MiscellaneousBits(64)]
	[NativeCppClass]
	internal struct StdSharedHolder
	{
		[SpecialName]
		public unsafe static void CopyFrom([In] StdSharedHolder *p, [In] StdSharedHolder *s)
		{
		}
	}
}

/*
 * Native-layout struct whose CopyFrom hook accepts destination and source pointers but copies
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
	internal struct StdPairBase
	{
		[SpecialName]
		public unsafe static void CopyFrom([In] StdPairBase *p, [In] StdPairBase *s)
		{
		}
	}
}

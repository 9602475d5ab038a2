/*
 * Native-layout struct whose CopyFrom hook passes the destination and source directly to
 * Module1.AssignFontFilter, which does the whole copy.
 */
using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[MiscellaneousBits(64)]
	[NativeCppClass]
	[DebugInfoInPDB]
	internal struct StdMapNodeHandle
	{
		[SpecialName]
		public unsafe static void CopyFrom([In] StdMapNodeHandle *p, [In] StdMapNodeHandle *s)
		{
			Module1.AssignFontFilter(p, s);
		}
	}
}

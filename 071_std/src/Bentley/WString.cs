using Microsoft.VisualC;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Bentley
{
	/// <summary>
	/// A 28-byte native wide string. Assignment copies through AssignWString and release goes
	/// through ReleaseWString, so raw byte copies would share one buffer.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 28)]
	[NativeCppClass]
	[MiscellaneousBits(65)]
	[DebugInfoInPDB]
	internal struct WString
	{
		[SpecialName]
		public unsafe static void AssignFrom([In] WString *p, [In] WString *s)
		{
			Module1.AssignWString(p, (std.StdWString *)s);
		}

		[SpecialName]
		public unsafe static void ReleaseString(WString *p)
		{
			Module1.ReleaseWString(p);
		}
	}
}

using System.Runtime.InteropServices;

namespace DialogManager
{
	public sealed partial class DialogManagerApp
	{
		[DllImport("ustation.dll",CallingConvention=CallingConvention.Cdecl)]
		unsafe static extern void mdlDialog_dialogManagerUnloading (void* mdlDescP);
	}
}

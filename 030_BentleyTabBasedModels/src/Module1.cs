using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

namespace Bentley.TabBasedModels
{
  /// <summary>
  /// Skips the runtime security stack walk on each native call from this class.
  /// </summary>
  [System.Security.SuppressUnmanagedCodeSecurity]
	unsafe public class Module1 //this is the class to hold your extern methods as well
	{
		#region MicroStation DLL Imports
       //mdlViewGroup.h
        [DllImport("stdmdlmap.dll" , CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlViewGroup_applyByNameCmd(sbyte* parse, int mode); 
        
        /// <summary>
        /// Level takes a Constants value; the text is passed as the format.
        /// </summary>
        [DllImport("stdmdlmap.dll" , CallingConvention = CallingConvention.Cdecl)]
        public static extern void mdlOutput_printf(int level, sbyte* format);

		#endregion
	}
}

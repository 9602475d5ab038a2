/*
 * Declares entry points exported by stdmdlmap.dll so managed code can call the MicroStation view
 * group and output functions. All use the C calling convention. The imports that take strings
 * marshal them as ANSI. The sbyte* imports instead expect a null-terminated ANSI buffer built by
 * the caller, as ApplyViewGroup does with Marshal.StringToHGlobalAnsi.
 */
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;

namespace Bentley.TabBasedModels
{
  /// <summary>
  /// The attribute skips the runtime security stack walk on each native call. The class is unsafe
  /// because some imports take raw sbyte pointers.
  /// </summary>
  [System.Security.SuppressUnmanagedCodeSecurity]
	unsafe public class Module1 //this is the class to hold your extern methods as well
	{
		#region MicroStation DLL Imports
       //mdlViewGroup.h
        [DllImport("stdmdlmap.dll" , CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlViewGroup_applyByNameCmd(sbyte* parse, int mode); 
        
        /// <summary>
        /// format is read as a printf format string, so callers double every percent sign in the
        /// text before passing it.
        /// </summary>
        [DllImport("stdmdlmap.dll" , CallingConvention = CallingConvention.Cdecl)]
        public static extern void mdlOutput_printf(int level, sbyte* format);

        /// <summary>
        /// View groups of the open design file: 0 on success, -763 when no view group has the name.
        /// </summary>
        [DllImport("stdmdlmap.dll" , CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mdlViewGroup_create(string name, string description, string model);

        [DllImport("stdmdlmap.dll" , CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mdlViewGroup_deleteByName(string name);

        [DllImport("stdmdlmap.dll" , CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mdlViewGroup_edit(string name, string newName, string description);

        [DllImport("stdmdlmap.dll" , CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlViewGroup_getCount();

        [DllImport("stdmdlmap.dll" , CallingConvention = CallingConvention.Cdecl)]
        public static extern int mdlViewGroup_getActiveIndex();

        /// <summary>
        /// The StringBuilder arguments are marshaled as writable ANSI buffers that the native side
        /// fills.
        /// </summary>
        [DllImport("stdmdlmap.dll" , CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        public static extern int mdlViewGroup_getByIndex(int index, System.Text.StringBuilder name, System.Text.StringBuilder description, System.Text.StringBuilder model, int size);

		#endregion
	}
}

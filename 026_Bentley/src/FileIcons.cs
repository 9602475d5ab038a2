/*
 * Wraps Windows shell calls so callers get small file-type icons, or icons stored in Shell32.dll,
 * as managed Icon objects. Both public methods copy the native icon into a cloned Icon and then
 * destroy the native handle, so callers hold only the managed copy.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Bentley
{
	public class FileIcons
	{
		
		#region Private Structures

		/// <summary>
		/// Laid out to match the record SHGetFileInfo fills; ByValTStr marshals both strings as
		/// fixed-size inline character buffers.
		/// </summary>
		private struct SHELLFILEINFO
		{
			public IntPtr hIcon;
			public Int32 lIcon;
			public Int32 lAttributes ;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
			public string sDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
			public string sTypeName;
		};

		#endregion

		#region Private variables

		private const Int32 SMALLICON = 0x00000101;

		#endregion

		#region Unmanaged interface declarations

		[ DllImport( "shell32" ) ]
		private static extern Int32 SHGetFileInfo( string sPath,
			Int32 lFileAttributes,
			ref SHELLFILEINFO psfi,
			Int32 lFileInfo,
			Int32 lFlags ) ;

		[ DllImport( "shell32" ) ]
		private static extern IntPtr ExtractIcon( 
			Int32 hInst,
			string FileName,
			Int32 nIconIndex );

		[ DllImport( "Kernel32.dll" ) ]
		private static extern Int32 GetModuleHandle( string lpModuleName );

		[ DllImport( "user32" ) ]
		private static extern bool DestroyIcon( IntPtr hIcon );

		#endregion

		#region Public methods

		/// <summary>
		/// Returns null for an empty path or when the shell call fails. The icon owns a copy of
		/// the native handle; the handle returned by the shell is released here.
		/// </summary>
		public static System.Drawing.Icon GetIcon(string sFile)
		{
			System.Drawing.Icon oIcon = null;

			SHELLFILEINFO oSFI = new SHELLFILEINFO();

			// The empty-path test runs first, so the shell is never asked about an empty string; a
			// zero result counts as failure.
			if (sFile != "" && SHGetFileInfo(sFile, 0, ref oSFI, Marshal.SizeOf(oSFI), SMALLICON) != 0) { 
				// Icon.FromHandle does not take ownership, so the clone must be made before
				// DestroyIcon frees the handle.
				oIcon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(oSFI.hIcon).Clone();
				DestroyIcon(oSFI.hIcon);
			}		
			return oIcon;
		}

		public static System.Drawing.Icon GetWindowsIcon(int sIndex)
		{
			Int32 lInst = GetModuleHandle(String.Empty);	
			IntPtr ptr = ExtractIcon(lInst, "Shell32.dll", sIndex);
			// Same clone-then-destroy order as GetIcon.
			System.Drawing.Icon oIcon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(ptr).Clone();
			DestroyIcon(ptr);
			return oIcon;
		}
		#endregion

	}
}

/*
 * Declares entry points into ustation.dll, each requiring unmanaged-code permission from its
 * immediate caller. mdlRasterUserprefs_get and mdlRasterUserprefs_save work as a pair: callers
 * read and write fields in place through the returned pointer, then call save to persist them.
 */
namespace Bentley.RasterManager
    {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;

    /// <summary>
    ///	Native functions used by the raster manager (PublishDgnRM).
    /// </summary>
    public class NativeMethods
        {
        /// <summary>
        /// This keyin opens Select SaveAsFileSettings Dialog
        /// </summary>
#pragma warning disable 1591
        [DllImport ("ustation.dll")]
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public static extern void rimg_SetSaveAsFileSettings(int dummy);

        /// <summary>
        /// The callers shown pass 0 and ignore the int result.
        /// </summary>
        [DllImport ("ustation.dll")]
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public static extern int mdlRasterUserprefs_save(int dummy);

        /// <summary>
        /// The return value is marshalled as a pointer-sized unsigned value, and callers add byte
        /// offsets to it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.SysUInt)]

        [DllImport ("ustation.dll")]
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public static extern IntPtr mdlRasterUserprefs_get();
#pragma warning restore 1591
        }
    }

using System;
using System.Runtime.InteropServices;

namespace Bentley.DesignExplorer.ElementExplorer
{
    /// <summary>
    /// The host's C functions the header nodes call, declared on the host's C library.
    /// </summary>
    internal static unsafe class NativeMethods
    {
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool mdlReference_attachmentsAllowed(Bentley.Ustn.DgnModelRef* modelRef);
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int mdlModelRef_isReadOnly(Bentley.Ustn.DgnModelRef* modelRef);
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Bentley.Ustn.DgnModelRef* mdlModelRef_getActive();
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern Bentley.DgnFile* mdlModelRef_getDgnFile(Bentley.Ustn.DgnModelRef* modelRef);
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern DgnModelRefType mdlModelRef_getType(Bentley.Ustn.DgnModelRef* modelRef);
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int dgnFileObj_isOverlay(Bentley.DgnFile* dgnFile);
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern int dgnFileObj_isReadOnly(Bentley.DgnFile* dgnFile);
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        internal static extern void* mdlDesignFileManager_getFileObject();
        [DllImport("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool mdlDesignFileManager_isReadOnly(Bentley.DgnFile* dgnFile);
    }

    /// <summary>
    /// The model calls of the file provider, on the host's C functions.
    /// </summary>
    internal static unsafe class DgnModelApi
    {
        internal static Bentley.Ustn.DgnModelRef* MdlGetActiveModelRef()
        {
            return Module1.mdlModelRef_getActive();
        }

        /// <summary>
        /// The file a model's styles, tag sets and shared cells come from: the model's design file.
        /// </summary>
        internal static Bentley.DgnFile* RscFileOfModelCP(Bentley.Ustn.DgnModelRef* modelRef)
        {
            return Module1.mdlModelRef_getDgnFile(modelRef);
        }
    }
}

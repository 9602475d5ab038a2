// Stand-in for the host program: the host's document manager (stubs/native/ustation.c) on open, save and save as. When
// an add-in has put its document manager in place, a name the host opens or attaches as a reference is the manager's
// document, fetched to a local file, a save of the active design file is told to its document, and a save as writes
// the new document the manager names; the C library's master file follows the active design file. Without the C library
// nothing is asked.
using System;
using System.Runtime.InteropServices;

namespace Bentley.Internal.MicroStation
{
    internal static class NativeDocumentManager
    {
        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern IntPtr standin_openDocument (string name);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern IntPtr standin_referenceDocument (string name);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern int standin_referenceAttached (IntPtr modelRef, string fileName);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void standin_documentSaved (int reason);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern void standin_designFileOpened (string fileName);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int standin_createNewDocument (out IntPtr fileName);

        [DllImport ("ustation.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern int standin_newDocumentWritten ();

        /// <summary>The native call's answer; zero without the C library.</summary>
        private static IntPtr Call (Func<IntPtr> native)
        {
            try
            {
                return native ();
            }
            catch (DllNotFoundException)
            {
                return IntPtr.Zero;
            }
        }

        /// <summary>The native call made, when the C library is there.</summary>
        private static void Call (Action native)
        {
            Call (() => { native (); return IntPtr.Zero; });
        }

        /// <summary>The local file the manager's document of that name is open from; null: a plain file.</summary>
        internal static string Open (string name)
        {
            return Marshal.PtrToStringUni (Call (() => standin_openDocument (name)));
        }

        /// <summary>The local file the manager's document of that name is fetched to as a reference; null: a plain file.</summary>
        internal static string Reference (string name)
        {
            return Marshal.PtrToStringUni (Call (() => standin_referenceDocument (name)));
        }

        /// <summary>The host attached the file as that reference: the reference-attached system function is told.</summary>
        internal static void ReferenceAttached (ModelReference reference, string fileName)
        {
            Call (() => standin_referenceAttached (reference.Handle, fileName));
        }

        /// <summary>The file is the active design file now: the host's native master file follows.</summary>
        internal static void DesignFileOpened (string fileName)
        {
            Call (() => standin_designFileOpened (fileName));
        }

        internal static void Saved (DgnSaveReasons reason)
        {
            Call (() => standin_documentSaved ((int)reason));
        }

        /// <summary>False without a document manager; else the local file of the new document it names (null: none).</summary>
        internal static bool CreateNew (out string fileName)
        {
            fileName = null;
            try
            {
                IntPtr name;
                int status = standin_createNewDocument (out name);
                fileName = Marshal.PtrToStringUni (name);
                return status >= 0;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
        }

        /// <summary>The new document's file is written: the manager stores it; 0 when it did.</summary>
        internal static int Written ()
        {
            return standin_newDocumentWritten ();
        }
    }
}

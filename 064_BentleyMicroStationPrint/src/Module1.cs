/*
 * Wraps a native CAD print handler so a print engine can drive a print job through a series of
 * stages. InitializePrintHandler closes any earlier handler, then creates a native one from the
 * engine's native print engine and the CAD definition's native print description, scaled by the
 * ratio's X and Y. Each stage method traces its name and passes the stored handler pointer to a
 * native export, turning a zero status into true. Cancel and ClosePrintHandler lock on the
 * instance, and closing deletes the native handler and clears both fields.
 */
namespace Bentley.MicroStation.Print
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Each binding takes the native handler pointer and returns a status that the wrappers treat
    /// as success only when it is zero; exports are bound by their exact entry names with the cdecl
    /// convention.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("PrintCadHandler", EntryPoint="?aku@@YI_UPAVCadPrintHandler@Bentley@Ustn@@@Z", CallingConvention=CallingConvention.Cdecl)]
        internal static extern unsafe long PreDriverBeginPrint(Bentley.Ustn.Plot.CadPrintHandler* handler);

        [DllImport("PrintCadHandler", EntryPoint="?akv@@YI_UPAVCadPrintHandler@Bentley@Ustn@@@Z", CallingConvention=CallingConvention.Cdecl)]
        internal static extern unsafe long PostDriverBeginPrint(Bentley.Ustn.Plot.CadPrintHandler* handler);

        [DllImport("PrintCadHandler", EntryPoint="?akw@@YI_UPAVCadPrintHandler@Bentley@Ustn@@@Z", CallingConvention=CallingConvention.Cdecl)]
        internal static extern unsafe long Print(Bentley.Ustn.Plot.CadPrintHandler* handler);

        [DllImport("PrintCadHandler", EntryPoint="?akx@@YI_UPAVCadPrintHandler@Bentley@Ustn@@@Z", CallingConvention=CallingConvention.Cdecl)]
        internal static extern unsafe long PostDriverEndPrint(Bentley.Ustn.Plot.CadPrintHandler* handler);

        [DllImport("PrintCadHandler", EntryPoint="?aky@@YI_UPAVCadPrintHandler@Bentley@Ustn@@@Z", CallingConvention=CallingConvention.Cdecl)]
        internal static extern unsafe long PrintComplete(Bentley.Ustn.Plot.CadPrintHandler* handler);
    }

    public sealed class CadPrintHandler : Bentley.MicroStation.Print.IInternalPrintHandler
    {
        /// <summary>
        /// Native handler owned by this instance; set by initialize, and deleted and nulled only
        /// under the instance lock in ClosePrintHandler.
        /// </summary>
        private unsafe Bentley.Ustn.Plot.CadPrintHandler* m_cadPrintHandler;

        /// <summary>
        /// Kept after the cast in initialize, returned by GetCadPrintDefinition and cleared on
        /// close.
        /// </summary>
        private Bentley.MicroStation.Print.CadPrintDefinition m_cadPrintDefinition;

        /// <summary>
        /// Takes the definition's native print description and builds the native handler over the
        /// engine's native print engine; fails for anything but a CAD print definition.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InitializePrintHandler(Bentley.MicroStation.Print.IInternalPrintEngine printEngine, Bentley.MicroStation.Print.IPrintDefinition printDefinition, [MarshalAs(UnmanagedType.U1)] bool isDefinitionReadOnly, Bentley.Geometry.DPoint2d scaleRatio)
        {
            System.Object[] s = new System.Object[0];
            Bentley.Print.PrintLogger.Trace("CadPrintHandler.InitializePrintHandler",s);
            // Closing first deletes any handler from an earlier initialize, so initializing again
            // replaces it rather than leaving it allocated.
            ClosePrintHandler();
            // A definition of any other type gives null here and fails the check below.
            m_cadPrintDefinition = printDefinition as Bentley.MicroStation.Print.CadPrintDefinition;
            if (null == printEngine || null == m_cadPrintDefinition)
                return false;
            m_cadPrintHandler = Bentley.Ustn.Plot.CadPrintHandler.Create((Bentley.Ustn.Plot.PrintEngine*)printEngine.NativePrintEngine.ToPointer(),
                (Bentley.Ustn.Plot.PrintDescription*)m_cadPrintDefinition.NativePrintDescription.ToPointer(), scaleRatio.X, scaleRatio.Y);
            // Reports false when native creation yields null; the definition field stays set in
            // that case.
            return m_cadPrintHandler != null;
        }

        public unsafe void Cancel()
        {
            System.Object[] s = new System.Object[0];
            Bentley.Print.PrintLogger.Trace("CadPrintHandler.Cancel",s);
            // A cancel from another thread takes the lock that closing takes, so it never reaches a
            // handler that is being deleted.
            lock (this)
                if (m_cadPrintHandler != null)
                    Bentley.Ustn.Plot.CadPrintHandler.Cancel(m_cadPrintHandler);
        }

        public unsafe void ClosePrintHandler()
        {
            // Same lock as Cancel; because the pointer is nulled inside it, a later Cancel sees
            // null and skips the native call.
            lock (this)
                if (m_cadPrintHandler != null)
                {
                    Bentley.Ustn.Plot.CadPrintHandler.Delete(m_cadPrintHandler);
                    m_cadPrintHandler = null;
                }
            // Cleared outside the lock, and cleared even when no handler existed.
            m_cadPrintDefinition = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PreDriverBeginPrint()
        {
            System.Object[] s = new System.Object[0];
            Bentley.Print.PrintLogger.Trace("CadPrintHandler.PreDriverBeginPrint",s);
            // The stored pointer is passed as it stands; a native status of 0 becomes true and any
            // other value, such as 1, becomes false.
            return NativeMethods.PreDriverBeginPrint(m_cadPrintHandler) == 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PostDriverBeginPrint()
        {
            System.Object[] s = new System.Object[0];
            Bentley.Print.PrintLogger.Trace("CadPrintHandler.PostDriverBeginPrint",s);
            return NativeMethods.PostDriverBeginPrint(m_cadPrintHandler) == 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Print()
        {
            System.Object[] s = new System.Object[0];
            Bentley.Print.PrintLogger.Trace("CadPrintHandler.Print",s);
            return NativeMethods.Print(m_cadPrintHandler) == 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool PreDriverEndPrint()
        {
            // Has no native counterpart and reports success without tracing.
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PostDriverEndPrint()
        {
            System.Object[] s = new System.Object[0];
            Bentley.Print.PrintLogger.Trace("CadPrintHandler.PostDriverEndPrint",s);
            return NativeMethods.PostDriverEndPrint(m_cadPrintHandler) == 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool PrintComplete()
        {
            System.Object[] s = new System.Object[0];
            Bentley.Print.PrintLogger.Trace("CadPrintHandler.PrintComplete",s);
            return NativeMethods.PrintComplete(m_cadPrintHandler) == 0;
        }

        /// <summary>
        /// Gives null before initialize, after close, or when initialize received a definition that
        /// was not a CAD one.
        /// </summary>
        public Bentley.MicroStation.Print.CadPrintDefinition GetCadPrintDefinition()
        {
            return m_cadPrintDefinition;
        }
    }
}

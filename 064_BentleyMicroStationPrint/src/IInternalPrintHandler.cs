using System.Runtime.InteropServices;

namespace Bentley.MicroStation.Print
{
    /// <summary>
    /// Print stages the engine calls in order: begin (pre, post), print, end (pre, post), then
    /// completion. Each returns true on success.
    /// </summary>
    internal interface IInternalPrintHandler
    {
        /// <summary>
        /// Marshalled as a one-byte bool for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool PreDriverBeginPrint();
        [return: MarshalAs(UnmanagedType.U1)]
        bool PostDriverBeginPrint();
        [return: MarshalAs(UnmanagedType.U1)]
        bool Print();
        [return: MarshalAs(UnmanagedType.U1)]
        bool PreDriverEndPrint();
        [return: MarshalAs(UnmanagedType.U1)]
        bool PostDriverEndPrint();
        [return: MarshalAs(UnmanagedType.U1)]
        bool PrintComplete();

        //Gets the CAD Print Definition
        //For internal use only
        CadPrintDefinition GetCadPrintDefinition();
    }
}

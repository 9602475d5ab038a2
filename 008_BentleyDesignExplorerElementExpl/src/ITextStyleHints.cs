/*
 * Declares a single read-write flag for text styles, marshalled as a one-byte bool (U1).
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Resources;
    using Bentley.Internal.MicroStation;
    using System.Runtime.InteropServices;

    public interface ITextStyleHints
    {
        /// <summary>
        /// Priority 1200 is the highest value among these hint interfaces.
        /// </summary>
        [ECPaneProperty (DisplayLabel="ShowTextStyles", SortPriority=1200)]
        bool ShowTextStyles { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
    }
}

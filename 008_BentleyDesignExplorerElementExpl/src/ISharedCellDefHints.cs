/*
 * Declares a single read-write flag for shared cell definitions, marshalled as a one-byte bool
 * (U1).
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Resources;
    using Bentley.Internal.MicroStation;
    using System.Runtime.InteropServices;


    public interface ISharedCellDefHints
    {
        /// <summary>
        /// Priority 900 sits between the model and saved-view values.
        /// </summary>
        [ECPaneProperty (DisplayLabel="ShowSharedCellDefs", SortPriority=900)]
        bool  ShowSharedCellDefs { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
    }
}

/*
 * Declares a single read-write flag for tag set definitions, marshalled as a one-byte bool (U1).
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Resources;
    using Bentley.Internal.MicroStation;
    using System.Runtime.InteropServices;


    public interface ITagSetDefHints
    {
        /// <summary>
        /// Priority 1100 sits between the saved-view and text-style values.
        /// </summary>
        [ECPaneProperty (DisplayLabel="ShowTagSetDefs", SortPriority=1100)]
        bool ShowTagSetDefs { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
    }
}

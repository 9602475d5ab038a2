/*
 * Declares two read-write raster flags, both marshalled as one-byte bools (U1) for native callers.
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Resources;
    using Bentley.Internal.MicroStation;
    using System.Runtime.InteropServices;


    public interface IRasterHints
    {
        /// <summary>
        /// Only ShowRasters carries the pane attribute; OrganizeRastersByHeader has none.
        /// </summary>
        [ECPaneProperty (DisplayLabel="ShowRasters", SortPriority=300)]
        bool ShowRasters { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
        bool OrganizeRastersByHeader { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
    }
}

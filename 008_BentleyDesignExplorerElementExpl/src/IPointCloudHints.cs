/*
 * Declares two read-write point-cloud flags, both marshalled as one-byte bools (U1) for native
 * callers.
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Resources;
    using Bentley.Internal.MicroStation;
    using System.Runtime.InteropServices;


    public interface IPointCloudHints
    {
        /// <summary>
        /// Priority 200 is the lowest value among the pane attributes in these hint interfaces.
        /// </summary>
        [ECPaneProperty (DisplayLabel="ShowPointClouds", SortPriority=200)]
        bool ShowPointClouds { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
        bool OrganizePointCloudsByHeader { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
    }
}

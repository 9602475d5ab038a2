/*
 * Declares two read-write saved-view flags, both marshalled as one-byte bools (U1) for native
 * callers.
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Resources;
    using Bentley.Internal.MicroStation;
    using System.Runtime.InteropServices;


    public interface ISavedViewHints
    {
        /// <summary>
        /// Only ShowSavedViews carries the pane attribute, with priority 1000.
        /// </summary>
        [ECPaneProperty (DisplayLabel="ShowSavedViews", SortPriority=1000)]
        bool ShowSavedViews { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
        bool OrganizeSavedViewsByHeader { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
    }
}

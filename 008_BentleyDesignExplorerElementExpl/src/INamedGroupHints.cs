/*
 * Declares read-write named-group flags, each marshalled as a one-byte bool (U1) rather than a
 * four-byte BOOL.
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Resources;
    using Bentley.Internal.MicroStation;
    using System.Runtime.InteropServices;


    public interface INamedGroupHints
    {
        /// <summary>
        /// Only ShowNamedGroups carries the pane attribute, with priority 500; the other two flags
        /// have none.
        /// </summary>
        [ECPaneProperty (DisplayLabel="ShowNamedGroups", SortPriority=500)]
        bool ShowNamedGroups { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
        bool OrganizeNamedGroupsByHeader { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
        bool ShowNamedGroupElements { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
    }
}

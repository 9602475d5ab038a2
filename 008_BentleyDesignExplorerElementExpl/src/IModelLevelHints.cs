/*
 * Declares read-write model-level flags, each marshalled as a one-byte bool (U1), so native code
 * must pass a single byte per value.
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Resources;
    using Bentley.Internal.MicroStation;
    using System.Runtime.InteropServices;


    public interface IModelLevelHints
    {
        /// <summary>
        /// Priority 600 is the only pane attribute here; the header and used-only flags carry none.
        /// </summary>
        [ECPaneProperty (DisplayLabel="ShowModelLevels", SortPriority=600)]
        bool ShowModelLevels { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
        bool OrganizeModelLevelsByHeader { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
        bool ShowUsedModelLevelsOnly { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
    }
}

/*
 * Declares read-write model display flags; every accessor marshals its bool as one byte
 * (UnmanagedType.U1) rather than the default four-byte BOOL.
 */
namespace Bentley.DesignExplorer.ElementExplorer
{
    using System.Resources;
    using Bentley.Internal.MicroStation;
    using System.Runtime.InteropServices;


    public interface IModelHints
    {
        /// <summary>
        /// Only ShowModels carries the pane attribute; the other two flags have none.
        /// </summary>
        [ECPaneProperty (DisplayLabel="ShowModels", SortPriority=700)]
        bool ShowModels { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
        bool OrganizeModelsByHeader { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
        bool FillActiveModel        { [return:MarshalAs(UnmanagedType.U1)]get; [param:MarshalAs(UnmanagedType.U1)]set; }
    }
}

/*
 * Defines the shared vocabulary of the links app: enums for link delete modes and link property
 * selectors, interfaces for tree-list sources, dialog tasks and path validators, and integer
 * message priorities. The only logic, TreeListSources.SearchTreeSpec, asks a source for its spec
 * list and scans it with CompareTo, so it relies on ITreeListSource and ILinkTreeSpec alone.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using System.Runtime.InteropServices;

namespace Bentley.DesignLinksApp
{
    enum DgnLinkDeleteMode
    {
        Invalid = 0,
        SingleLink = 1,
        AllLinks = 2,
    }; // enum DgnLinkDeleteMode describes the types of links that can be deleted.

    /// <summary>
    /// The values are not contiguous: RegionLinkTargetType is 100, the others start at 200, and 214
    /// and 215 are not assigned, so code must not treat these numbers as indexes.
    /// </summary>
    enum DgnLinkPropertySelector
    {
        LinkType = 200,
        NodeName = 201,
        FileName = 202,
        FolderName = 203,
        FullPath = 204,
        ModelName = 205,
        ReferenceName = 206,
        ViewName = 207,
        URLLinkAddress = 208,
        WordHeadingStyle = 209,
        WordHeadingText = 210,
        WordBookmarkName = 211,
        ExcelSheetLinkName = 212,
        PDFBookmarkLinkName = 213,
        LinksetPath = 216,
        LinksetName = 217,
        OwnerFileName = 218,
        CfgVarName = 219,
        CfgVarFilter = 220,
        DrawingName = 221,
        RegionLinkTargetType = 100
    };

    interface ITreeListSource
    {
        System.Collections.ArrayList GetTreeSpecList();
        Bentley.DesignLinks.ILinkTreeSpec FindLinkTree(String name);
        /// <summary>
        /// U1 marshals the result as a single byte rather than a four-byte Win32 BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool NeedsUserSuppliedContext();
        int QueryUserSuppliedContext();
        int ParseUserSuppliedContext(String context);
        void SetUserContextFromString(String p0);
        String GetFileNameForNewProject();
        Bentley.DesignLinks.ProjectLocation GetProjectLocation();
    }

    static class TreeListSources
    {
        /// <summary>True when the source lists the tree the spec names.</summary>
        public static bool SearchTreeSpec(ITreeListSource source, Bentley.DesignLinks.ILinkTreeSpec spec)
        {
            // A null source, a null list or a null spec all fall through to false; the first
            // listed spec whose CompareTo returns 0 ends the scan with true.
            System.Collections.ArrayList specs = null == source ? null : source.GetTreeSpecList();
            if (null != specs && null != spec)
                foreach (Bentley.DesignLinks.ILinkTreeSpec listed in specs)
                    if (0 == spec.CompareTo(listed))
                        return true;
            return false;
        }
    }

    /// <summary>Message priorities ShowMessage takes, as the message box icons name them.</summary>
    internal static class mdlMessageBoxIcon
    {
        /// <summary>
        /// Plain ints 10 to 12, separate from the MessageBoxIcon enum values in Windows Forms.
        /// </summary>
        public const int Error = 10;
        public const int Warning = 11;
        public const int Information = 12;
    }

    interface TreeDialogTask
    {
        void DoWork();
    }


    public interface IValidator
    {
        /// <summary>
        /// As with NeedsUserSuppliedContext, the bool crosses interop as one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool IsValid(String path);
    }
}

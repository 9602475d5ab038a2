using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

namespace Bentley.MicroStation.Print
    {
    // The print style glue: a style is stored as XML in an XAttribute (handler 22298/1) on an element of the design file.

    public partial class DgnFileEntry
        {
        public unsafe DgnFileEntry (Bentley.DgnFile* dgnFileP, bool isDgnLib, bool isRefCounted)
            {
            m_DgnFileP              = dgnFileP;
            m_IsDgnLib              = isDgnLib;
            m_isRefCounted          = isRefCounted;
            m_printStyleHolderList  = new ArrayList ();
            char* name = null == dgnFileP ? null : NativeMethods.dgnFileObj_wGetName (dgnFileP);
            m_FileName              = null == name ? String.Empty : new string (name);
            }

        /// <summary>Same full path, ignoring case</summary>
        public bool IsSameFile (string fileName)
            {
            return 0 == String.Compare (m_FileName, fileName, true);
            }

        /// <summary>One holder for each print style XAttribute in the file; returns how many were found.</summary>
        private unsafe int GenerateListOfPrintStyleHoldersFromScan (Bentley.DgnFile* dgnFileP, bool useDgnCache, ArrayList printStyleHolders)
            {
            if (null == dgnFileP)
                return 0;

            int count = PrintStyleXAttributes.Count (dgnFileP, XAttributeHandlerIdMajor, XAttributeHandlerIdMinor);
            for (int index = 0; index < count; index++)
                {
                ulong elementID;
                string xmlData = PrintStyleXAttributes.Get (dgnFileP, XAttributeHandlerIdMajor, XAttributeHandlerIdMinor, index, out elementID);
                if (!String.IsNullOrEmpty (xmlData))
                    printStyleHolders.Add (new PrintStyleHolder (this, xmlData, elementID));
                }

            return printStyleHolders.Count;
            }
        }

    public partial class PrintStyleHolder
        {
        /// <summary>Writes the style's XML to its element, adding the element when the style has none yet.</summary>
        public unsafe BentleyStatus WriteToDesignFile ()
            {
            if (null == m_printStyle || null == m_dgnFileEntry || IsReadOnly)
                return BentleyStatus.ERROR;

            string tempFile = Path.GetTempFileName ();
            try
                {
                if (!m_printStyle.WriteToFile (new Bentley.Print.FileSpec (tempFile)))
                    return BentleyStatus.ERROR;

                ulong elementID = m_elementId;
                BentleyStatus status = PrintStyleXAttributes.Write (m_dgnFileEntry.DgnFilePtr, m_dgnFileEntry.XAttributeHandlerIdMajor, m_dgnFileEntry.XAttributeHandlerIdMinor, File.ReadAllText (tempFile), ref elementID);
                if (BentleyStatus.SUCCESS == status)
                    m_elementId = elementID;
                return status;
                }
            finally
                {
                File.Delete (tempFile);
                }
            }
        }

    public partial class PrintStyleXAttributes
        {
        [DllImport ("ustation.dll", EntryPoint = "mdlXAttribute_countInFile", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int mdlXAttribute_countInFile (Bentley.DgnFile* dgnFileP, ushort major, ushort minor);

        [DllImport ("ustation.dll", EntryPoint = "mdlXAttribute_getInFile", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern unsafe IntPtr mdlXAttribute_getInFile (Bentley.DgnFile* dgnFileP, ushort major, ushort minor, int index, out ulong elementID);

        [DllImport ("ustation.dll", EntryPoint = "mdlXAttribute_extract", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe IntPtr mdlXAttribute_extract (global::IElementRef* elemRef, ushort major, ushort minor);

        [DllImport ("ustation.dll", EntryPoint = "mdlXAttribute_delete", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int mdlXAttribute_delete (global::IElementRef* elemRef, ushort major, ushort minor);

        [DllImport ("ustation.dll", EntryPoint = "mdlXAttribute_writeInFile", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern unsafe int mdlXAttribute_writeInFile (Bentley.DgnFile* dgnFileP, ushort major, ushort minor, string data, ref ulong elementID);

        internal static unsafe int Count (Bentley.DgnFile* dgnFileP, ushort major, ushort minor)
            {
            return mdlXAttribute_countInFile (dgnFileP, major, minor);
            }

        internal static unsafe string Get (Bentley.DgnFile* dgnFileP, ushort major, ushort minor, int index, out ulong elementID)
            {
            return Marshal.PtrToStringUni (mdlXAttribute_getInFile (dgnFileP, major, minor, index, out elementID));
            }

        public static unsafe BentleyStatus Extract (ushort major, ushort minor, global::IElementRef* elemRef, ref string xmlData)
            {
            IntPtr data = mdlXAttribute_extract (elemRef, major, minor);
            if (IntPtr.Zero == data)
                return BentleyStatus.ERROR;
            xmlData = Marshal.PtrToStringUni (data);
            return BentleyStatus.SUCCESS;
            }

        public static unsafe BentleyStatus Remove (ushort major, ushort minor, global::IElementRef* elemRef)
            {
            return 0 == mdlXAttribute_delete (elemRef, major, minor) ? BentleyStatus.SUCCESS : BentleyStatus.ERROR;
            }

        internal static unsafe BentleyStatus Write (Bentley.DgnFile* dgnFileP, ushort major, ushort minor, string xmlData, ref ulong elementID)
            {
            return 0 == mdlXAttribute_writeInFile (dgnFileP, major, minor, xmlData, ref elementID) ? BentleyStatus.SUCCESS : BentleyStatus.ERROR;
            }
        }

    public partial class PrintStyleManager
        {
        [DllImport ("ustation.dll", EntryPoint = "mdlDgnLib_open", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        private static extern unsafe DgnFile* mdlDgnLib_open (string fileName);

        /// <summary>Reads the styles of the active file and of the dgnlibs the configuration lists; true when any was found.</summary>
        private unsafe bool LoadPrintStyles (bool fromActiveDgnFile, bool fromDgnLibraries)
            {
            int numFound = 0;
            if (fromActiveDgnFile)
                {
                ClearActiveFileData ();
                DgnFile* activeFileP = (DgnFile*) NativeMethods.GetActiveDgnFile ();
                if (null != activeFileP)
                    numFound += CollectPrintStyleDataFromDgnFile (activeFileP, false, false);
                }

            if (fromDgnLibraries)
                {
                ClearDgnlibFileData ();
                LoadAndProcessCustomDgnLibFiles (m_CustomDgnlibListVar);
                LoadAndProcessCustomDgnLibFiles (m_UserDgnlibListVar);
                LoadAndProcessCustomDgnLibFiles (m_SystemDgnlibListVar);
                }

            foreach (DgnFileEntry entry in m_fileList)
                if (!entry.IsActiveFile)
                    numFound += entry.PrintStyleHolderList.Count;

            return numFound > 0;
            }

        /// <summary>
        /// A dgnlib already listed is skipped; with an application filter list, only the libraries in it are read.
        /// </summary>
        private unsafe void LoadAndProcessDgnLibFile (string fileName, bool isRefCounted)
            {
            if (m_fileList.IsFileInList (fileName))
                return;
            if (m_dgnlibFilterList.Count > 0 && !IsDgnLibInFilterList (fileName))
                return;

            DgnFile* dgnFileP = mdlDgnLib_open (fileName);
            if (null != dgnFileP)
                CollectPrintStyleDataFromDgnFile (dgnFileP, true, isRefCounted);
            }

        /// <summary>Null when the expansion comes to nothing (the variable unset), as the style list's check expects.</summary>
        private static string ExpandCfgVarNoFmt (string unexpanded)
            {
            string expanded = PrintFoundation.ExpandCfgVarNoFmt (unexpanded);
            return String.IsNullOrEmpty (expanded) ? null : expanded;
            }
        }
    }

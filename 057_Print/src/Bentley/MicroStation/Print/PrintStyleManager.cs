/*
 * Caches, per DGN file, the print styles that file holds and serves them by name. m_fileList holds
 * one DgnFileEntry per file, flagged as either the active file or a library, and each entry
 * carries PrintStyleHolder objects that wrap its styles. Construction fills an optional filter
 * list from a configuration variable and then loads styles from the active file and the libraries.
 * Lookups walk the entries in list order and match names case-insensitively, so earlier files win
 * on duplicates. Save, delete and update calls find the holder whose style is the same object
 * reference and write through that holder. ReloadPrintStyles and Close empty part or all of the
 * cache.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using Bentley.Internal.MicroStation;
using Bentley.Interop.MicroStationDGN;
using Bentley.Print;

namespace Bentley.MicroStation.Print
{
    public partial class PrintStyleManager : IPrintStyleManager
    {
        string m_UserDgnlibListVar;
        string m_SystemDgnlibListVar;
        string m_CustomDgnlibListVar;
        /// <summary>
        /// Configuration variable whose file list fills m_dgnlibFilterList. It is string.Empty when
        /// the parameterless constructor is used or when the argument was null or empty.
        /// </summary>
        string m_ApplicationDgnlibListVar;
        /// <summary>
        /// Cache of one DgnFileEntry per loaded DGN file, kept in load order; that order decides
        /// which file wins when style names collide.
        /// </summary>
        private DgnFileList m_fileList;
        /// <summary>
        /// File names loaded from m_ApplicationDgnlibListVar and matched by IsDgnLibInFilterList;
        /// the list stays empty when that variable is empty.
        /// </summary>
        private FileNameList m_dgnlibFilterList;

        /// <summary>
        /// Called last by both constructors, after every field is set. The filter list is filled
        /// before LoadPrintStyles runs, so it is already in place during the first load of both the
        /// active file and the libraries.
        /// </summary>
        private void Initialize()
        {
            if (!string.IsNullOrEmpty(m_ApplicationDgnlibListVar))
            {
                m_dgnlibFilterList.LoadUsingCfgVariable(m_ApplicationDgnlibListVar, true);
            }
            LoadPrintStyles(true, true);
        }

        /// <summary>
        /// Compares case-insensitively against each filter entry's full path, so the caller must
        /// pass a full path; a bare file name will not match.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsDgnLibInFilterList(string dgnlibFilename)
        {
            foreach (FileName fileName in m_dgnlibFilterList)
            {
                if (0 == string.Compare(dgnlibFilename, fileName.FullName, true))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Loads the file list named by a configuration variable and passes each file's full path
        /// to LoadAndProcessDgnLibFile with true. A null variable name, or a list with no files,
        /// does nothing.
        /// </summary>
        private unsafe void LoadAndProcessCustomDgnLibFiles(string fileListVar)
        {
            if (null == fileListVar)
            {
                return;
            }

            FileNameList fileList = new FileNameList();
            fileList.LoadUsingCfgVariable(fileListVar, true);
            if (fileList.Count <= 0)
            {
                return;
            }
            foreach (FileName fileName in fileList)
            {
                LoadAndProcessDgnLibFile(fileName.FullName, true);
            }
        }

        private DgnFileList FileList 
        { 
            get { return m_fileList; } 
        }

        /// <summary>
        /// Returns the first entry flagged as the active file, or null if the cache holds none.
        /// </summary>
        private DgnFileEntry ActiveFile
        {
            get
            {
                if (m_fileList.Count < 0)
                {
                    return null;
                }
                foreach (DgnFileEntry entry in m_fileList)
                {
                    if (entry.IsActiveFile)
                    {
                        return entry;
                    }
                }
                return null;
            }
        }

        private DgnFileEntry GetFileEntryByName(string filename)
        {
            return m_fileList.GetEntryByName(filename);
        }

        private DgnFileEntry GetFileEntryByDgnFileP(IntPtr dgnFilePtr)
        {
            return m_fileList.GetEntryByDgnFileP(dgnFilePtr);
        }

        /// <summary>
        /// Adds a cache entry for a DGN file and returns how many print styles were found in it. A
        /// file whose pointer is already cached returns 0 without being reloaded, so calling this
        /// twice for one file cannot create duplicate entries. The entry is added to the list only
        /// after its styles are collected.
        /// </summary>
        private unsafe int CollectPrintStyleDataFromDgnFile(DgnFile* dgnFileP, [MarshalAs(UnmanagedType.U1)] bool isDgnLibFile, [MarshalAs(UnmanagedType.U1)] bool isRefCounted)
        {
            IntPtr ptr = new IntPtr(dgnFileP);

            if (null != m_fileList.GetEntryByDgnFileP(ptr))
            {
                return 0;
            }
            DgnFileEntry entry = new DgnFileEntry(dgnFileP, isDgnLibFile, isRefCounted);
            if (null == entry)
            {
                return 0;
            }

            int numFound = entry.CollectPrintStyles(isRefCounted);

            m_fileList.Add(entry);
            return numFound;
        }

        /// <summary>
        /// Always returns true; no check of the active file is made.
        /// </summary>
        private bool ActiveFileAllowsExports 
        { 
            [return: MarshalAs(UnmanagedType.U1)]
            get { return true; } 
        }

        /// <summary>
        /// Walks backwards because ClearFileByDgnFileEntry removes items from m_fileList. For
        /// example, with [A, B, C] where A and C are active, index 2 removes C, index 1 keeps B and
        /// index 0 removes A, so no entry is skipped when later items shift down.
        /// </summary>
        private void ClearActiveFileData()
        {
            if (m_fileList.Count >= 1)
            {
                for (int index = m_fileList.Count - 1; index >= 0; index--)
                {
                    DgnFileEntry entry = (DgnFileEntry)m_fileList[index];
                    if (entry.IsActiveFile)
                    {
                        ClearFileByDgnFileEntry(entry);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same backward walk as ClearActiveFileData, but removes every entry not flagged
        /// as active.
        /// </summary>
        private void ClearDgnlibFileData()
        {
            if (m_fileList.Count >= 1)
            {
                for (int index = m_fileList.Count - 1; index >= 0; index--)
                {
                    DgnFileEntry entry = (DgnFileEntry)m_fileList[index];
                    if (!entry.IsActiveFile)
                    {
                        ClearFileByDgnFileEntry(entry);
                    }
                }
            }
        }

        /// <summary>
        /// Removes every entry, working from last to first.
        /// </summary>
        private void ClearDataForAllFiles()
        {
            if (m_fileList.Count >= 1)
            {
                for (int index = m_fileList.Count - 1; index >= 0; index--)
                {
                    DgnFileEntry entry = (DgnFileEntry)m_fileList[index];
                    ClearFileByDgnFileEntry(entry);
                }
            }
        }

        /// <summary>
        /// Removes the given entry from the cache. Returns false only for null, and true otherwise,
        /// even when the entry was not in the list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool ClearFileByDgnFileEntry(DgnFileEntry dgnFile)
        {
            if (null == dgnFile)
            {
                return false;
            }
            m_fileList.Remove(dgnFile);
            return true;
        }

        /// <summary>
        /// Removes the first cached entry whose native file pointer equals dgnFileP. Looping
        /// forward is fine here because the method returns right after its one removal. Returns
        /// false for a null pointer or when nothing matches.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool ClearFileByDgnFileP(DgnFile* dgnFileP)
        {
            if (null == dgnFileP)
            {
                return false;
            }

            for (int index = 0; index < m_fileList.Count; ++index)
            {
                DgnFileEntry entry = (DgnFileEntry)m_fileList[index];
                if ((IntPtr)entry.DgnFilePtr == (IntPtr)dgnFileP)
                {
                    return ClearFileByDgnFileEntry(entry);
                }
            }
            return false;
        }
        /// <summary>
        /// Works like ClearFileByDgnFileP, but matches the native file name case-insensitively with
        /// wcsicmp; entries with a null file pointer are skipped.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool ClearFileByFileName(char* fileName)
        {
            if (null == fileName)
            {
                return false;
            }

            for (int index = 0; index < m_fileList.Count; ++index)
            {
                DgnFileEntry entry = (DgnFileEntry)m_fileList[index];
                DgnFile* fileP = entry.DgnFilePtr;
                if (null != fileP && 0 == NativeMethods.wcsicmp(fileName, NativeMethods.dgnFileObj_wGetName(fileP)))
                {
                    return ClearFileByDgnFileEntry(entry);
                }
            }
            return false;
        }

        /// <summary>
        /// Case-insensitive check for whether a style name is already present in the list.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool FindName(string name, IList<PrintStyleName> printStyleNameList)
        {
            foreach (PrintStyleName printStyleName in printStyleNameList)
            {
                if (string.Compare(printStyleName.Name, name, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        #region Public API

        //-----------------------------------------------------------------------------------------------------------
        public PrintStyleManager (String dgnlibVar)
        {
            m_fileList = new DgnFileList();
            m_UserDgnlibListVar = "MS_DGNLIBLIST";
            m_SystemDgnlibListVar = "_USTN_SYSTEMDGNLIBLIST";
            m_CustomDgnlibListVar = "MS_PRINTSTYLE_DGNLIBLIST";
            // A null or empty argument becomes string.Empty, which makes Initialize skip loading
            // the filter list.
            m_ApplicationDgnlibListVar = (string.IsNullOrEmpty(dgnlibVar) ? string.Empty : dgnlibVar);
            m_dgnlibFilterList = new FileNameList();
            // Must come after every field assignment, because Initialize reads
            // m_ApplicationDgnlibListVar and m_dgnlibFilterList.
            Initialize();
        }

        //-----------------------------------------------------------------------------------------------------------
        public PrintStyleManager ()
        {
            m_fileList = new DgnFileList();
            m_UserDgnlibListVar = "MS_DGNLIBLIST";
            m_SystemDgnlibListVar = "_USTN_SYSTEMDGNLIBLIST";
            m_CustomDgnlibListVar = "MS_PRINTSTYLE_DGNLIBLIST"; ;
            // With no application variable, the filter list stays empty and IsDgnLibInFilterList
            // returns false for every name.
            m_ApplicationDgnlibListVar = string.Empty;
            m_dgnlibFilterList = new FileNameList();
            Initialize();
        }

        //-----------------------------------------------------------------------------------------------------------
        public virtual IList<PrintStyleName> GetPrintStyleNames([MarshalAs(UnmanagedType.U1)] bool fromActiveDgnFile, [MarshalAs(UnmanagedType.U1)] bool fromDgnLibraries)
        {
            bool onlyFirst = true; // only first library where printstyle name appers is choosen

            List<PrintStyleName> list = new List<PrintStyleName>();
            List<PrintStyleName> fileNames = new List<PrintStyleName>();

            // Entries are visited in cache order, and each file's names are sorted and appended as
            // one block. The result is therefore grouped by file in load order and sorted within
            // each file.
            foreach (DgnFileEntry entry in m_fileList)
            {
                if ((entry.IsActiveFile && fromActiveDgnFile) || (!entry.IsActiveFile && fromDgnLibraries))
                {
                    string fileName = entry.FileName;

                    foreach (PrintStyleHolder holder in entry.PrintStyleHolderList)
                    {
                        bool goodToAdd = true;
                        // Expanded again for every style. When the expansion is null or exactly
                        // "0", a name already returned for an earlier file is skipped; otherwise
                        // every style is listed. Example without the variable: file 1 holds B and
                        // A, file 2 holds a and C; the result is A and B from file 1, then C from
                        // file 2, because a matches A case-insensitively.
                        string env = ExpandCfgVarNoFmt("$(MS_PLT_PRINSTYLES_INCLUDE_ALL)");

                        if ((null == env) || (0 == string.Compare(env, "0")))
                        {
                            // Checks only against names from earlier files already moved into
                            // list, not names pending in fileNames for this same file.
                            goodToAdd = (onlyFirst) && (!FindName(holder.PrintStyle.Name, list));

                            if (!goodToAdd)
                            {
                                continue;
                            }
                        }

                        PrintStyleName item = new PrintStyleName(fileName, holder.PrintStyle.Name);
                        fileNames.Add(item);
                    }
                    if (fileNames.Count > 0)
                    {
                        fileNames.Sort(new Comparison<PrintStyleName>(NativeMethods.PrintStyleNameCompare));

                        foreach (PrintStyleName name in fileNames)
                        {
                            list.Add(name);
                        }
                        // Cleared so the next file's names start a new sorted block.
                        fileNames.Clear();
                    }
                }
            }
            return list;
        }

        //-----------------------------------------------------------------------------------------------------------
        public virtual IList<IPrintStyle> GetPrintStyles([MarshalAs(UnmanagedType.U1)] bool fromActiveDgnFile, [MarshalAs(UnmanagedType.U1)] bool fromDgnLibraries)
        {
            List<IPrintStyle> list = new List<IPrintStyle>();

            // The names are copied first, then each is resolved with GetPrintStyleByName using its
            // source file, and names that resolve to null are dropped. Two names in one file that
            // differ only in case both resolve to the first matching style.
            foreach (PrintStyleName printStyleName in new List<PrintStyleName>(this.GetPrintStyleNames(fromActiveDgnFile, fromDgnLibraries)))
            {
                IPrintStyle printStyle = GetPrintStyleByName(printStyleName);
                if (null != printStyle)
                {
                    list.Add(printStyle);
                }
            }
            return list;
        }

        //-----------------------------------------------------------------------------------------------------------
        public virtual IPrintStyle GetPrintStyleByName (PrintStyleName printStyleName)
        {
            // A null or empty name gives null. With a source file name, only entries whose
            // FileName matches it case-insensitively are searched. Without one, every entry is
            // searched in cache order and the first case-insensitive name match wins.
            if ((null != printStyleName) && (!String.IsNullOrEmpty(printStyleName.Name)))
            {
                foreach (DgnFileEntry entry in m_fileList)
                {
                    if ((!String.IsNullOrEmpty(printStyleName.SourceFileName)) && (0 != string.Compare(entry.FileName, printStyleName.SourceFileName, true)))
                    {
                        continue;
                    }
                    foreach (PrintStyleHolder styleHolder in entry.PrintStyleHolderList)
                    {
                        if (0 != string.Compare(styleHolder.PrintStyle.Name, printStyleName.Name, true))
                        {
                            continue;
                        }
                        IPrintStyle printStyle = styleHolder.PrintStyle;

                        return printStyle;
                    }
                }
            }
            return null;
        }

        //-----------------------------------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsPrintStyleReadOnly(IPrintStyle printStyle)
        {
            if (null == printStyle)
            {
                return true;
            }
            // The owning file is found by object reference, not by name. A style that is null, or
            // not held by any cached file, counts as read-only, so one made by CreatePrintStyle or
            // ImportPrintStyle and not yet saved reports true.
            foreach (DgnFileEntry entry in m_fileList)
            {
                foreach (PrintStyleHolder styleHolder in entry.PrintStyleHolderList)
                {
                    if (styleHolder.PrintStyle == printStyle)
                    {
                        return entry.IsReadOnly;
                    }
                }
            }
            return true;
        }

        //-----------------------------------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsPrintStyleNameReadOnly (PrintStyleName printStyleName)
        {
            if (null == printStyleName)
            {
                return true;
            }
            // An unresolved name gives a null style, which IsPrintStyleReadOnly reports as
            // read-only.
            IPrintStyle printStyle = GetPrintStyleByName(printStyleName);
            return (IsPrintStyleReadOnly(printStyle));
        }

        //-----------------------------------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool ReloadPrintStyles([MarshalAs(UnmanagedType.U1)] bool fromActiveDgnFile, [MarshalAs(UnmanagedType.U1)] bool fromDgnLibraries)
        {
            // Only the chosen categories are dropped from the cache before reloading; entries of
            // the other category are kept as they are. The result is whatever LoadPrintStyles
            // returns.
            if (fromActiveDgnFile)
            {
                ClearActiveFileData();
            }

            if (fromDgnLibraries)
            {
                ClearDgnlibFileData();
            }

            return LoadPrintStyles(fromActiveDgnFile, fromDgnLibraries);
        }

        //-----------------------------------------------------------------------------------------------------------
        public virtual IPrintStyle CreatePrintStyle()
        {
            // The new style is not added to any cached file; it only enters the cache when
            // SavePrintStyleInActiveDgnFile stores it.
            return PrintManagerProxy.GetLocalPrintManager().CreatePrintStyle();
        }

        //-----------------------------------------------------------------------------------------------------------
        public virtual IPrintStyle ImportPrintStyle(FileSpec filespec)
        {
            // The imported style likewise stays out of the cache until it is saved.
            IPrintStyle style = PrintManagerProxy.GetLocalPrintManager().CreatePrintStyle();
            style.InitializeFromFile(filespec);
            return style;
        }

        //-----------------------------------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool ExportPrintStyle (IPrintStyle printStyle, FileSpec filespec)
        {
            // Returns false when either argument is null; otherwise returns the style's own
            // WriteToFile result.
            if ((null != printStyle) && (null != filespec))
            {
                return printStyle.WriteToFile(filespec);
            }

            return false;
        }

        //-----------------------------------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SavePrintStyleInActiveDgnFile(IPrintStyle printStyle)
        {
            if (null == printStyle)
            {
                return false;
            }
            // With an empty cache, an entry for the active DGN file is created without collecting
            // any styles, so the loop below has a file to write to.
            if (m_fileList.Count == 0)
            {
                unsafe
                {
                    DgnFileEntry entry = new DgnFileEntry((DgnFile*)NativeMethods.GetActiveDgnFile(), false, false);
                    if (null == entry)
                    {
                        return false;
                    }
                    m_fileList.Add(entry);
                }

            }
            // Only the first entry flagged as active is used. A style already held there, matched
            // by reference, is rewritten; otherwise it gets a new holder appended to that entry
            // before writing. When the cache holds entries but none is active, nothing is written
            // and false is returned.
            foreach (DgnFileEntry entry2 in m_fileList)
            {
                if (entry2.IsActiveFile)
                {
                    foreach (PrintStyleHolder styleHolder in entry2.PrintStyleHolderList)
                    {
                        if (styleHolder.PrintStyle == printStyle)
                        {
                            return (styleHolder.WriteToDesignFile() == BentleyStatus.Success);
                        }
                    }
                    PrintStyleHolder item = new PrintStyleHolder(entry2, printStyle, 0L);
                    entry2.PrintStyleHolderList.Add(item);
                    return (item.WriteToDesignFile() == BentleyStatus.Success);
                }
            }
            return false;
        }

        //-----------------------------------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool DeletePrintStyleFromActiveDgnFile(IPrintStyle printStyle)
        {
            if (null == printStyle)
            {
                return false;
            }

            // Only styles held by active-file entries can be deleted; success means the holder's
            // DeleteFromDesignFile reported Success. A library style or an unknown style gives
            // false.
            foreach (DgnFileEntry entry in m_fileList)
            {
                if (entry.IsActiveFile)
                {
                    foreach (PrintStyleHolder styleHolder in entry.PrintStyleHolderList)
                    {
                        if (styleHolder.PrintStyle == printStyle)
                        {
                            return (styleHolder.DeleteFromDesignFile() == BentleyStatus.Success);
                        }
                    }
                }
            }
            return false;
        }

        //-----------------------------------------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool UpdatePrintStyle(IPrintStyle printStyle)
        {
            if (null == printStyle)
            {
                return false;
            }

            // Unlike delete, this searches every entry, both the active file and the libraries,
            // for the holder of this exact object.
            foreach (DgnFileEntry entry in m_fileList)
            {
                foreach (PrintStyleHolder styleHolder in entry.PrintStyleHolderList)
                {
                    if (styleHolder.PrintStyle == printStyle)
                    {
                        return (styleHolder.UpdatePrintStyleData() == BentleyStatus.Success);
                    }
                }
            }
            return false;
        }

        //-----------------------------------------------------------------------------------------------------------
        public virtual void Close()
        {
            // Empties the whole cache, so no styles are served until they are loaded again.
            ClearDataForAllFiles();
        }

        #endregion Public API

    }
}

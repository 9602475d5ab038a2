/*
 * Keeps, for each design file, a native file pointer, its name, flags and the PrintStyleHolders
 * scanned from it. DgnFileList holds these entries and looks them up by name, by native pointer or
 * by the active file. When an entry is removed, or the whole list is cleared, the list empties
 * that entry's holder list. It releases the native file only when the entry is marked
 * reference-counted. A null native pointer marks a virtual file, which reports itself as read-only
 * and gives zero XAttribute handler ids.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

using Bentley.MicroStation;


namespace Bentley.MicroStation.Print
    {
    #region DgnFileEntry Class
    public partial class DgnFileEntry
        {
        #region Private Data

        /// <summary>
        /// Null means the entry has no native file behind it: IsVirtualFile is then true, and both
        /// XAttribute handler ids are 0.
        /// </summary>
        private unsafe Bentley.DgnFile* m_DgnFileP;
        private string m_FileName;
        private bool m_IsDgnLib;
        /// <summary>
        /// CollectPrintStyles appends to this list, and DgnFileList empties it when the entry is
        /// removed or the list is cleared.
        /// </summary>
        private ArrayList m_printStyleHolderList;
        /// <summary>
        /// When set, DgnFileList releases the native file once, on removal or clear, and then
        /// resets this flag.
        /// </summary>
        private bool m_isRefCounted;

        #endregion Private Data

        #region Public Methods;

        /// <summary>Scan the file for print styles and add them to PrintStyleHolderList</summary>
        public unsafe int CollectPrintStyles (bool useDgnCache)
            {
            // The scan fills a temporary list that is then appended, so holders from earlier calls
            // remain and a second call adds another set.
            ArrayList printStyleHolders = new ArrayList ();
            int status = GenerateListOfPrintStyleHoldersFromScan (m_DgnFileP, useDgnCache, printStyleHolders);
            foreach (PrintStyleHolder printStyleHolder in printStyleHolders)
                {
                m_printStyleHolderList.Add (printStyleHolder);
                }

            // The scan status is returned as is, and any holders the scan produced are appended
            // whatever that status is.
            return status;
            }

        #endregion Public Methods;

        #region Public Properties

        public unsafe ushort XAttributeHandlerIdMajor
            {
            // A backed file gives the fixed major id used to find print style XAttributes; a
            // virtual file gives 0.
            get {return m_DgnFileP == null ? (ushort)0 : (ushort)22298;}
            }

        public unsafe ushort XAttributeHandlerIdMinor
            {
            get {return m_DgnFileP == null ? (ushort)0 : (ushort)1; }
            }

        public bool IsDgnLib
            {
            get {return m_IsDgnLib;}
            set {m_IsDgnLib = value;}
            }

        public unsafe bool IsVirtualFile
            {
            get 
                {
                // Being virtual depends only on the pointer, so setting DgnFilePtr to null turns
                // an entry virtual.
                bool retVal = null == m_DgnFileP ? true : false;
                return retVal;
                }
            }

        public unsafe bool IsActiveFile
            {
            // The active file is whichever file the native writeability check accepts.
            [return: MarshalAs(UnmanagedType.I1)]
            get { return Module1.IsDgnFileWriteable((Ustn.MSDgnFile*) m_DgnFileP); }
            }

        public bool IsRefCounted
            {
            get {return m_isRefCounted;}
            set {m_isRefCounted = value;}
            }

        /// <summary>Get PrintStyleHolderCollection</summary>
        public ArrayList PrintStyleHolderList
            {
            get {return m_printStyleHolderList;}
            }

        public unsafe bool IsReadOnly
            {
            get
                {
                // An entry counts as writable only when it is active, has a native file, passes
                // the rights check and is writeable; every other path returns true.
                if (IsActiveFile)
                    {
                    Bentley.DgnFile* activeFileP = m_DgnFileP;
                    if (null != activeFileP)
                        {
                        // true if it does not have write rights
                        if (0 != Module1.mdlDgnFileObj_checkRights (activeFileP, 4, MessageDestination.Error))
                            return true;

                        // false if it does have write rights
                        bool retVal = (0 != Module1.dgnFileObj_isWriteable (m_DgnFileP)) ? false : true;
                        return retVal;
                        }
                    }

                // not the active file, so its readonly
                return true;
                }
            }

        /// <summary>Get or Set DgnFileP</summary>
        public unsafe Bentley.DgnFile* DgnFilePtr
            {
            get {return m_DgnFileP;}
            set {m_DgnFileP = value;}
            }

        /// <summary>Get DgnFile FullName</summary>
        public string FileName
            {
            get {return m_FileName;}
            }
        #endregion Public Properties

        } // end DgnFileEntry class
    #endregion DgnFileEntry Class
    #region DgnFileList or List<DgnFileEntry>

    /// <summary>
    /// Accepts only DgnFileEntry objects and releases their resources when they leave the list.
    /// </summary>
    public class DgnFileList : ArrayList
        {
        public override void Insert (int index, object value)
            {
            // The runtime type must be exactly DgnFileEntry, so other objects, including
            // subclasses, are dropped without an error.
            if (value.GetType () == typeof (DgnFileEntry))
                base.Insert (index, value);
            }

        public override int Add (object obj)
            {
            if (obj.GetType () == typeof (DgnFileEntry))
                return base.Add (obj);

            // A rejected object is not added, and -1 is returned in place of an index.
            return -1;
            }

        /// <summary>
        /// Each entry is released as in Remove before the list is emptied.
        /// </summary>
        public override void Clear ()
            {
            // Every entry is released before the base list is emptied, while the entries can still
            // be enumerated.
            foreach (DgnFileEntry dgnFileEntry in this)
                ReleaseEntry (dgnFileEntry);

            base.Clear ();
            }

        public override void Remove (object obj)
            {
            // An object of any other type is ignored and nothing is released.
            if ( obj.GetType () == typeof (DgnFileEntry) )
                {
                // The entry is released even when base.Remove found nothing to remove.
                base.Remove (obj);
                ReleaseEntry ((DgnFileEntry)obj);
                }
            }

        /// <summary>
        /// Empties the entry's holder list, and releases the native file only when the entry is
        /// reference-counted; the flag is reset first so the file is released only once.
        /// </summary>
        private static unsafe void ReleaseEntry (DgnFileEntry dgnFileEntry)
            {
            // The holders are dropped for every entry, whether or not it owns a native reference.
            dgnFileEntry.PrintStyleHolderList.Clear ();

            if ( (null != dgnFileEntry.DgnFilePtr) && dgnFileEntry.IsRefCounted)
                {
                // The flag is cleared before the native release, so releasing the same entry again
                // skips msDgnFile_release.
                dgnFileEntry.IsRefCounted = false;
                Module1.msDgnFile_release (dgnFileEntry.DgnFilePtr);
                }
            }

        [return: MarshalAs (UnmanagedType.I1)]
        public bool IsFileInList (string fileName)
            {
            foreach (DgnFileEntry dgnFileEntry in this)
                {
                // The match ignores case, so "A.dgn" and "a.dgn" are the same file.
                if ( 0 == String.Compare (dgnFileEntry.FileName, fileName, true) )
                    return true;
                }
            return false;
            }

        /// <summary>Get File Entry by full-file-name.
        /// 
        /// The current active file can be checked out with a different name.
        /// </summary>
        [return: MarshalAs (UnmanagedType.I1)]
        public bool IsFileActiveFile (string fullFileName)
            {
            foreach (DgnFileEntry dgnFileEntry in this)
                {
                // The search stops at the first active entry, and the result depends only on
                // whether that entry's name matches, ignoring case.
                if (dgnFileEntry.IsActiveFile)
                    {
                    bool retVal = (0 == String.Compare (dgnFileEntry.FileName, fullFileName, true));
                    return retVal;
                    }
                }
            return false;
            }

        /// <summary>Get File Entry by FileName</summary>
        public DgnFileEntry GetEntryByName (string fileName)
            {
            foreach (DgnFileEntry dgnFileEntry in this)
                {
                // The first entry whose IsSameFile accepts the name wins, and null is returned
                // when none does.
                if (dgnFileEntry.IsSameFile (fileName)) 
                    return dgnFileEntry;
                }

            return null;
            }

        /// <summary>Get File Entry by DgnFileP</summary>
        public unsafe DgnFileEntry GetEntryByDgnFileP (IntPtr dgnFileP)
            {
            // The IntPtr is turned back into a native pointer so entries can be matched by pointer
            // identity.
            Bentley.DgnFile* dgnFileRef = (Bentley.DgnFile*) dgnFileP.ToPointer();

            foreach (DgnFileEntry dgnFileEntry in this)
                {
                // Entries match by address only; a virtual entry's null pointer matches
                // IntPtr.Zero.
                if (dgnFileEntry.DgnFilePtr == dgnFileRef) 
                    return dgnFileEntry;
                }

            return null;
            }

        }   //  DgnFileList : ArrayList
    #endregion DgnFileList or List<DgnFileEntry>
    } // end Bentley.MicroStation.Print namespace

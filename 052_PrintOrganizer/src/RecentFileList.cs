using System;
using System.Collections.Generic;

namespace PrintOrganizer
{
    /// <summary>
    /// creates a list of recently accessed files. The list can be written to our read from persistent memory. 
    /// This class replaces the CRecentFileList class provided by <code>Microsoft Corporation</code>
    /// </summary>
    internal sealed class RecentFileList
    {
        // persistent settings format
        private const string RecentFilePersistentSettingsFormat = "MruFile{0}";

        private const int MaxDisplayLength = 50;
        private const int DefaultRecentFileSize = 4;

        private int m_size;
        private List<Bentley.Print.FileSpec> m_fspecList;

        /// <summary>
        /// default constructor
        /// </summary>
        public RecentFileList()
        {
            m_size = DefaultRecentFileSize;
            m_fspecList = new List<Bentley.Print.FileSpec>();
        }

        /// <summary>
        /// constructor for specifying the size of the list
        /// </summary>
        /// <param name="nSize"></param>
        public RecentFileList(int nSize)
        {
            // A zero or negative size falls back to the default of four entries.
            m_size = nSize <= 0 ? DefaultRecentFileSize : nSize;
            m_fspecList = new List<Bentley.Print.FileSpec>();
        }

        /// <summary>
        /// The time ordered list of recently selected file specs
        /// </summary>
        public List<Bentley.Print.FileSpec> FileSpecList
        {
            // Returns the internal list itself, not a copy. Index 0 is the most recently added
            // file.
            get
            {
                return m_fspecList;
            }
        }

        /// <summary>
        /// Adds a file spec to the list. The item will placed at the top of the list if it is not already in it.
        /// </summary>
        /// <param name="inFspec"></param>
        /// <returns>false if the add operation failed, true otherwise</returns>
        public bool Add(Bentley.Print.FileSpec inFspec)
        {
            // If the file was already in our MRU list, remove it from the older
            // positions in the list.  This will accomplish a move to the top.
            if (inFspec == null || !inFspec.IsDefinedUfs)
                return false;

            int i;
            for (i = 0; i < m_fspecList.Count; i++)
            {
                Bentley.Print.FileSpec fspecDuplicate = m_fspecList[i];
                // The match compares UFS text ignoring case, so specs that differ only in letter
                // case count as the same file.
                if (String.Compare(fspecDuplicate.Ufs, inFspec.Ufs, true) == 0)
                {
                    Remove(i);
                    break;
                }
            }

            // Just remove 'em off the end until we have a room at the top of
            // the list.
            while (m_fspecList.Count >= m_size)
            {
                // Trims until Count is below m_size, so the insert never takes the list past
                // m_size. With size 4 and four entries, the oldest is dropped and the new file
                // becomes entry 0.
                m_fspecList.RemoveAt(m_fspecList.Count - 1);
            }

            // Add it into the list
            m_fspecList.Insert(0, inFspec);

            return true;
        }

        /// <summary>
        /// removes a file from the file list
        /// </summary>
        /// <param name="index">index in the file list of the file to be removed</param>
        /// <returns>false if the removal failed, true otherwise</returns>
        public bool Remove(int index)
        {
            // Out of range?
            if (index < 0)
                return false;

            if (index >= m_size)
                return false;

            // Slide all the others down one notch
            m_fspecList.RemoveAt(index);

            return true;
        }

        /// <summary>
        /// removes a file from the list
        /// </summary>
        /// <param name="inFspec"></param>
        /// <returns>false if the removal failed, true otherwise</returns>
        public bool Remove(Bentley.Print.FileSpec inFspec)
        {
            if (inFspec == null)
                return false;

            // Only the first case-insensitive UFS match is removed.
            for (int i = 0; i < m_fspecList.Count; i++)
            {
                Bentley.Print.FileSpec fspecTarget = m_fspecList[i];
                if (String.Compare(fspecTarget.Ufs, inFspec.Ufs, true) == 0)
                {
                    m_fspecList.RemoveAt(i);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// gets a shortened version of the name, generally just the file name
        /// </summary>
        /// <param name="fspec"></param>
        /// <returns></returns>
        public String GetAbbreviatedName(Bentley.Print.FileSpec fspec)
        {
            if (fspec == null || !fspec.IsDefinedUfs)
                return String.Empty;

            // Returns the full UFS, not a shortened name. Returns empty for a null or undefined
            // spec.
            return fspec.Ufs;
        }

        /// <summary>
        /// gets a string suitable for display in menu items.
        /// </summary>
        /// <param name="index">index in file list of the item to be displayed</param>
        /// <returns>the file UFS, or null if index is out of range</returns>
        public String GetDisplayName(int index)
        {
            if ((index < 0) || (index >= m_fspecList.Count))
                return null;

            String sDisplayName = GetAbbreviatedName(m_fspecList[index]);
            if (!String.IsNullOrEmpty(sDisplayName))
            {
                // add item number (1-9)
                int itemNumber = index + 1;

                String sItemNo;
                // The ampersand marks the menu mnemonic. Index 0 gives "&1 name" and index 9 gives
                // "1&0 name", so 0 is the access key. From index 10 on the number has no mnemonic,
                // as in "11 name".
                if (itemNumber > 10)
                    sItemNo = String.Format("{0} {1}", itemNumber, sDisplayName);
                else if (itemNumber == 10)
                    sItemNo = String.Format("1&0 {0}", sDisplayName);
                else
                    sItemNo = String.Format("&{0} {1}", itemNumber, sDisplayName);

                return sItemNo;
            }

            // An in-range entry without a UFS yields an empty string, not null.
            return String.Empty;
        }

        /// <summary>
        /// Writes the file list to persistent memory
        /// </summary>
        /// <returns>false if the write operation failed, true otherwise.</returns>
        public bool WriteList()
        {
            for (int i = 0; i < m_fspecList.Count; i++)
            {
                // Keys are one-based, so entry 0 is stored under MruFile1. Keys past the current
                // count are neither written nor cleared.
                String sEntry = String.Format(RecentFilePersistentSettingsFormat, i + 1);
                App.GetInstance().PersistentSettings.SetStringValue(sEntry, m_fspecList[i].Ufs);
            }

            return true;
        }

        /// <summary>
        /// reads the file list from persistent memory
        /// </summary>
        /// <returns>false if the read operation failed, true otherwise</returns>
        public bool ReadList()
        {
            for (int i = 0; i < m_size; i++)
            {
                String sEntry = String.Format(RecentFilePersistentSettingsFormat, i + 1);
                PersistentSettings persistentSettings = App.GetInstance().PersistentSettings;
                // Every slot up to m_size is read, and empty slots are skipped. MruFile1 and
                // MruFile3 alone give a two-entry list.
                String sFileSpecText = persistentSettings.GetStringValue(sEntry, "");
                if (!String.IsNullOrEmpty(sFileSpecText))
                {
                    Bentley.Print.FileSpec fspecMRU = new Bentley.Print.FileSpec(sFileSpecText);

                    // Entries are appended to whatever the list already holds, with no duplicate
                    // check.
                    m_fspecList.Add(fspecMRU);
                    // Each key is removed once read, so the list persists only if WriteList runs
                    // again later.
                    persistentSettings.RemoveValue(sEntry);         
                }
            }

            return true;
        }
    }
}

/*
 * Holds settings for a default file as five named string slots, plus a fixed grid of saved-history
 * strings. The string indexer maps the names to fields: setting Filename also derives Directory,
 * an unknown name reads as null, and writing to an unknown name does nothing. The second indexer
 * reads and writes the grid by an eSavedHistory row and an order column, checked only by the
 * array's own bounds.
 */
using System;

namespace Bentley.MicroStation.StartPoint
{
    public class SPDefaultFileInfo
    {
        string Signature;
        string Version;
        string Filename;
        string Filter;
        string Directory;

        private string[,] SavedHistoryArray2;

        public int nMaxSavedFiles;

        public SPDefaultFileInfo()
        {
            // The grid has 6 rows and 12 columns. An enum value or order outside 0–5 or 0–11
            // throws IndexOutOfRangeException.
            SavedHistoryArray2 = new string[6, 12];
        }

        /// <summary>
        /// Names are compared exactly and case-sensitively, so "filename" matches nothing. A null
        /// index throws NullReferenceException.
        /// </summary>
        public string this[string index]
        {
            get
            {
                if (index.Equals("Signature"))
                {
                    return Signature;
                }
                else if (index.Equals("Version"))
                {
                    return Version;
                }
                else if (index.Equals("Filename"))
                {
                    return Filename;
                }
                else if (index.Equals("Filter"))
                {
                    return Filter;
                }
                else if (index.Equals("Directory"))
                {
                    return Directory;
                }
                else
                    return null;
            }
            set
            {
                if (index.Equals("Signature"))
                {
                    Signature = value;
                }
                else if (index.Equals("Version"))
                {
                    Version = value;
                }
                else if (index.Equals("Filename"))
                {
                    Filename = value;

                    //  Get Directory from the filename
                    char[] charRay = { '/', '\\' };
                    // Keeps everything up to and including the last slash or backslash, so
                    // "C:\dir\a.dgn" gives "C:\dir\". With no separator, the index −1 plus 1 gives
                    // a length of 0 and an empty Directory. Setting Directory afterwards overrides
                    // this.
                    Directory = value.Substring(0, value.LastIndexOfAny(charRay) + 1);
                }
                else if (index.Equals("Filter"))
                {
                    Filter = value;
                }
                else if (index.Equals("Directory"))
                {
                    Directory = value;
                }
            }
        }

        public string this[eSavedHistory savedItem, int itemOrder]
        {
            get
            {
                return SavedHistoryArray2[(int)savedItem, itemOrder];
            }
            set
            {
                SavedHistoryArray2[(int)savedItem, itemOrder] = value;
            }
        }
    }
}

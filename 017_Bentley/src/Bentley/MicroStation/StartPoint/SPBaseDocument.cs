using System;
using System.Windows.Forms;

namespace Bentley.MicroStation.StartPoint
{    
    /// <summary>
    /// Base for documents known under both a local path and a server name; the two are stored
    /// independently and setting one never updates the other.
    /// </summary>
    public abstract class SPBaseDocument
    {
        /// <summary>
        /// Simple private filename backing member lacking any consideration of change events.
        /// </summary>
        private string _worklistFilename;
        /// <summary>
        /// Server-side name of the same file; null until assigned.
        /// </summary>
        private string _worklistFilenameServer;

        /// <summary>
        /// Provides the local filename and path for the current worklist used in accessing the worklist file.
        /// </summary>
        public virtual string LocalFilename
        {
            get
            {
                return _worklistFilename;
            }
            set
            {
                _worklistFilename = value;
            }
        }

        /// <summary>
        /// Virtual so a derived document can map or validate the server name; the base just stores
        /// the value as given.
        /// </summary>
        public virtual string ServerFilename
        {
            get
            {
                return _worklistFilenameServer;
            }
            set
            {
                _worklistFilenameServer = value;
            }
        }
    }
  
    /// <summary>
    /// One entry in a document's revision history; fields are public and mutable, and the revision
    /// number is free text, so ordering by it is not numeric.
    /// </summary>
    public class SPDocVersionHistory 
    {
        /// <summary>
        /// typically increments with each revision
        /// </summary>
       
        public string VersionHistoryRevNumber;

        /// <summary>
        /// date of each revision
        /// </summary>
        
        public DateTime VersionHistoryRevDate;

        /// <summary>
        /// author of each revision
        /// </summary>
        
        public string VersionHistoryRevAuthor;

        /// <summary>
        /// notes added to each revision
        /// </summary>
       
        public string VersionHistoryRevNote;

        /// <summary>
        /// utility constructor
        /// </summary>

        public SPDocVersionHistory(string versionHistoryRevNumber, DateTime versionHistoryRevDate, string versionHistoryRevAuthor, string versionHistoryRevNote)
        {
            // Values are stored as given, with no null or format checks.
            VersionHistoryRevNumber = versionHistoryRevNumber;
            VersionHistoryRevDate = versionHistoryRevDate;
            VersionHistoryRevAuthor = versionHistoryRevAuthor;
            VersionHistoryRevNote = versionHistoryRevNote;    
        }
    }
}

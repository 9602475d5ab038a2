using System;

namespace /*$rootnamespace$*/Bentley.MicroStation.StartPoint
{
    /// <summary>
    /// Summary description for SPManagedFolder.
    /// </summary>
    public class SPManagedFolder : IDisposable
    {
        #region Members
        private string m_localFoldername;
        private string m_serverFoldername;
        #endregion

        #region Constructor


        /// <summary>
        /// Stores both names exactly as given. Neither is checked, so null or empty values reach
        /// the getters unchanged.
        /// </summary>
        public SPManagedFolder(string localFolder, string serverFolder)
        {
            this.m_localFoldername = localFolder;
            this.m_serverFoldername = serverFolder;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Return the local folder name for this folder.
        /// </summary>
        public string LocalFoldername
        {
            get { return m_localFoldername; }
        } // LocalFolderName()

        /// <summary>
        /// Return the server folder name for this folder.
        /// </summary>
        public string ServerFoldername
        {
            get { return m_serverFoldername; }
        } // ServerFolderName()
        #endregion

        #region Methods

        /// <summary>
        /// Releases resources held by the object.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
        
        /// <summary>
        /// Nothing is held here, so disposal only runs the overridable hook and suppresses
        /// finalization. Subclasses put their cleanup in Dispose(bool).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
} // Bentley.MicroStation.StartPoint

/*end namespace*/

namespace TortaTix.Roads.Exchange.Document
{
    using System;
    using System.IO;

    /// <summary>
    /// Base document structure
    /// </summary>
    public abstract class CPDocument
    {
        #region Fields declaration

        /// <summary>
        /// Document file path
        /// </summary>
        private string filePath = string.Empty;

        #endregion

        #region Object management

        /// <summary>
        /// Initializes a new instance of the <see cref="CPDocument"></see> class.
        /// </summary>
        /// <param name="filePath">The document file path.</param>
        protected CPDocument(string filePath)
        {
            this.IsLoaded = false;
            this.FilePath = filePath;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets complete path of the document file (including file name and extension)
        /// </summary>
        /// <value>The complete path of the document.</value>
        public string FilePath
        {
            get
            {
                return this.filePath;
            }

            set
            {
                // Any new path marks the document as not loaded, so the next Load reads the file
                // again.
                this.IsLoaded = false;
                // Only spaces and tabs are trimmed. A null value throws NullReferenceException.
                this.filePath = value.Trim(new char[]{' ', '\t'});
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="CPDocument" /> is loaded.
        /// </summary>
        /// <value><c>true</c> if this instance is loaded; otherwise, <c>false</c>.</value>
        public bool IsLoaded { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Loads this document
        /// </summary>
        public void Load()
        {
            if (!this.IsLoaded)
            {
                // A missing file throws before LoadDocument runs, and IsLoaded stays false.
                if (!File.Exists(this.FilePath))
                {
                    throw new FileNotFoundException();
                }

                // Load does nothing once it succeeds. Call it again after changing FilePath to
                // reload.
                this.IsLoaded = this.LoadDocument();
            }
        }

        /// <summary>
        /// Loads the document in a sepecific class
        /// </summary>
        protected abstract bool LoadDocument();

        #endregion
    }

}

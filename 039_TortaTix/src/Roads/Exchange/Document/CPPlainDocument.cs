namespace TortaTix.Roads.Exchange.Document
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Text document
    /// </summary>
    public class CPPlainDocument : CPDocument
    {
        #region Object management

        /// <summary>
        /// Initializes a new instance of the <see cref="CPPlainDocument"/> class.
        /// </summary>
        /// <param name="filePath">Complete path of the plain document.</param>
        public CPPlainDocument(string filePath) : base(filePath)
        {
            this.FileLines = new List<string>();
        }

        #endregion

        protected override bool LoadDocument()
        {
            string line = string.Empty;
            // Cleared first so that a reload does not add the lines to the ones from the previous
            // read.
            this.FileLines.Clear();
            using(StreamReader streamReader = new StreamReader(this.FilePath))
            {
                while ((line = streamReader.ReadLine()) != null)
                {
                    this.FileLines.Add(line);
                }
            }

            return true;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the file lines.
        /// </summary>
        /// <value>The file lines of this document.</value>
        public List<string> FileLines { get; protected set; }
        #endregion
    }
}

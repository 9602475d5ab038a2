namespace TortaTix.Roads.Exchange.Document
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    /// <summary>
    /// Base Xml document
    /// </summary>
    public class CPXmlDocument : CPDocument
    {
        #region Object management

        /// <summary>
        /// Initializes a new instance of the <see cref="CPXmlDocument"/> class.
        /// </summary>
        /// <param name="filePath">Complete path of the Xml document.</param>
        public CPXmlDocument(string filePath) : base(filePath)
        {
            this.XmlDoc = new XmlDocument();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Xml Document element (first element).
        /// </summary>
        /// <value>The doc element.</value>
        public XmlElement DocElement { get; protected set; }

        protected override bool LoadDocument()
        {
            // With no resolver, external entities and DTDs are not fetched while loading.
            this.XmlDoc.XmlResolver = null;
            this.XmlDoc.Load(this.FilePath);
            // Null if the document has no root element.
            this.DocElement = this.XmlDoc.DocumentElement;
            return true;
        }

        /// <summary>
        /// Gets or sets the Xml Document.
        /// </summary>
        /// <value>The doc.</value>
        protected XmlDocument XmlDoc { get; set; }
        #endregion

       
    }
}

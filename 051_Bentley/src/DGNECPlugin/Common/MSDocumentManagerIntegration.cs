using Bentley.Internal.MicroStation;
using System.Xml;
using Bentley.ECSystem.Repository;
using Bentley.ECObjects;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.Collections;
using Bentley.Serialization;

namespace Bentley.DGNECPlugin.Common
{
    /// <summary>
    /// Static class used to perform MicroStation DocumentManager functionality relating to ECPlugin
    /// </summary>
    public static class MSDocumentManagerIntegration
    {
        /// <summary>
        /// Opens a window enabling the user to select a DGN file for editing in MicroStation.
        /// </summary>
        /// <returns>The filename of the document to open, or null if opening was canceled.</returns>
        public static string OpenDgnFile()
        {
            using (MSDocumentOpenDialogParams dgnOpenParams = new MSDocumentOpenDialogParams())
            {
                // Both extensions share one filter, so DWG files can be picked alongside DGN
                // files.
                dgnOpenParams.SetDefaultFilter("*.dgn;*.dwg");
                using (MSDocument document = MSDocumentManager.GetInstance().OpenDocumentDialog(dgnOpenParams, FileListAttr.DESIGN_FILES, MSDocumentOpenMode.WRITE_NORMAL))
                {
                    // A null document means the dialog was cancelled, and the caller receives
                    // null.
                    if (document == null)
                    {
                        return null;
                    }
                    // Only the name leaves this method; the document is disposed when the using
                    // block ends.
                    return document.GetFileName();
                }
            }
        }

        /// <summary>
        /// Opens a query object that's serialized in the specified XML file
        /// </summary>
        /// <param name="connection">The repository connection to be used for data access.</param>
        /// <param name="fileName">The name of the file the query was read from.</param>
        /// <returns>The ECQuery deserialized from the file. </returns>
        public static ECQuery OpenQueryFromFile(RepositoryConnection connection, out string fileName)
        {
            // Set before the dialog opens so the out parameter is empty, not unassigned, when the
            // user cancels.
            fileName = string.Empty;
            using (MSDocumentOpenDialogParams dgnOpenParams = new MSDocumentOpenDialogParams())
            {
                dgnOpenParams.SetDefaultFilter("*.ecquery.xml");
                using (MSDocument document = MSDocumentManager.GetInstance().OpenDocumentDialog(dgnOpenParams, FileListAttr.DESIGN_FILES, MSDocumentOpenMode.WRITE_NORMAL))
                {
                    if (document == null)
                    {
                        return null;
                    }
                    fileName = document.GetFileName();
                    // Opens read-only with read sharing so other readers of the file are not
                    // blocked.
                    using (System.IO.FileStream instream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
                    {
                        XmlTextReader reader = new XmlTextReader(instream);
                        // With a null resolver, external resources referenced by the XML are never
                        // fetched while reading.
                        reader.XmlResolver = null;
                        IExtendedParameters extendedParameters = ExtendedParameters.Create();

                        // Gives the deserializer the schema context of this connection so the
                        // query's classes resolve against it.
                        NamedValueAccessor<QueryDeserializationSchemaContext, object>.SetIn(extendedParameters, PersistenceServiceFactory.GetService().GetSchemaContext(connection));
                        // The "as" cast returns null when the file holds some other serialized
                        // type, rather than throwing.
                        return DynamicXmlSerializer.Deserialize(reader, extendedParameters) as ECQuery;
                    }
                }
            }
        }

        /// <summary>
        /// Opens a UI that allows the user to save a given ECQuery to a specified XML file.
        /// </summary>
        /// <param name="query">The query to be saved.</param>
        /// <param name="suggestedName">The file name suggested in the dialog.</param>
        public static void SaveQueryToFile(ECQuery query, string suggestedName)
        {
            string fileName = string.Empty;
            using (MSDocumentOpenDialogParams dgnOpenParams = new MSDocumentOpenDialogParams())
            {
                dgnOpenParams.SetDefaultFilter("*.ecquery.xml");
                // Falls back to a default name when the suggestion is null or empty.
                dgnOpenParams.SetSuggestedFileName(string.IsNullOrEmpty(suggestedName) ? "NewSearch.ecquery.xml" : suggestedName);
                using (MSDocument document = MSDocumentManager.GetInstance().CreateNewDocumentDialog(dgnOpenParams, MSDocumentCreateOptions.ALLOW_SWITCH_TO_NEW_DOCUMENT))
                {
                    if (document == null)
                    {
                        return;
                    }
                    fileName = document.GetFileName();
                    XmlTextWriter queryWriter = null;
                    // The writer is closed in finally so the file handle is released even when
                    // WriteXml throws.
                    try
                    {
                        queryWriter = new XmlTextWriter(fileName, null);
                        queryWriter.Indentation = 4;
                        queryWriter.IndentChar = ' ';
                        queryWriter.Formatting = Formatting.Indented;
                        query.WriteXml(queryWriter, null);
                    }
                    finally
                    {
                        if (null != queryWriter)
                            queryWriter.Close();
                    }
                    // Reached only after the writer has been closed, so the file content is
                    // complete before the manager is told it exists.
                    document.OnNewFileCreated();
                }
            }
        }

    }
}

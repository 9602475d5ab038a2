/*
 * Reads and writes the mapping document. It is an XML file whose root element "MappingDocument"
 * carries version "2.0". Inside are an ECSchemaMap element with the schema map's own XML and an
 * optional DatabaseSchema element with one entry per Database. Saving runs InitWriter,
 * StartDocument, SaveMapping, SaveDatabaseSchema and EndDocument in that order over one
 * XmlTextWriter held in a field. Loading creates an XmlTextReader in another field, walks the
 * stream and dispatches on element names to version checking, mapping loading or structure
 * loading. Both public methods dispose the stream they are passed.
 */
using System;
using System.Xml;
using System.IO;

using Bentley.EC.DBStructure;

namespace Bentley.EC.SchemaMapping
{
	/// <summary>
	/// Classe responsável por realizar a leitura e a escrita do documento
	/// de mapeamento
	/// </summary>
	[System.CLSCompliant(false)]
	public class MappingDocument
	{
		/// <summary>
		/// The element names are shared by the save and load paths, so renaming one changes the
		/// format in both directions.
		/// </summary>
		private struct mXmlNodes
		{
			public const string XmlRoot       = "MappingDocument";
			public const string ECSchemaMap   = "ECSchemaMap";
			public const string DatabaseSchema = "DatabaseSchema";
		}

		private const string mVersionName  = "version";
		/// <summary>
		/// Loading compares this value as an exact string, so a document carrying any other version
		/// text is rejected.
		/// </summary>
		private const string mVersionValue = "2.0";        

		private XmlTextWriter mWriter;
		private XmlTextReader mReader;
		private Stream        mStream;

		#region Save
		/// <summary>
		/// Grava o documento para o stream
		/// </summary>
		/// <param name="saveStream">stream de documento</param>
		/// <param name="schemaMap">mapeamento do esquema</param>
		/// <param name="databaseSchemas">estruturas de banco de dados</param>
		public void SaveDocument(Stream saveStream, ECSchemaMap schemaMap, DatabaseCollection databaseSchemas)
		{
			// The using block disposes the caller's stream, so it cannot be reused after saving.
			using (saveStream)
			{
				InitWriter(saveStream);
				// StartDocument leaves the root element open for the two sections, and EndDocument
				// closes it. Changing this order produces badly nested XML.
				StartDocument();
				SaveMapping(schemaMap);
				SaveDatabaseSchema(databaseSchemas);
				EndDocument();
			}
		}       

		private void SaveMapping(ECSchemaMap schemaMap)
		{
			mWriter.WriteStartElement(mXmlNodes.ECSchemaMap);

			schemaMap.WriteXml(mWriter);

			mWriter.WriteEndElement();
		}
		private void SaveDatabaseSchema(DatabaseCollection databaseSchemas)
		{
			// A null or empty collection writes no DatabaseSchema element at all. A later load
			// then leaves the target collection untouched.
			if (databaseSchemas != null && databaseSchemas.Count > 0)
			{
				mWriter.WriteStartElement(mXmlNodes.DatabaseSchema);

				foreach(Database dbSchema in databaseSchemas)
				{
					// A serializer is built for each entry from its runtime type. Loading reads
					// these entries through Database.ReadXml instead, so the two formats have to
					// stay in step.
					System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(dbSchema.GetType());
					serializer.Serialize(mWriter, dbSchema);
				}

				mWriter.WriteEndElement(); 
			}
		}
		private void StartDocument()
		{
			mWriter.WriteStartDocument();
			mWriter.WriteStartElement(mXmlNodes.XmlRoot);
			mWriter.WriteStartAttribute(mVersionName, null);
			mWriter.WriteString(mVersionValue);
			mWriter.WriteEndAttribute();
		}
		private void EndDocument()
		{
			mWriter.WriteEndElement();
			mWriter.Close();
		}
		private void InitWriter(Stream stream)
		{
			// A null encoding makes XmlTextWriter write UTF-8 with no encoding attribute in the
			// declaration.
			mWriter = new XmlTextWriter(stream, null);
			mWriter.Formatting = Formatting.Indented;
			mWriter.IndentChar = '\t';
			// Each nesting level is indented by one tab character.
			mWriter.Indentation = 1;

		} 
		#endregion

		#region Load
		/// <summary>
		/// Carga do documento a partir do stream
		/// </summary>
		/// <param name="loadStream">stream de leitura</param>
		/// <param name="schemaName">nome do esquema</param>
		/// <param name="schemaVersion">versăo do esquema</param>
		/// <param name="schemaMap">mapeamento do esquema</param>
		/// <param name="database">esquemas de banco de dados</param>
		public void LoadDocument(Stream loadStream, string schemaName, string schemaVersion, out ECSchemaMap schemaMap, DatabaseCollection database)
		{
			// The out value stays null if the stream holds no ECSchemaMap element.
			schemaMap = null;
			using (loadStream)
			{              
				InitReader(loadStream);

				while( mReader.Read() )
				{           
					// MoveToContent skips whitespace, comments and processing instructions, so
					// only elements reach the switch. Because the root comes first, the version
					// check runs before any section is read.
					mReader.MoveToContent();
					if( mReader.NodeType == XmlNodeType.Element )
					{
						switch (mReader.Name)
						{
							case mXmlNodes.XmlRoot:                                                                        
								CheckDocumentVersion();
								break;

							case mXmlNodes.ECSchemaMap:
								LoadMapping(schemaName, out schemaMap);
								break;

							case mXmlNodes.DatabaseSchema:
								// When the target collection is null, nothing is read here, and
								// the outer loop then steps through the stored databases'
								// elements, which fall to the default case.
								LoadDatabaseSchema(database);
								break;

							default:						
								break;
						}
					}
				}
			}
		}
		private void CheckDocumentVersion()
		{
			// A missing attribute returns null, which differs from "2.0" and is rejected as well.
			string version = mReader.GetAttribute(mVersionName);

			if (version != mVersionValue)
			{
				throw new NotSupportedException(string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.DocumentFormatIsNotSupportedCurrentlySupportedFormatIs0ButMappingDocumentFormatIs1, mVersionValue, version));
			}
		}
		private void LoadMapping(string schemaName, out ECSchemaMap schemaMap)
		{
			schemaMap = new ECSchemaMap();
			schemaMap.ReadXml(mReader);

			// The full schema name read from the document must equal schemaName exactly
			// (case-sensitive), otherwise loading fails.
			if (schemaMap.ECSchemaFullName != schemaName)
			{
				string errMsg = string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.SchemaNameInMappingFileIsNotEqualToSchemaNameInFilenameSchemaNameInFile0SchemaNameInFilename1, schemaMap.ECSchemaFullName, schemaName);
				schemaMap = null;

				throw new Exception(errMsg);
			}
		}
		private void LoadDatabaseSchema(DatabaseCollection databaseSchemas)
		{
			if (databaseSchemas == null)
			{
				return;
			}

			try
			{
				// Steps past the DatabaseSchema start tag to its first child.
				mReader.Read();
				mReader.MoveToContent();

				// Each Database reads itself from the current node. The loop stops when the reader
				// reaches a node named DatabaseSchema, the section's end tag.
				while (mReader.Name != mXmlNodes.DatabaseSchema)
				{
					Database dbSchema = new Database();
					dbSchema.ReadXml(mReader);
					databaseSchemas.Add(dbSchema);
					mReader.Read();
					mReader.MoveToContent();
				}
			}
			catch (Exception ex)
			{
				// Any failure while reading the structures becomes an
				// OldDatabaseStructureException. Only the original message is kept, not the
				// exception itself.
				string msg = string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.ExceptionOccuredWhileDeserializingMappingFromAFileItIsPossibleThatTheMappingContainsDatabaseStructureInOldFormatItIsNotPossibleToConvertItToNewFormatSoItWillBeClearedPleasePerformLoadingOfDatabaseStructureOnceAgainExceptionMessage0, ex.Message);
				// The file name is added only when the stream being read is a FileStream.
				if (mStream != null && mStream is FileStream)
				{
					msg += LocalizedStrings.File + (mStream as FileStream).Name;
				}

				throw new OldDatabaseStructureException(msg);
			}
		}

		private void InitReader(Stream stream)
		{
			mReader = new XmlTextReader(stream);
			// With no resolver, external DTDs and entities referenced by the document are not
			// fetched.
			mReader.XmlResolver = null;
			// The stream is kept only to name the file in the structure-loading error message.
			mStream = stream;
		}
		#endregion
	}

	/// <summary>
	/// Thrown when stored database structures cannot be read. The protected constructor supports
	/// runtime serialization of the exception.
	/// </summary>
	[global::System.Serializable]
	public class OldDatabaseStructureException : Bentley.Exceptions.EnvironmentalException
	{
		public OldDatabaseStructureException() { }
		public OldDatabaseStructureException(string message) : base(message) { }
		public OldDatabaseStructureException(string message, Exception innerException) : base(message, innerException) { }
		protected OldDatabaseStructureException(
		  System.Runtime.Serialization.SerializationInfo serializationInfo,
		  System.Runtime.Serialization.StreamingContext streamingContext) : base(serializationInfo, streamingContext) { }
	}
}

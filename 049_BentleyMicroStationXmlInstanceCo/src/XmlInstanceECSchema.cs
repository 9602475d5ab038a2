/*
 * Keeps a per-instance cache of EC schemas keyed by full name and ties it to the DGN model that
 * was active when the object was built. Schemas are loaded from a file and imported into that
 * model's cache only when no stored schema element is found there, or read back from the model,
 * cached, and listed by name. A schema named by full name and element reference can be written to
 * an .ecschema.xml file in a directory or returned as an XML string, and missing directories are
 * created first. Caught failures are logged at info and trace level, then rethrown as a new
 * exception carrying only the message through ThrowingPolicy.Apply.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Bentley.ECObjects.Schema;
using Bentley.Exceptions;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.XML;
using Bentley.ECXAttributes;
using Bentley.Logging;
using Bentley.Logging.LogPublisher;
using System.Runtime.CompilerServices;
using Bentley.Ustn;

namespace Bentley.MicroStation.XmlInstanceCore
    {
    public partial class XmlInstanceECSchema
        {
        /// <summary>
        /// Keyed by schema full name and filled through AddSchemaInCache, which keeps the first
        /// schema stored under a name.
        /// </summary>
        private Dictionary<String, IECSchema> _loadedSchemas;
        /// <summary>
        /// Set once in the constructor, so every later call works on that model even if another
        /// model becomes active afterwards.
        /// </summary>
        unsafe DgnModelRef* _dgnModelRefP;

        public unsafe XmlInstanceECSchema()
            {
            _dgnModelRefP = Bentley.Ustn.Elements.Tools_ModelRef.GetActive();
            _loadedSchemas = new Dictionary<string, IECSchema>();
            }

        /// <summary>
        /// Imports only when FindStoredSchemaElementRef returns a zero pointer, so a schema already
        /// stored in the model's cache is not imported a second time.
        /// </summary>
        unsafe private void ImportSchemaInDGN(IECSchema schema)
            {
            try
                {
                //check whether schema already exist there..
                var dgnCacheP = new IntPtr(_dgnModelRefP->GetCache1_8());
                var elementPointer = Bentley.ECXAttributes.ECXAttributes.FindStoredSchemaElementRef(dgnCacheP, schema);
                if ((0 == (long)elementPointer))
                    {
                    Bentley.ECXAttributes.ECXAttributes.ImportSchema(dgnCacheP, schema, true);
                    }
                }  
            catch (System.Exception ex)
                {
                XmlInstanceCoreLogger.Log.info(ex.Message);
                XmlInstanceCoreLogger.Log.trace(ex.StackTrace);
                // The new exception keeps only the message; the original exception type and stack
                // trace survive only in the trace log.
                throw ThrowingPolicy.Apply(new Exception(ex.Message));
                }

            }
        /// <summary>
        /// Appears to other .NET languages as LoadedSchema; an unknown name yields null instead of
        /// throwing, because the TryGetValue result is ignored and schema stays null.
        /// </summary>
        [IndexerName("LoadedSchema")]
        internal IECSchema this[string schemaFullName]
            {
            get
                {
                var schema = (IECSchema)null;
                _loadedSchemas.TryGetValue(schemaFullName, out schema);
                return schema;
                }
        
            }

        /// <summary>
        /// Returns false and leaves the existing entry untouched when the name is already present,
        /// so a schema read later never replaces the cached one.
        /// </summary>
        internal bool AddSchemaInCache(string schemaFullName, IECSchema ecSchema)
            {
            if (_loadedSchemas.ContainsKey(schemaFullName))
                {
                return false;
                }
            _loadedSchemas.Add(schemaFullName, ecSchema);
            return true;
            }
        public bool SaveSchema(string schemaFullName, string schemaLocation, ValueType elementRef)
            {
            var isSchemaSaved = false;
            try
                {
                IECSchema schema = this.ReadSchema(schemaFullName, elementRef);
                // A null result from ReadSchema becomes a localized SCHEMA_NOT_FOUND error, which
                // the catch below logs and wraps a second time.
                if (null == schema)
                    {
                    string message = string.Format(XmlInstanceCoreLogger.GetLocalizedString("SCHEMA_NOT_FOUND"), schemaFullName);
                    throw ThrowingPolicy.Apply(new Exception(message));
                    }
                // The bool comes from the overload below, which returns true on success and throws
                // on failure, so this path does not return false.
                isSchemaSaved = SaveSchema(schema, schemaLocation);
                }
            catch (System.Exception ex)
                {
                XmlInstanceCoreLogger.Log.info(ex.Message);
                XmlInstanceCoreLogger.Log.trace(ex.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(ex.Message));
                }
            return isSchemaSaved;
            }
        /// <summary>
        /// Creates the directory when absent, then registers it under both ECSCHEMA_PATH and
        /// MS_ECFRAMEWORK_SCHEMAS.
        /// </summary>
        public void SetSchemaPath(string defaultPath)
            {
            if (!Directory.Exists(defaultPath))
                {
                Directory.CreateDirectory(defaultPath);
                var info = string.Format(XmlInstanceCoreLogger.GetLocalizedString("INFO_DIRECTORY_CREATED"), defaultPath);
                XmlInstanceCoreLogger.Log.info(info);
                }
            //default location for schemas
            AddPathToEnvironment(defaultPath, "ECSCHEMA_PATH");
            AddPathToEnvironment(defaultPath, "MS_ECFRAMEWORK_SCHEMAS");
            }

        /// <summary>
        /// The file name is the full name plus ".ecschema.xml", so a schema with full name "S"
        /// saved to folder "D" goes to "D\S.ecschema.xml"; FileMode.Create overwrites any existing
        /// file of that name.
        /// </summary>
        internal bool SaveSchema(IECSchema ecSchema, string schemaLocation)
            {
            var schemaSaved = false;

            ECSchemaXmlStreamWriter writer = null;
            try
                {
                if (!Directory.Exists(schemaLocation))
                    {
                    Directory.CreateDirectory(schemaLocation);
                    var info = string.Format(XmlInstanceCoreLogger.GetLocalizedString("INFO_DIRECTORY_CREATED"), schemaLocation);
                    XmlInstanceCoreLogger.Log.info(info);
                    }
                //Serialize Schema to a location
                using (var stream = new FileStream(Path.Combine(schemaLocation, ecSchema.FullName + ".ecschema.xml"), FileMode.Create))
                    {
                    using (writer = new ECSchemaXmlStreamWriter(stream))
                        {
                        writer.Serialize(ecSchema);
                        // Set only after Serialize returns; any failure before this point goes to
                        // the catch and is rethrown rather than returning false.
                        schemaSaved = true;
                        }
                    }
                }
            catch (System.Exception ex)
                {
                XmlInstanceCoreLogger.Log.info(ex.Message);
                XmlInstanceCoreLogger.Log.trace(ex.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(ex.Message));
                }
            return schemaSaved;
            }

        /// <summary>
        /// Same lookup and not-found rule as SaveSchema by name, but the schema is serialized to an
        /// XML string that is returned instead of being written to a file.
        /// </summary>
        public string SerializeSchema(string schemaFullName, ValueType elementRef)
            {
            System.Exception ex = null;
            var schemaStr = string.Empty;
            var schema = (IECSchema)null;
            
            ECSchemaXmlStringWriter writer = null;
            var errMessage = string.Empty;
            try
                {
                schema = ReadSchema(schemaFullName,elementRef);
                if (null == schema)
                    {
                    errMessage = string.Format(XmlInstanceCoreLogger.GetLocalizedString("SCHEMA_NOT_FOUND"), schemaFullName);
                    throw ThrowingPolicy.Apply(new Exception(errMessage));
                    }

                writer = new ECSchemaXmlStringWriter();
                schemaStr = writer.Serialize(schema);
                }
            catch (System.Exception exe)
                {
                ex = exe;
                XmlInstanceCoreLogger.Log.info(ex.Message);
                XmlInstanceCoreLogger.Log.trace(ex.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(ex.Message));
                }
            return schemaStr;
            }

        /// <summary>
        /// The loaded schema is imported into the model but not added to _loadedSchemas here, so
        /// the indexer finds it only after ReadSchemas or AddSchemaInCache stores it.
        /// </summary>
        public IECSchema AddSchema(string schemaFullPath, int schemaMajorVersion, int schemaMinorVersion)
            {
            var schema = LoadSchemaFromFile(schemaFullPath, schemaMajorVersion, schemaMinorVersion);

            //import schema in dgn file
            ImportSchemaInDGN(schema);
            return schema;
            }

        /// <summary>
        /// Every schema stored in the model is listed by full name and also cached; a repeated name
        /// appears twice in the list but is cached only once.
        /// </summary>
        public unsafe IList<string> ReadSchemas()
            {
            IList<string> schemaCollection = new List<string>();
            try
                {
                var schemas = XmlInstanceECXAttributes.GetSchemas(_dgnModelRefP);

                foreach (var schema in schemas)
                    {
                    var key = schema.FullName;
                    // The bool result is ignored, so a name cached earlier keeps its first schema
                    // object.
                    AddSchemaInCache(key, schema);
                    schemaCollection.Add(key);
                    }
                }
            catch (System.Exception ex)
                {
                XmlInstanceCoreLogger.Log.info(ex.Message);
                XmlInstanceCoreLogger.Log.trace(ex.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(ex.Message));
                }
            return schemaCollection;
            }
        }
    }

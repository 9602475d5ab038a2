using System;
using System.Collections.Generic;

using Bentley.ECObjects.Schema;
using Bentley.Exceptions;
using Bentley.MicroStation.XmlInstanceCore;

using ECServices = Bentley.ECSystem.ECServices;

namespace Bentley.MicroStation.XmlInstanceApi
    {
    /// <summary>
    /// This manages the external ec schema (ec descriptor) in an Xml Instance Document
    /// </summary>
    public class XmlInstanceSchemaManager
        {
        #region Private Members

        // member vars
        private XmlInstanceECSchema _xmlInstanceECSchema = null;
        /// <summary>
        /// Stays zero when built with the default constructor; ModelRefP then returns IntPtr.Zero.
        /// </summary>
        private IntPtr _modelRefP = IntPtr.Zero;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public XmlInstanceSchemaManager ()
            {
            _xmlInstanceECSchema = new XmlInstanceECSchema ();
            }

        /// <summary>
        /// Constructor specifying the model
        /// </summary>
        /// <param name="modelRefP">Pointer to the reference MicroStation MODEL.</param>
        public XmlInstanceSchemaManager (IntPtr modelRefP)
            {
            _modelRefP = modelRefP;
            // The pointer is kept here as well as passed to the core object, so ModelRefP reports
            // the same model the core schema object was built with.
            _xmlInstanceECSchema = new XmlInstanceECSchema (modelRefP);
            }
        #endregion
        #region Public Properties

        /// <summary>
        /// The model reference.
        /// </summary>
        public IntPtr ModelRefP
            {
            get { return _modelRefP; }
            }

        #endregion Public Properties

        #region Public Functions

        /// <summary>
        /// Set the schema folder path.
        /// </summary>
        /// <param name="schemaPath">The schemas folder path.</param>
        public void SetSchemaPath (String schemaPath)
            {
            // passthrough - leave it to the core api to validate the dir.
            _xmlInstanceECSchema.SetSchemaPath (schemaPath);
            }

        /// <summary>
        /// Adds another schema to the list of known ec schemas.
        /// </summary>
        /// <param name="schemaFullPath">The full path to the ec schema</param>
        /// <param name="schemaMajorVersion">The schema major version. e.g. For version 2.0 => 2.</param>
        /// <param name="schemaMinorVersion">The schema minor version. e.g. For version 2.0 => 0.</param>
        public void AddSchema (string schemaFullPath, int schemaMajorVersion, int schemaMinorVersion)
            {
            // passthrough to core api. leave it to the core to do param validation.
            _xmlInstanceECSchema.AddSchema (schemaFullPath, schemaMajorVersion, schemaMinorVersion);
            }

        /// <summary>
        /// Enumerates the IDs of the ec schemas contained in an internal ec schema xml view.
        /// </summary>
        /// <returns>A list of schema IDs</returns>
        public IList<String> ReadSchemas ()
            {
            return _xmlInstanceECSchema.ReadSchemas ();
            }

        /// <summary>
        /// Loads the internal schema xml view for the supplied schema name and return the serialized xml content.
        /// </summary>
        /// <param name="schemaFullName">The full schema name of the ec schema serialized in its own XML view.</param>
        /// <param name="elementReference">The associated element to check for the ECSchemaReferences.</param>
        /// <returns>The string content of the schema ec xml</returns>
        public string SerializeSchema (string schemaFullName, IntPtr elementReference)
            {
            // Only ever returned non-empty, since an empty result throws before reaching the
            // return.
            string schemaXml = string.Empty;
            try
                {
                // Empty and null names are both rejected before any core call; the throw lands in
                // the catch below and is rethrown as a plain Exception, so callers never see an
                // ArgumentNullException type.
                if (string.IsNullOrEmpty (schemaFullName))
                    throw ThrowingPolicy.Apply (new ArgumentNullException ("schemaFullName", LocalizableStrings.INVALID_ARGUMENT_SCHEMA_FULL_NAME));

                // serialize the schema
                schemaXml = _xmlInstanceECSchema.SerializeSchema (schemaFullName, elementReference);

                // onlly pass back good strings
                if (string.IsNullOrEmpty (schemaXml))
                    {
                     // An empty serialization counts as a failure here, unlike SerializeSchemas,
                     // which skips it and carries on.
                     string foo = string.Format(LocalizableStrings.ERROR_SERIALIZE_SCHEMA_0, schemaFullName);
                    throw ThrowingPolicy.Apply (new Exception (foo));
                    }
                }
            catch (Exception exc)
                {
                XmlInstanceApiLogger.Log.info (exc.Message);
                XmlInstanceApiLogger.Log.trace (exc.StackTrace);
                // Every failure, including the argument check and the empty-result case, leaves as
                // a new Exception carrying only the message; the original type and stack are kept
                // only in the trace log.
                throw ThrowingPolicy.Apply (new Exception (exc.Message));
                }

            return schemaXml;
            }

        /// <summary>
        /// Loads ALL the internal schema xml views of this "container" and return a list of the serialized xml content of each schema.
        /// </summary>
        /// <returns>A list of strings representing the content of each internal schema xml view</returns>
        public IList<String> SerializeSchemas ()
            {
            IList<String> schemas = new List<string> ();

            // read our list of available schemas
            IList<string> schemaNames = _xmlInstanceECSchema.ReadSchemas ();
            // One schema failing to serialize never stops the loop; it is logged and left out, so
            // the result can hold fewer entries than ReadSchemas reports, down to an empty list.
            foreach (string name in schemaNames)
                {
                // serialize one of the schemas
                string schema = _xmlInstanceECSchema.SerializeSchema (name);

                // Only pass back good data
                if (string.IsNullOrEmpty (schema))
                    {
                    string foo = string.Format(LocalizableStrings.ERROR_SERIALIZE_SCHEMA_0, name);
                    XmlInstanceApiLogger.Log.info (foo);
                    }
                else
                    {
                    // No name travels with each entry, and skipped schemas leave no gap, so
                    // positions here need not match positions in the ReadSchemas list.
                    schemas.Add (schema);
                    }
                }

            return schemas;
            }

        /// <summary>
        /// Loads the xml view representing the supplied ec schema and saves as an external ec schema document.
        /// </summary>
        /// <param name="schemaFullName">The full schema name of the ec schema serialized in its own XML view.</param>
        /// <param name="schemaLocation">The location to save the ec schema</param>
        /// <param name="elementReference">The associated element to check for the ECSchemaReferences.</param>
        public void SaveSchema (string schemaFullName, string schemaLocation, IntPtr elementReference)
            {
            bool saved = false;
            try
                {
                if (string.IsNullOrEmpty (schemaFullName))
                    throw ThrowingPolicy.Apply (new ArgumentNullException ("schemaFullName", LocalizableStrings.INVALID_ARGUMENT_SCHEMA_FULL_NAME));

                // serialize the schema
                saved = _xmlInstanceECSchema.SaveSchema (schemaFullName, schemaLocation, elementReference);
                // A false return from the core is turned into an exception, so this method either
                // saves or throws.
                if (!saved)
                    {
                    string foo = string.Format(LocalizableStrings.ERROR_SAVE_SCHEMAS_0, schemaFullName);
                    throw ThrowingPolicy.Apply (new Exception (foo));
                    }
                }
            catch (Exception exc)
                {
                XmlInstanceApiLogger.Log.info (exc.Message);
                XmlInstanceApiLogger.Log.trace (exc.StackTrace);
                throw ThrowingPolicy.Apply (new Exception (exc.Message));
                }
            }

        /// <summary>
        /// Saves each internal schema xml view of this "container" as an ec schema document in the supplied folder.
        /// </summary>
        /// <param name="schemaLocation">The folder to save the ec schemas.</param>
        /// <returns>True if all the ec schemas are saved to an external resource, otherwise false.</returns>
        public bool SaveSchemas (string schemaLocation)
            {
            // Starts true, so a container with no schemas reports success.
            bool allSaved = true;

            // read our list of available schemas
            IList<string> schemaNames = _xmlInstanceECSchema.ReadSchemas ();
            // Every schema is attempted even after an earlier save fails, so a false result can
            // still leave some files written to the folder.
            foreach (string name in schemaNames)
                {
                // save each of the schemas
                if (!_xmlInstanceECSchema.SaveSchema (name, schemaLocation))
                    {
                    string foo = string.Format(LocalizableStrings.ERROR_SAVE_SCHEMAS_0, name);
                    XmlInstanceApiLogger.Log.info (foo);
                    // Failures are logged at info level only; the caller gets just the combined
                    // flag, not which schemas failed.
                    allSaved = false;
                    }
                }

            return allSaved;
            }

        #endregion Public Functions

        /// <summary>
        /// Internal access for the rest of this assembly; goes straight to the core object with no
        /// validation or logging.
        /// </summary>
        internal IECSchema GetLoadedSchema (string schemaName)
            {
            return _xmlInstanceECSchema.GetLoadedSchema (schemaName);
            }

        /// <summary>
        /// Unlike SerializeSchema and SaveSchema, no name check or exception wrapping is done here.
        /// </summary>
        internal IECSchema ReadSchema(string schemaFullName, IntPtr elementReference)
            {
            return _xmlInstanceECSchema.ReadSchema (schemaFullName, elementReference);
            }
        }
    }

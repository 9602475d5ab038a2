/*
 * Converts ECInstances between XML fragment strings and a DGN model. Each fragment is parsed
 * against a loaded schema found from its root element's namespace, then passed to the
 * XmlInstanceCreate, Read, Update or Delete helpers together with a model handle taken from the
 * schema manager. Read results are serialized back into fragment strings. An optional ID cache
 * maps the instanceID attribute of a created fragment to the ID the model assigns, and
 * relationship fragments have their source and target IDs rewritten through it, so endpoint
 * instances must be created before their relationships. Most failures are logged and rethrown as a
 * new Exception that keeps only the message, and a license check caches only a successful result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.XML;
using Bentley.Exceptions;
using Bentley.SelectServer.Client;

using Bentley.MicroStation.XmlInstanceCore;

namespace Bentley.MicroStation.XmlInstanceApi
    {
    /// <summary>
    /// XmlInstanceApi
    /// </summary>
    public class XmlInstanceApi
        {
        #region Const Variables
        /// <summary>
        /// Element names used by SaveXmlInstances: an unprefixed root holds, for each fragment, a
        /// wrapper element in the namespace below, so a saved file has the shape root, then
        /// wrapper, then the unchanged fragment.
        /// </summary>
        private const string WRITER_ROOT_ELEMENT = "ECInstances";
        private const string WRITER_INSTANCE_ELEMENT = "SingleECInstance";
        private const string WRITER_INSTANCE_NAMESPACE = "http://www.bentley.com/schemas/Bentley.ECObjects";
        #endregion

        #region Class Members
        /// <summary>
        /// Supplies the loaded schemas that DeserializeInstance resolves fragments against, and
        /// through ModelRefP the model handle that is copied into _modelRefP.
        /// </summary>
        private XmlInstanceSchemaManager _schemaManager;
        /// <summary>
        /// Null when the object is built through the one-argument CreateApi; then created IDs are
        /// not recorded and relationship endpoint IDs are used exactly as written in the fragment.
        /// </summary>
        private XmlInstanceIdCache       _instanceIdCache;
        /// <summary>
        /// Native model handle read once from the schema manager at construction and passed to
        /// every create, read, update and delete helper; a later change to the manager's ModelRefP
        /// is not seen here.
        /// </summary>
        private IntPtr                   _modelRefP;
        /// <summary>
        /// Last status text produced by CheckLicense, stored by CheckLicenseValidity and shared by
        /// every instance of the class.
        /// </summary>
        private static String            s_licenseMessage = string.Empty;
        /// <summary>
        /// Once true it stays true for the life of the process, so CheckLicenseValidity stops
        /// calling CheckLicense; a false result is checked again on the next call.
        /// </summary>
        private static bool              s_isLicenseValid = false;
        #endregion

        #region MicroStation LoadLibrary
        /// <summary>
        /// Native product ID that CheckLicense uses both to decide whether to start a license at
        /// all and as the product to start it for.
        /// </summary>
        [DllImport("ustation.dll")]
        private static extern uint mdlLicense_getProductId();

        /// <summary>
        /// Returns a pointer to a native wide string; CheckLicense copies it into a managed string
        /// with PtrToStringAuto, which matches the CharSet.Auto declared here.
        /// </summary>
        [DllImport("ustation.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr mdlVersion_getProductVersionStringW();
        #endregion

        #region Static Methods

        /// <summary>
        /// Check whether the XmlInstanceApi library is licensed.
        /// </summary>
        /// <returns>
        /// True if licensed.  Otherwise false.
        /// </returns>
        /// <exception cref="Bentley.Exceptions.UnknownException" />
        /// <remarks>
        /// The result of this method is cached for performance reasons. If checking
        /// license validity is too expensive then this can be used instead.
        /// </remarks>
        private static bool CheckLicenseValidity()
            {
            // Only success is cached; after a failure each call repeats the full check and
            // overwrites s_licenseMessage again.
            if (s_isLicenseValid)
                return true;

            string licenseMessage = string.Empty;
            // If CheckLicense throws, neither static field changes, because the assignments come
            // after the call returns.
            s_isLicenseValid = CheckLicense(out licenseMessage);
            s_licenseMessage = licenseMessage;
            return s_isLicenseValid;
            }

        /// <summary>
        /// Private constructor to prevent calling without schemaManager
        /// </summary>
        /// <remarks>
        /// Must be called with a schemaManager
        /// </remarks>
        private XmlInstanceApi()
            {
            }

        #endregion

        #region Constructors

        /// <summary>
        /// Reads schemaManager.ModelRefP at once, so a null schemaManager throws
        /// NullReferenceException here rather than on first use.
        /// </summary>
        private XmlInstanceApi(XmlInstanceSchemaManager schemaManager)
            {
            _schemaManager  = schemaManager;
            _modelRefP      = schemaManager.ModelRefP;
            }

        /// <summary>
        /// Same as the one-argument form but also keeps the cache consulted by the create and
        /// relationship methods; the cache passed in may itself be null.
        /// </summary>
        private XmlInstanceApi(XmlInstanceSchemaManager schemaManager, XmlInstanceIdCache instanceIdCache)
            {
            _schemaManager = schemaManager;
            _instanceIdCache = instanceIdCache;
            _modelRefP = schemaManager.ModelRefP;
            }

        #endregion Constructors

        #region Static Factory
        
        /// <summary>
        /// Public entry point, since both constructors are private; this form leaves
        /// _instanceIdCache null.
        /// </summary>
        public static XmlInstanceApi CreateApi(XmlInstanceSchemaManager schemaManager)
            {
            return new XmlInstanceApi(schemaManager);
            }

        /// <summary>
        /// Use this form when relationship fragments name their endpoints by the instanceID
        /// attributes of fragments created through the same cache.
        /// </summary>
        public static XmlInstanceApi CreateApi(XmlInstanceSchemaManager schemaManager, XmlInstanceIdCache instanceIdCache)
            {
            return new XmlInstanceApi(schemaManager, instanceIdCache);
            }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the namespace URI of the fragment's root element, which DeserializeInstance uses
        /// as the schema name; for example a root declared with xmlns="S" yields "S", and a root
        /// with no namespace yields an empty string rather than an error.
        /// </summary>
        public static string GetSchemaNameFromXmlInstance(string xmlInstanceFragment)
            {
            String schemaName = string.Empty;

            XmlTextReader xmlReaderForSchemaName = null;
            try
                {
                // The ArgumentNullException is caught by the block below, so it reaches the caller
                // only as the message of a new Exception passed through ThrowingPolicy.Apply.
                if (string.IsNullOrEmpty(xmlInstanceFragment))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("xmlInstanceFragment", LocalizableStrings.INVALID_ARGUMENT_XML_FRAGMENT));
                    }

                xmlReaderForSchemaName = new XmlTextReader(new StringReader(xmlInstanceFragment));
                // With no resolver, external DTDs and entities are not fetched from outside the
                // string.
                xmlReaderForSchemaName.XmlResolver = null;
                xmlReaderForSchemaName.WhitespaceHandling = WhitespaceHandling.None;

                // Skips any XML declaration, comments and processing instructions so the reader
                // sits on the root element before its namespace is read.
                xmlReaderForSchemaName.MoveToContent();

                schemaName = xmlReaderForSchemaName.NamespaceURI;
                }
            catch (Exception e)
                {
                // Every failure, including malformed XML reported by the reader, is logged at info
                // with trace details; the original stack trace survives only in the log.
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_FIND_SCHEMA_NAME);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }
            finally
                {
                // The reader is closed on success and on failure; it is still null only when the
                // empty-input check threw first.
                if (null != xmlReaderForSchemaName)
                    xmlReaderForSchemaName.Close();
                }

            return schemaName;
            }

        /// <summary>
        /// Returns the root element's instanceID attribute, or an empty string when the root has
        /// none; nested elements are never examined.
        /// </summary>
        public static string GetInstanceIdFromXmlInstance(string xmlInstanceFragment)
            {
            String targetInstanceId = string.Empty;

            XmlTextReader xmlReaderForId = null;
            try
                {
                if (string.IsNullOrEmpty(xmlInstanceFragment))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("xmlInstanceFragment", LocalizableStrings.INVALID_ARGUMENT_XML_FRAGMENT));
                    }

                xmlReaderForId = new XmlTextReader(new StringReader(xmlInstanceFragment));
                xmlReaderForId.XmlResolver = null;
                xmlReaderForId.WhitespaceHandling = WhitespaceHandling.None;

                xmlReaderForId.MoveToContent();

                // The attribute is matched by its exact qualified name, so a prefixed attribute
                // with that local name is not found.
                if (xmlReaderForId.NodeType == XmlNodeType.Element && xmlReaderForId.MoveToAttribute("instanceID"))
                    {
                    targetInstanceId = xmlReaderForId.Value;
                    }
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_FIND_INSTANCE_ID);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }
            finally
                {
                if (null != xmlReaderForId)
                    xmlReaderForId.Close();
                }

            return targetInstanceId;
            }

        /// <summary>
        /// Returns true only when the root carries both sourceInstanceID and targetInstanceID. With
        /// only the source present, sourceInstanceId is filled in, targetInstanceId stays empty and
        /// the result is false; with only the target present, both outputs stay empty.
        /// </summary>
        public static bool GetInstanceIdsFromXmlRelationshipInstance(string xmlRelationshipInstanceFragment, out String sourceInstanceId, out String targetInstanceId)
            {
            bool foundIds = false;

            XmlTextReader xmlReaderForId = null;
            // Both outputs get values before any path that can throw, as C# requires for out
            // parameters on every return.
            sourceInstanceId = string.Empty;
            targetInstanceId = string.Empty;
            try
                {
                if (string.IsNullOrEmpty(xmlRelationshipInstanceFragment))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("xmlRelationshipInstanceFragment", LocalizableStrings.INVALID_ARGUMENT_XML_FRAGMENT));
                    }

                xmlReaderForId = new XmlTextReader(new StringReader(xmlRelationshipInstanceFragment));
                xmlReaderForId.XmlResolver = null;
                xmlReaderForId.WhitespaceHandling = WhitespaceHandling.None;

                xmlReaderForId.MoveToContent();

                if (xmlReaderForId.NodeType == XmlNodeType.Element && xmlReaderForId.MoveToAttribute("sourceInstanceID"))
                    {
                    sourceInstanceId = xmlReaderForId.Value;
                    // Called while positioned on the source attribute; MoveToAttribute searches
                    // all attributes of the element, so attribute order does not matter.
                    if (xmlReaderForId.MoveToAttribute("targetInstanceID"))
                        {
                        targetInstanceId = xmlReaderForId.Value;
                        foundIds = true;
                        }
                    }
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_FIND_INSTANCE_ID);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }
            finally
                {
                if (null != xmlReaderForId)
                    xmlReaderForId.Close();
                }

            return foundIds;
            }

        /// <summary>
        /// Writes all fragments into one indented UTF-8 file at xmlFilePath, creating missing
        /// directories; returns true on success, and every failure path ends in a throw.
        /// </summary>
        public static bool SaveXmlInstances(IList<string> xmlInstanceFragments, string xmlFilePath)
            {
            bool instancesSaved = false;

            XmlWriter      xmlWriter = null;
            XmlTextReader  xmlReader = null;
            try
                {
                // A null or empty list is rejected before the output file is opened, so no file is
                // created for it.
                if (null == xmlInstanceFragments || xmlInstanceFragments.Count == 0)
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("xmlInstanceFragments", LocalizableStrings.INVALID_ARGUMENT_XML_FRAGMENTS));
                    }

                if (string.IsNullOrEmpty(xmlFilePath))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("xmlFilePath", LocalizableStrings.INVALID_TARGET_XML_FILE));
                    }

                // Ensure that the xlmFilePath directory exists. It may not.
                String xmlDirPath = Path.GetDirectoryName(xmlFilePath);
                // A bare file name gives an empty directory name, meaning the current directory,
                // which needs no creation.
                if (!string.IsNullOrEmpty(xmlDirPath) && !Directory.Exists(xmlDirPath))
                    {
                    Directory.CreateDirectory(xmlDirPath);
                    }

                XmlWriterSettings xmlSettings = new XmlWriterSettings();
                xmlSettings.Indent = true;
                xmlSettings.Encoding = Encoding.UTF8;
                // Creates the file, or truncates an existing one at this path.
                xmlWriter = XmlWriter.Create(xmlFilePath, xmlSettings);

                // The comment is written before the root element, at document level.
                xmlWriter.WriteComment(LocalizableStrings.INFO_XML_WRITER_COMMENT);
                xmlWriter.WriteStartElement(WRITER_ROOT_ELEMENT);
                foreach (string xmlInstanceFragment in xmlInstanceFragments)
                    {
                    // One wrapper element per fragment, so the file has exactly as many wrappers
                    // as the list has entries.
                    xmlWriter.WriteStartElement(WRITER_INSTANCE_ELEMENT, WRITER_INSTANCE_NAMESPACE);

                    // In order to get xmlWriter.WriteNode() to write out our serialized XML fragment unmodified,
                    // we need to create an XmlReader to contain it first.
                    // See http://support.microsoft.com/kb/952630 for more info.
                    // Otherwise the output will not match the input fragment byte-for-byte.
                    xmlReader = new XmlTextReader(new StringReader(xmlInstanceFragment));
                    // Each fragment gets a fresh reader with the same settings as the parsing
                    // helpers; a fragment that is not well-formed throws here and stops the whole
                    // save.
                    xmlReader.XmlResolver = null;
                    xmlReader.WhitespaceHandling = WhitespaceHandling.None;

                    xmlReader.MoveToContent();
                    // Copies the root element of the fragment and its whole subtree; false means
                    // default attributes from a DTD are not added.
                    xmlWriter.WriteNode(xmlReader, false);
                    // Closed on each pass; the variable still holds the last reader, so the
                    // finally block may close it a second time, which XmlReader allows.
                    xmlReader.Close();

                    xmlWriter.WriteEndElement();
                    }

                // Ends the root; closing the writer in finally completes the document on disk.
                xmlWriter.WriteEndElement();
                xmlWriter.Flush();

                instancesSaved = true;
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_SAVE_INSTANCES);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }
            finally
                {
                // Readers are closed before the writer on both success and failure.
                if (null != xmlReader)
                    xmlReader.Close();

                if (null != xmlWriter)
                    xmlWriter.Close();
                }
            return instancesSaved;
            }

        /// <summary>
        /// Create the specified ECInstance in the DGN and return its instanceID
        /// </summary>
        /// <param name="elementReference"></param>
        /// <param name="xmlInstanceFragment"></param>
        /// <returns></returns>
        public string CreateInstance(IntPtr elementReference, string xmlInstanceFragment)
            {
            // Returns the ID assigned by XmlInstanceCreate for the instance attached to the given
            // element; the fragment's own instanceID attribute serves only as the cache key.
            String instanceID = string.Empty;

            try
                {
                // A zero handle is rejected before any parsing takes place.
                if (IntPtr.Zero == elementReference)
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("elementReference", LocalizableStrings.INVALID_ARGUMENT_ELEMENT_REF));
                    }

                if (string.IsNullOrEmpty(xmlInstanceFragment))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("xmlInstanceFragment", LocalizableStrings.INVALID_ARGUMENT_XML_FRAGMENT));
                    }

                // A missing schema or malformed XML already throws inside DeserializeInstance, so
                // this null check covers only a reader that returns no instance.
                IECInstance instance = DeserializeInstance(xmlInstanceFragment);
                if (null == instance)
                    {
                    throw ThrowingPolicy.Apply(new Exception(LocalizableStrings.ERROR_DESERIALIZE_ECINSTANCE));
                    }

                instanceID = XmlInstanceCreate.CreateInstance(elementReference, _modelRefP, instance);

                // Records the mapping from fragment ID to created ID, so later relationship
                // fragments naming this instanceID as an endpoint can be rewritten. The fragment
                // is parsed a second time just to read that ID.
                if (null != _instanceIdCache)
                    {
                    _instanceIdCache.AddEntry(XmlInstanceApi.GetInstanceIdFromXmlInstance(xmlInstanceFragment), instanceID);
                    }
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_CREATE_INSTANCE);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }

            return instanceID;
            }

        /// <summary>
        /// Create the specified ECInstance in the DGN and return its instanceID
        /// </summary>
        /// <param name="xmlInstanceFragment"></param>
        /// <returns></returns>
        public string CreateInstance(string xmlInstanceFragment)
            {
            // Same flow as the element overload, but the instance is created in the model without
            // an element handle; the cache entry is recorded the same way.
            String instanceID = string.Empty;

            try
                {
                if (string.IsNullOrEmpty(xmlInstanceFragment))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("xmlInstanceFragment", LocalizableStrings.INVALID_ARGUMENT_XML_FRAGMENT));
                    }

                IECInstance instance = DeserializeInstance(xmlInstanceFragment);
                if (null == instance)
                    {
                    throw ThrowingPolicy.Apply(new Exception(LocalizableStrings.ERROR_DESERIALIZE_ECINSTANCE));
                    }

                instanceID = XmlInstanceCreate.CreateInstance(_modelRefP, instance);

                if (null != _instanceIdCache)
                    {
                    _instanceIdCache.AddEntry(XmlInstanceApi.GetInstanceIdFromXmlInstance(xmlInstanceFragment), instanceID);
                    }
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_CREATE_INSTANCE);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }

            return instanceID;
            }

        /// <summary>
        /// Create the specified relationship ECInstance in the DGN and return its instanceID
        /// </summary>
        /// <param name="xmlInstanceFragment"></param>
        /// <returns></returns>
        public string CreateRelationshipInstance(string xmlInstanceFragment)
            {
            // Unlike CreateInstance, this does not record the new relationship's ID in the cache;
            // the cache is only read to rewrite the endpoints.
            String instanceID = string.Empty;

            try
                {
                if (string.IsNullOrEmpty(xmlInstanceFragment))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("xmlInstanceFragment", LocalizableStrings.INVALID_ARGUMENT_XML_FRAGMENT));
                    }

                // The as-cast turns a fragment that parses as an ordinary instance into null, so
                // non-relationship fragments fail with the deserialize error.
                IECRelationshipInstance relationshipInstance = DeserializeInstance(xmlInstanceFragment) as IECRelationshipInstance;
                if (null == relationshipInstance)
                    {
                    throw ThrowingPolicy.Apply(new Exception(LocalizableStrings.ERROR_DESERIALIZE_ECINSTANCE));
                    }

                // Endpoints are rewritten before creation, and the boolean result is not needed:
                // an endpoint is either rewritten, left as is, or the call throws.
                if (null != _instanceIdCache)
                    {
                    ReplaceIdsInRelationshipInstance(relationshipInstance, _instanceIdCache);
                    }

                instanceID = XmlInstanceCreate.CreateRelationshipInstance(_modelRefP, relationshipInstance);
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_CREATE_INSTANCE);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }

            return instanceID;
            }
        
        /// <summary>
        /// Read the specified relationship instance from the cache and return its XmlInstanceFragment with IDs replaced
        /// </summary>
        /// <param name="xmlInstanceFragment"></param>
        /// <param name="instanceIdCache"></param>
        /// <returns>
        /// Empty string when failed, otherwise serialized string
        /// </returns>
        /// <exceptions>
        /// Bentley.Exceptions.UnknownException
        /// </exceptions>
        public string ReplaceIdsInRelationshipInstance(string xmlInstanceFragment, XmlInstanceIdCache instanceIdCache)
            {
            // Works on a string and a caller-supplied cache and ignores _instanceIdCache. Returns
            // an empty string, not the input, when neither endpoint needed rewriting.
            String xmlInstance = string.Empty;

            try
                {
                if (string.IsNullOrEmpty(xmlInstanceFragment))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("xmlInstanceFragment", LocalizableStrings.INVALID_ARGUMENT_XML_FRAGMENT));
                    }

                if (null == instanceIdCache)
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("instanceIdCache"));
                    }

                IECRelationshipInstance relationshipInstance = DeserializeInstance(xmlInstanceFragment) as IECRelationshipInstance;
                if (null == relationshipInstance)
                    {
                    throw ThrowingPolicy.Apply(new Exception(LocalizableStrings.ERROR_DESERIALIZE_ECINSTANCE));
                    }

                // Serialization runs only when an endpoint changed; SerializeInstance returns an
                // empty string on its own failures instead of throwing.
                if (ReplaceIdsInRelationshipInstance(relationshipInstance, instanceIdCache))
                    {
                    xmlInstance = SerializeInstance(relationshipInstance);
                    }
                }
            catch (Exception e)
                {
                // This handler writes no info-level message, only the trace lines.
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }
            return xmlInstance;
            }

        public string ReadInstance(string instanceId)
            {
            // Looks up one instance by ID in the model and returns it as a fragment; an empty
            // result is logged as an error but still returned rather than thrown.
            String xmlInstance = string.Empty;

            try
                {
                if (string.IsNullOrEmpty(instanceId))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("instanceId", LocalizableStrings.INVALID_ARGUMENT_INSTANCE_ID));
                    }

                // Read an instance with specified instance ID from DGN
                IECInstance instance = XmlInstanceRead.ReadInstance(instanceId, _modelRefP);

                // Sreialize this instance in to XML document (fragment)
                xmlInstance = SerializeInstance(instance);
                // Empty covers both a null instance from XmlInstanceRead and a serialization
                // failure swallowed by SerializeInstance.
                if (string.IsNullOrEmpty(xmlInstance))
                    {
                    XmlInstanceApiLogger.Log.error(LocalizableStrings.ERROR_READ_INSTANCE);
                    }
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_READ_INSTANCE);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }
            return xmlInstance;
            }

        public IList<string> ReadInstances(IntPtr elementReference)
            {
            // Returns each instance attached to the element that serializes successfully; any that
            // fail are dropped from the list and only logged by SerializeInstance, so the count
            // may be lower than what the model holds.
            IList<string> xmlInstances = new List<string>();

            try
                {
                if (IntPtr.Zero == elementReference)
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("elementReference", LocalizableStrings.INVALID_ARGUMENT_ELEMENT_REF));
                    }

                // Read instances with specified element reference from DGN
                ECInstanceList instances = XmlInstanceRead.ReadInstances(elementReference, _modelRefP);

                // Sreialize this instance in to XML document (fragment)
                String xmlInstance;
                foreach (IECInstance instance in instances)
                    {
                    xmlInstance = SerializeInstance(instance);
                    if (!string.IsNullOrEmpty(xmlInstance))
                        {
                        xmlInstances.Add(xmlInstance);
                        }
                    }
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_READ_INSTANCES);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }
            return xmlInstances;
            }

        public IList<string> ReadRelationshipInstances(string instanceId)
            {
            // Same pattern for relationship instances found for the given instance ID; fragments
            // that fail to serialize are skipped.
            IList<string> xmlInstances = new List<string>();

            try
                {
                if (string.IsNullOrEmpty(instanceId))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("instanceId", LocalizableStrings.INVALID_ARGUMENT_INSTANCE_ID));
                    }

                // Read ECRelationship instances which has specified instance ID from DGN
                IECRelationshipInstanceList instances = XmlInstanceRead.ReadRelationshipInstances(instanceId, _modelRefP);

                // Serialize this instance in to XML document (fragment)
                String xmlInstance;
                foreach (IECRelationshipInstance instance in instances)
                    {
                    xmlInstance = SerializeInstance(instance);
                    if (!string.IsNullOrEmpty(xmlInstance))
                        {
                        xmlInstances.Add(xmlInstance);
                        }
                    }
                }
            catch (Exception e)
                {
                // The ID is formatted into the localized message so the log shows which instance
                // failed.
                String message = string.Format(LocalizableStrings.ERROR_READ_RELATIONSHIP_INSTANCES, instanceId);
                XmlInstanceApiLogger.Log.info(message);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }
            return xmlInstances;
            }

        public bool UpdateInstance(string xmlInstanceFragment)
            {
            // Catch block is left intentionally to terminate programm and logging to find the cause easily in case of failure.
            // Do not use signle try-catch block in public API!!! 
            // The result of whole operation can be determined in the try block.

            // vvvvv BE CAREFUL!! DONT USE TRY-CATCH FOR THE RESULT DETERMINATION vvvvv

            try
                {
                if (string.IsNullOrEmpty(xmlInstanceFragment))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("xmlInstanceFragment", LocalizableStrings.INVALID_ARGUMENT_XML_FRAGMENT));
                    }

                // The instance to update is identified by the fragment itself; the false flag is
                // passed through unchanged to XmlInstanceUpdate.
                IECInstance instance = DeserializeInstance(xmlInstanceFragment);
                if (null == instance)
                    {
                    throw ThrowingPolicy.Apply(new Exception(LocalizableStrings.ERROR_DESERIALIZE_ECINSTANCE));
                    }

                // The helper's result is returned directly; the catch below only logs and
                // rethrows, so false can come only from XmlInstanceUpdate.
                return XmlInstanceUpdate.UpdateInstance(instance, _modelRefP, false);
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_UPDATE_INSTANCE);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }
            // ^^^^^ BE CAREFUL!! DONT USE TRY-CATCH FOR THE RESULT DETERMINATION ^^^^^
            }

        public bool DeleteInstance(string instanceId)
            {
            // Unlike the other public methods, the ID goes to XmlInstanceDelete unchecked, and
            // exceptions from it propagate without logging or wrapping. Any status other than 1,
            // including 0, yields false.
            if (XmlInstanceDelete.DeleteInstance(instanceId, _modelRefP) != 1/*Success*/)
                {
                return false;
                }

            return true;
            }

        /// <summary>
        /// Delete the specified relationship ECInstance
        /// </summary>
        /// <param name="xmlRelationshipInstanceFragment"></param>
        /// <returns></returns>
        public bool DeleteRelationshipInstance(string xmlRelationshipInstanceFragment)
            {
            // Catch block is left intentionally to terminate programm and logging to find the cause easily in case of failure.
            // Do not use signle try-catch block in public API!!! 
            // The result of whole operation can be determined in the try block.

            // vvvvv BE CAREFUL!! DONT USE TRY-CATCH FOR THE RESULT DETERMINATION vvvvv

            try
                {
                if (string.IsNullOrEmpty(xmlRelationshipInstanceFragment))
                    {
                    throw ThrowingPolicy.Apply(new ArgumentNullException("xmlRelationshipInstanceFragment", LocalizableStrings.INVALID_ARGUMENT_XML_FRAGMENT));
                    }

                // The as-cast yields null for fragments that are not relationships, which then
                // fail with the deserialize error.
                IECRelationshipInstance relationshipInstance = DeserializeInstance(xmlRelationshipInstanceFragment) as IECRelationshipInstance;
                if (null == relationshipInstance)
                    {
                    throw ThrowingPolicy.Apply(new Exception(LocalizableStrings.ERROR_DESERIALIZE_ECINSTANCE));
                    }

                if (null != _instanceIdCache)
                    {
                    // Rewritten the same way as in CreateRelationshipInstance, so with the same
                    // cache the endpoints are looked up under the IDs that were used at creation.
                    ReplaceIdsInRelationshipInstance(relationshipInstance, _instanceIdCache);
                    }

                return XmlInstanceDelete.DeleteRelationshipInstance(_modelRefP, relationshipInstance);
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_DELETE_RELATIONSHIP_INSTANCE);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }
            // ^^^^^ BE CAREFUL!! DONT USE TRY-CATCH FOR THE RESULT DETERMINATION ^^^^^
            }

        #endregion Public Methods

        #region Private Static Methods

        /// <summary>
        /// Starts a desktop license for the running product and reports whether use is allowed,
        /// with a localized status text in licenseMessage.
        /// </summary>
        private static bool CheckLicense(out String licenseMessage)
            {
            bool isLicensed    = false;
            IntPtr productAttr = IntPtr.Zero;

            try
                {
                licenseMessage = LocalizableStrings.LICENSE_UNKNOWN;
                // The message is set first so the out parameter has a value on every returning
                // path, including the early return.
                int productId = (int)mdlLicense_getProductId();

                // We can skip license verification for non-grantable situation.
                if (9999 == productId)
                    {
                    // Returns before productAttr is allocated, so the finally block has nothing to
                    // free.
                    licenseMessage = LocalizableStrings.LICENSE_SKIP;
                    return true;
                    }

                IntPtr pntr_native    = mdlVersion_getProductVersionStringW();
                // PtrToStringAuto copies the native text into a managed string that is passed to
                // the license client.
                String productVersion = Marshal.PtrToStringAuto(pntr_native);

                // Allocates the attribute block that productAttr points to; the finally block
                // frees it whenever the pointer is non-zero, even if starting the license throws.
                LicenseClient.InitClientAttributesStruct(ref productAttr);
                LicenseStatus status = LicenseClient.StartDesktopLicense3(productId, productVersion, LicenseClient.LICCLIENT_DURATION_Desktop, null, productAttr);
                // Only ON, TRIALING, and DISABLED with days remaining allow use; every other
                // status, including values not listed, gives false.
                switch (status)
                    {
                    case LicenseStatus.ERROR:
                        licenseMessage = LocalizableStrings.LICENSE_ERROR;
                        isLicensed     = false;
                        break;
                    case LicenseStatus.DONGLE_CRIPPLED:
                        licenseMessage = LocalizableStrings.LICENSE_CRIPPLED;
                        isLicensed     = false;
                        break;
                    case LicenseStatus.DONGLE_INVALID:
                        licenseMessage = LocalizableStrings.LICENSE_OFFLINE;
                        isLicensed     = false;
                        break;
                    case LicenseStatus.ON:
                        licenseMessage = LocalizableStrings.LICENSE_OK;
                        isLicensed     = true;
                        break;
                    case LicenseStatus.DISABLED:
                        // For DISABLED the day count decides: for example 3 gives true with 3 in
                        // the message, while 0 gives false; any non-zero count gives true.
                        int daysUntilDisabled = LicenseClient.GetDaysUntilDisabled(productId);
                        licenseMessage = String.Format(LocalizableStrings.LICENSE_EXPIRED, daysUntilDisabled);
                        isLicensed     = !(daysUntilDisabled == 0);
                        break;
                    case LicenseStatus.TRIALING:
                        licenseMessage = LocalizableStrings.LICENSE_TRIAL;
                        isLicensed     = true;
                        break;
                    default:
                        licenseMessage = LocalizableStrings.LICENSE_UNKNOWN;
                        isLicensed     = false;
                        break;
                    }

                // Traced only on the normal path; exceptions are logged separately below.
                XmlInstanceApiLogger.Log.trace(licenseMessage);
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(e.Message);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }
            finally
                {
                if (IntPtr.Zero != productAttr)
                    {
                    LicenseClient.FreeClientAttributesStruct(ref productAttr);
                    }
                }

            return isLicensed;
            }

        #endregion Private Static Methods

        #region Private Methods

        /// <summary>
        /// Replace instance IDs in RelationshipInstance when instance ID is registered in InstanceIdCache.
        /// </summary>
        /// <returns>False if nothing changed. Othewise true.</returns>
        private bool ReplaceIdsInRelationshipInstance(IECRelationshipInstance ecRelationshipInstance, XmlInstanceIdCache instanceIdCache)
            {
            // The result is true when the source id, the target id, or both were replaced.
            bool relationshipIsUpdated = false;

            try
                {
                String idInCache;
                // Get DGN instance ID from the cache for the source endpoint instance
                if (!instanceIdCache.ContainsDgnInstanceId(ecRelationshipInstance.Source.InstanceId))
                    {
                    // Reached when the cache does not report the source ID as an existing DGN ID;
                    // the ID is then mapped through the cache, and a missing mapping throws rather
                    // than leaving the endpoint unchanged. Example: with a cache entry A to 42 and
                    // source A, the source becomes 42 and the result is true.
                    idInCache = instanceIdCache.FindDgnInstanceId(ecRelationshipInstance.Source.InstanceId);
                    if (string.IsNullOrEmpty(idInCache))
                        {
                        throw ThrowingPolicy.Apply(new Exception(LocalizableStrings.INSTANCEID_NOT_FOUND_FROM_CACHE));
                        }
                    // The endpoint id is overwritten in place on the passed instance, so callers
                    // see the change directly.
                    ecRelationshipInstance.Source.InstanceId = instanceIdCache.FindDgnInstanceId(ecRelationshipInstance.Source.InstanceId);

                    relationshipIsUpdated = true;
                    }

                // Get DGN instance ID from the cache for the target endpoint instance
                if (!instanceIdCache.ContainsDgnInstanceId(ecRelationshipInstance.Target.InstanceId))
                    {
                    // The target is handled independently of the source, so one, both or neither
                    // may be rewritten; if the source was rewritten and the target lookup then
                    // throws, the source change stays on the instance.
                    idInCache = instanceIdCache.FindDgnInstanceId(ecRelationshipInstance.Target.InstanceId);
                    if (string.IsNullOrEmpty(idInCache))
                        {
                        throw ThrowingPolicy.Apply(new Exception(LocalizableStrings.INSTANCEID_NOT_FOUND_FROM_CACHE));
                        }
                    ecRelationshipInstance.Target.InstanceId = instanceIdCache.FindDgnInstanceId(ecRelationshipInstance.Target.InstanceId);

                    relationshipIsUpdated = true;
                    }
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(e.Message);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                // Failures surface as a new Exception carrying only the message, and endpoint
                // changes already made are kept.
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }

            return relationshipIsUpdated;
            }

        /// <summary>
        /// Serialize instance to XML fragment
        /// </summary>
        /// <param name="ecInstance"></param>
        /// <returns></returns>
        private String SerializeInstance(IECInstance ecInstance)
            {
            String xmlInstance = string.Empty;

            // A null instance gives an empty string without any logging.
            if (null == ecInstance) return xmlInstance;

            // Serialization errors are logged and swallowed, so callers get an empty string and
            // must test for it, as ReadInstance and the list readers do.
            try
                {
                ECInstanceXmlStringWriter ecInstanceXmlWriter = new ECInstanceXmlStringWriter();
                xmlInstance                                   = ecInstanceXmlWriter.Serialize(ecInstance);
                }
            catch (Exception e)
                {
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_SERIALIZE_ECINSTANCE);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                }

            return xmlInstance;
            }

        /// <summary>
        /// Deserialize instance from XML fragment
        /// </summary>
        /// <param name="xmlInstanceFragment"></param>
        /// <returns></returns>
        private IECInstance DeserializeInstance(string xmlInstanceFragment)
            {
            IECInstance ecInstance = null;

            try
                {
                // The schema is chosen from the root namespace, so a fragment whose root has no
                // namespace fails here before any schema lookup.
                String schemaName = XmlInstanceApi.GetSchemaNameFromXmlInstance(xmlInstanceFragment);
                if (string.IsNullOrEmpty(schemaName))
                    {
                    throw ThrowingPolicy.Apply(new Exception(LocalizableStrings.ERROR_FIND_SCHEMA_NAME));
                    }

                // Get the ECSchema from a schema loacl cache
                IECSchema schema = _schemaManager.GetLoadedSchema(schemaName);
                // Only schemas already loaded in the manager are used; a name that is not loaded
                // throws with the name in the message.
                if (null == schema)
                    {
                    throw ThrowingPolicy.Apply(new Exception(String.Format(LocalizableStrings.ERROR_SCHEMA_0_NOT_FOUND, schemaName)));
                    }

                ECInstanceXmlStringReader ecInstanceXmlReader = new ECInstanceXmlStringReader(schema, xmlInstanceFragment);
                ecInstance                                    = ecInstanceXmlReader.Deserialize();
                }
            catch (Exception e)
                {
                // Errors from the schema-name helper arrive here already wrapped once and are
                // wrapped again with the same message.
                XmlInstanceApiLogger.Log.info(LocalizableStrings.ERROR_DESERIALIZE_ECINSTANCE);
                XmlInstanceApiLogger.Log.trace(e.Message);
                XmlInstanceApiLogger.Log.trace(e.StackTrace);
                throw ThrowingPolicy.Apply(new Exception(e.Message));
                }

            return ecInstance;
            }

        #endregion // Private Methods
        }   // public class XmlInstanceApi
    }   // namespace Bentley.MicroStation.XmlInstanceApi

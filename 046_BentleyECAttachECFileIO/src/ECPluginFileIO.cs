/*
 * Checks that a file has the handled extension, exists and, for shapefiles, has its companion
 * files, then opens a source repository connection to it and keeps its one domain schema. Later,
 * PopulateCache builds a query over every domain class of that schema and connects to a DGN target
 * (cache or model pointer). It imports the schema, prepares levels, symbology, spatial reference
 * and elevation settings on the source's OGR session, and runs an ECExchange in chunks while
 * reporting progress. The connection, schema and progress fields are shared state between these
 * steps. ValidateFile (through OpenFile) must run before PopulateCache, which does nothing without
 * an open source connection and closes it when done.
 */
using System;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

using Microsoft.Win32;

using Bentley.Exceptions;
using Bentley.Platform;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Standards;

using Bentley.Collections;

using Bentley.Diagnostics;

using Bentley.ManagedDgnFileIO;

using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;

using Bentley.ECSystem;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.ECSystem.Extensibility;

using Bentley.ECExchange;
using Bentley.ECSystem.Logging;

using Bentley.Internal.MicroStation.ECIntegration;

using Bentley.ECAttach.Common;

using Bentley.Logging;

namespace Bentley.ECAttach.ECFileIO
{
    /// <summary>
    /// Each instance serves one plugin and one file mask. The public or private flag set in the
    /// constructor decides which persistence and connection services handle the source repository.
    /// </summary>
    public class ECPluginFileIO : IReadOnlyFileIO
    {
        /// <summary>
        /// Used both as the cursor batch size passed to OpenCursor and as the divisor when
        /// estimating how many blocks the progress bar should expect.
        /// </summary>
        private static int INSTANCE_PROCESSING_CHUNK_SIZE = 100;

        //-----------------------------------------------------------------------------------
        // Member data
        //-----------------------------------------------------------------------------------
        static private ILogger s_logger = LoggerManager.CreateLogger("ECAttachAddIn.ECPluginFileIO");
        /// <summary>
        /// Static, so it is shared by every instance. It is set for the duration of PopulateCache
        /// and cleared in its finally block, so a nested call from any instance returns at once.
        /// </summary>
        static private bool s_populatingCache = false;

        /// <summary>
        /// Name of the custom attribute read from each domain class to find a "SpatialRef" value.
        /// </summary>
        static private string FEATUREDEFN_CUSTATTR_CLASS = "FeatureDefinition";

        /// <summary>
        /// Null when the plugin name was not found among the public services, which is what makes
        /// the instance private.
        /// </summary>
        private ECPluginIdentifier m_pluginIdentifier;
        private bool m_isPrivate;
        private string m_pluginName;

        private string m_description;
        private string m_fileExtension;
        private int m_format;

        /// <summary>
        /// Counts "Committing data" progress events during one exchange and is reset to zero before
        /// each run.
        /// </summary>
        private int m_numberOfInstanceBlocksProcessed;
        /// <summary>
        /// Held only while PopulateCache runs and set back to null in its finally block, so
        /// progress events outside that window report nothing.
        /// </summary>
        private UpdateLoadProgressDelegate m_updateProgress;
        /// <summary>
        /// Estimated block total for the current exchange. Zero turns progress reporting off in the
        /// event handler.
        /// </summary>
        private int m_totalInstanceBlocksToBeProcessed;

        /// <summary>
        /// Opened by OpenFile and closed and nulled by PopulateCache. It must be closed with
        /// RepConnService, the same service that opened it.
        /// </summary>
        private RepositoryConnection m_sourceConnection;
        private RepositoryConnectionInfo m_sourceReposConnInfo;
        /// <summary>
        /// The single non-standard, non-supplemental schema of the source connection, found in
        /// OpenFile.
        /// </summary>
        private IECSchema m_schema;

        //-----------------------------------------------------------------------------------
        // Public Method and properties
        //-----------------------------------------------------------------------------------
        public ECPluginIdentifier PluginIdentifier
        {
            get { return m_pluginIdentifier; }
            set { m_pluginIdentifier = value; }
        }

        public bool IsPrivate
        {
            get { return m_isPrivate; }
        }

        private static ECSession UstnECSession
        {
            get
            {
                return ConfigurationInitializer.Session;
            }
        }

        /// <summary>
        /// Private instances use the configured private persistence service, and the others use the
        /// factory's default. RepConnService below makes the same choice, so source schemas and
        /// connections come from matching services.
        /// </summary>
        private EC.Persistence.PersistenceService PersistService
        {
            get
            {
                if (m_isPrivate)
                    return Bentley.ECAttach.Common.ECAttachConfig.PrivatePersistenceService;

                return EC.Persistence.PersistenceServiceFactory.GetService();
            }
        }

        private RepositoryConnectionService RepConnService
        {
            get
            {
                if (m_isPrivate)
                    return Bentley.ECAttach.Common.ECAttachConfig.PrivateRepConnService;

                return RepositoryConnectionServiceFactory.GetService();
            }
        }

        /// <summary>
        /// Passing null for the plugin sets the format to -1 and leaves the name, identifier,
        /// description and extension null.
        /// </summary>
        public ECPluginFileIO()
            : this(null, null)
        {
        }

        /// <summary>
        /// servicedType is only read when registeredPlugin is not null.
        /// </summary>
        public ECPluginFileIO(ECAttachConfig.RegisteredPlugin registeredPlugin, ECAttachConfig.ServicedFileType servicedType)
        {
            if (null == registeredPlugin)
            {
                m_format = -1;
                return;
            }

            m_pluginName = registeredPlugin.PluginName;
            // Looked up by name in the public services of the shared session. Failure leaves null
            // here instead of throwing.
            m_pluginIdentifier = DataExchangeUtility.FindECPluginIdByNameInPublicServices(UstnECSession, this.PluginName);

            // Private means the plugin name was not resolved in the public session.
            // m_pluginIdentifier is then null, and OpenFile looks the plugin up in the private
            // services.
            m_isPrivate = (null == m_pluginIdentifier);

            m_description = servicedType.FileOpenDescription;
            // A file mask such as "*.shp" works as an extension, because Path.GetExtension returns
            // ".shp" for it.
            this.FileExtension = servicedType.FileOpenFilemask;
            m_format = servicedType.DgnFileIORegistrationNumber;
        }

        public string PluginName
        {
            get { return m_pluginName; }
            set { m_pluginName = value; }
        }

        public string FileDescription
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public int Format
        {
            get { return m_format; }
            set { m_format = value; }
        }

        public string FileExtension
        {
            get { return m_fileExtension; }
            set { m_fileExtension = value; }
        }

        /// <summary>
        /// Returns false when the file name holds invalid path characters or when that check
        /// throws, for example on a null name. Otherwise it compares the lower-cased extensions, so
        /// "Roads.SHP" matches the mask "*.shp" because both give ".shp".
        /// </summary>
        internal static bool FileExtensionMatches(IFileInfo fileInfo, string fileExtension)
        {
            try
            {
                char[] invalidPathChars = System.IO.Path.GetInvalidPathChars();
                if (fileInfo.FileName.IndexOfAny(invalidPathChars) >= 0)
                    return false;
            }
            catch (Exception)
            {
                s_logger.debug("FileExtensionMatches() threw an exception on: (" + fileInfo.FileName + ")");
                return false;
            }

            string fileExt = Path.GetExtension(fileInfo.FileName).ToLower();
            string existingExt = Path.GetExtension(fileExtension).ToLower();
            return (fileExt == existingExt);
        }

        /// <summary>
        /// Returns true when a source connection for this file is open afterward. That can be a
        /// connection that was already open to the same location, or a new one after any other
        /// connection has been closed. Every failure, including a thrown exception, yields false.
        /// </summary>
        private bool OpenFile(IFileInfo fileInfo)
        {
            String connectInfo = fileInfo.FileName;

            s_logger.trace("Entered OpenFile for file: " + connectInfo);

            if (!FileExtensionMatches(fileInfo, FileExtension))
                return false;

            if (!File.Exists(connectInfo))
                return false;

            // A shapefile only counts as present when files with the same base name and the .dbf
            // and .shx extensions sit in the same folder. For example, roads.shp needs roads.dbf
            // and roads.shx beside it.
            if (FileExtension.EndsWith("shp"))
            {
                string filepath = Path.GetDirectoryName(connectInfo);
                string filenamewoext = Path.GetFileNameWithoutExtension(connectInfo);
                if (!File.Exists(Path.Combine(filepath, filenamewoext + ".dbf")))
                {
                    s_logger.warning("Missing companion .dbf file for : " + connectInfo);
                    return false;
                }
                if (!File.Exists(Path.Combine(filepath, filenamewoext + ".shx")))
                {
                    s_logger.warning("Missing companion .shx file for : " + connectInfo);
                    return false;
                }
            }

            s_logger.debug("Openfile: file passed extension and existence checks.");

            // This branch only writes a log entry and changes nothing else.
            if (fileInfo.FileName.EndsWith(".fsr"))
                s_logger.debug("Executing special case logic for fsr source.");

            // Check if already connected to this file before opening - if we are 
            // connected to this file, just ignore this request and return
            try
            {
                if (null != m_sourceConnection)
                {
                    // Exact string comparison, so the same file reached through a differently
                    // spelled path counts as a new file and reopens the connection.
                    if (fileInfo.FileName == m_sourceConnection.RepositoryIdentifier.Location)
                    {
                        return true;
                    }

                    s_logger.debug("Closing existing connection to: "+m_sourceConnection.RepositoryIdentifier.Location);
                    this.RepConnService.Close(m_sourceConnection);
                    m_sourceConnection = null;
                }

                // A public instance uses the identifier resolved in the constructor. A private one
                // searches the private services by name on every open.
                string pluginId = (m_pluginIdentifier ?? DataExchangeUtility.FindECPluginIdByNameInPrivateServices(this.PluginName)).ECPluginID;
                m_sourceReposConnInfo = BuildRepositoryConnectionInfo(pluginId, fileInfo.FileName, "ECAttach Source", "ECRepository to be reference file attached", null, false);

                s_logger.info("Opening connection to source repository - file name = " + fileInfo.FileName);
                // Opened as a source, so it goes through RepConnService and gets the
                // ExtensionsFilter parameter added in ConnectToRepository.
                m_sourceConnection = ConnectToRepository(UstnECSession, m_sourceReposConnInfo, null, true);
                // Throws when zero or more than one candidate schema remains. The catch below
                // turns that into false, but m_sourceConnection stays set.
                m_schema = this.GetSchemaForConnection(m_sourceConnection);

                if (null != m_schema)
                    s_logger.debug("Saved off a reference to the source schema: "+m_schema.FullName);

            }
            catch (Exception ex)
            {
                s_logger.error(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Drops standard schemas and any schema that carries supplemental metadata. Exactly one
        /// schema must remain. For example, a connection with two standard schemas and one domain
        /// schema yields the domain schema, while one with two domain schemas throws.
        /// </summary>
        public IECSchema GetSchemaForConnection(RepositoryConnection connection)
        {
            IList<IECSchema> connectionSchemas = this.PersistService.GetConnectionSchemas(connection);

            IList<IECSchema> filteredList = new List<IECSchema>();
            foreach (IECSchema connectionSchema in connectionSchemas)
            {
                if (StandardSchemas.IsStandardSchema(connectionSchema.Name))
                    continue;

                SupplementalSchemaMetaData metadata;
                if (SupplementalSchemaMetaData.TryGetFromSchema(connectionSchema, out metadata))
                    continue;

                filteredList.Add(connectionSchema);
            }

            if (filteredList.Count == 0)
                throw ThrowingPolicy.Apply(new ECObjectsException.SchemaNotFound(LocalizedStrings.SchemaNotFoundForRepository));
            if (filteredList.Count > 1)
                throw ThrowingPolicy.Apply(new ECObjectsException.SchemaNotFound(LocalizedStrings.MultiSchemaRepositoriesNotSupported));
            
            return filteredList[0];
        }

        /// <summary>
        /// Succeeds only when OpenFile succeeds. The connection it opens stays open for a later
        /// PopulateCache call, and version 1.0 with no thumbnail is then written to fileInfo.
        /// </summary>
        public bool ValidateFile(IFileInfo fileInfo)
        {
            s_logger.trace("Entered ValidateFile for file " + fileInfo.FileName);

            if (!OpenFile(fileInfo))
            {
                s_logger.debug("...the file type is not handled by this addIn.");
                return false;
            }

            s_logger.debug("...matches our handled file type.");

            fileInfo.MajorVersion = 1;
            fileInfo.MinorVersion = 0;
            fileInfo.Thumbnail = null;

            return true;
        }

        /// <summary>
        /// Copies the open source repository into the DGN target given by dgnCache or modelRef. Any
        /// exception is logged and rethrown, but the finally block always closes both connections,
        /// clears the re-entrancy flag and reports and clears the global timers.
        /// </summary>
        public void PopulateCache(IntPtr dgnCache, IntPtr modelRef, IFileInfo fileInfo, IntPtr populateCacheContext, CacheSections sections, UpdateLoadProgressDelegate updateProgress, string symbologyTemplate, double fileTime)
        {
            // If the m_sourceConnection is not initialized yet, there is nothing to do here, we will return
            if (null == m_sourceConnection)
                return;

            s_logger.trace("Entered PopulateCache for file " + fileInfo.FileName);

            if (s_populatingCache)
            {
                s_logger.debug("Bailing out of PopulateCache to avoid re-entrancy");
                return;
            }

            // Set only after the null and re-entrancy checks, so an early return never leaves the
            // flag stuck at true.
            s_populatingCache = true;
            m_updateProgress = updateProgress;

            RepositoryConnection targetConnection = null;
            RepositoryConnectionInfo targetReposConnInfo;
            try
            {
                s_logger.debug("Constructing ECQuery for ECExchange engine");
                // Null when no schema was kept or the schema has no domain classes. That is turned
                // into a SchemaNotFound exception.
                ECQuery query = ConstructECQueryForSourceRepository();
                if (null == query)
                    throw ThrowingPolicy.Apply(new ECObjectsException.SchemaNotFound(LocalizedStrings.CannotConstructECQueryToBuildRefFileAttachment));

                s_logger.info("Opening connection to target repository for ECExchange engine");
                bool targetIsDgnECPlugin;
                // No work file name is passed, so the target is the DGN cache when that pointer is
                // non-zero, otherwise the model. With both pointers zero, the target info and
                // connection are null.
                GetTargetParametersForExchange(out targetReposConnInfo, out targetConnection, out targetIsDgnECPlugin, modelRef, dgnCache, null);
                if (null != targetConnection)
                {
                    s_logger.debug("Importing source schema into target repository prior to invoking ECExchange engine");
                    try
                    {
                        // A failed schema import is only logged, and the exchange still runs.
                        DataExchangeUtility.ImportSchemas(PersistService, EC.Persistence.PersistenceServiceFactory.GetService(), m_sourceConnection, targetConnection);
                    }
                    catch (Exception ex2)
                    {
                        s_logger.error(ex2.Message);
                    }

                    // Levels, symbology, spatial reference and elevation properties are only
                    // prepared for a DGN plugin target. Each helper quietly does nothing when the
                    // source has no OGR session.
                    if (targetIsDgnECPlugin)
                    {
                        IList<IECClass> domainClasses = m_schema.GetDomainClasses();
                        EnforceSymbologyConstraints(m_sourceConnection, populateCacheContext, domainClasses, symbologyTemplate);
                        this.ApplySpatialReference(populateCacheContext, domainClasses);

                        CheckForUserDefinedElevationPropertiesToUseForZValues(m_sourceConnection);
                    }

                    targetConnection.ExtendedDataValueSetter["LastModifiedTimeForElements"] = fileTime;
                }

                s_logger.debug("Creating ECExchange definition");
                // When there is no target, the `as` cast gives a null target connection info to
                // the definition.
                Definition definition = new Definition(PluginName + " ECRepository Ref File Attachment Data Conversion", m_schema.FullName, m_sourceReposConnInfo, targetReposConnInfo as CreatableRepositoryConnectionInfo);
                
                s_logger.debug("Constructing ECXQuery wrapper for our ECQuery.");
                Query queryDefinition = new Query("QueryToAttachAnECRepositoryToDgn", "Query to pull data out of an ECRepository and store the result stream in an FSR", query);
                
                s_logger.debug("Adding ECXQuery to ECXDefinition.");
                definition.Queries.Add(queryDefinition);

                this.RunECExchange(definition, m_sourceConnection, targetConnection);
            }
            catch (Exception ex)
            {
                s_logger.error(ex.Message);
                throw;
            }
            finally
            {
                // The source is closed through RepConnService and the target through the public
                // factory service. This matches how ConnectToRepository opened each one. Nulling
                // the source means a second PopulateCache call does nothing until OpenFile runs
                // again.
                this.RepConnService.Close(m_sourceConnection);
                m_sourceConnection = null;
                RepositoryConnectionServiceFactory.GetService().Close(targetConnection);
                s_populatingCache = false;
                m_updateProgress = null;

                string columnHeader = NamedTimer.ColumnHeaderNumberOfTimings;
                TimerManager.Global.AddColumnHeaders(columnHeader);
                TimerManager.ReportCallback reportCallback = new TimerManager.ReportCallback(TimerReporter);
                TimerManager.Global.ReportAll(reportCallback);
                TimerManager.Global.Clear();
            }
        }

        /// <summary>
        /// Uses the SpatialRef value of the first class, in list order, whose FeatureDefinition
        /// attribute has one and for which CreateSpatialReference succeeds, then stops. A failed
        /// creation is logged and the next class is tried. An exception is swallowed silently and
        /// also moves on to the next class.
        /// </summary>
        private void ApplySpatialReference(IntPtr populateCacheContext, IList<IECClass> classList)
        {
            foreach (IECClass ecClass in classList)
            {
                try
                {
                    IECInstance instance = ecClass.GetCustomAttributes(FEATUREDEFN_CUSTATTR_CLASS);
                    if (null == instance)
                        continue;

                    IECPropertyValue propValue = instance.GetPropertyValue("SpatialRef");
                    if (null == propValue)
                        continue;

                    string errorMessage = string.Empty;
                    if (!Bentley.ManagedDgnFileIO.ManagedDgnFileIO.CreateSpatialReference(populateCacheContext, propValue.StringValue, ref errorMessage))
                    {
                        s_logger.error(errorMessage);
                        continue;
                    }

                    break;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reads MS_ELEVPROP_AS_Z at level 2000 as a '|'-separated list and gives the names to the
        /// OGR session as a dictionary mapping each name to itself. For example, "ELEV|Z" becomes
        /// {ELEV→ELEV, Z→Z}.
        /// </summary>
        private void CheckForUserDefinedElevationPropertiesToUseForZValues(RepositoryConnection sourceConnection)
        {
            global::Bentley.OgrSession.OgrSession ogrSession = global::Bentley.OgrSession.OgrSessionRegistry.Instance.GetSession(sourceConnection);
            if (null == ogrSession)
                return;

            string dgnVariable = "MS_ELEVPROP_AS_Z";
            const int cfgVarLevel = 2000;

            string listOfPropertyNames = Bentley.ManagedDgnFileIO.ManagedDgnFileIO.GetConfigVariableValue(dgnVariable, cfgVarLevel);
            if (string.IsNullOrEmpty(listOfPropertyNames))
                return;

            const char delimiter = '|';

            // Split keeps empty entries, so "A||B" gives an empty name. A repeated name makes
            // Dictionary.Add throw, and that exception leaves PopulateCache.
            string[] propertyNameArray = listOfPropertyNames.Split(new char[] { delimiter });
            if (0 == propertyNameArray.Length)
                return;

            Dictionary<string, string> elevationPropertyNames = new Dictionary<string, string>();
            foreach (string propertyName in propertyNameArray)
            {
                elevationPropertyNames.Add(propertyName, propertyName);
            }

            ogrSession.ElevationPropertyNames = elevationPropertyNames;
        }

        /// <summary>
        /// For each class, it maps the class name to the symbology template when one is given. It
        /// also stores fixed color, weight and style values, and creates a level named after the
        /// class. The level id is added to that class's settings only when creation succeeds. The
        /// template map is always assigned, even when empty. The settings map is assigned only when
        /// the class list is non-empty.
        /// </summary>
        private unsafe void EnforceSymbologyConstraints(RepositoryConnection sourceConnection, IntPtr populateCacheContext, IList<IECClass> classList, string symbologyTemplate)
        {
            global::Bentley.OgrSession.OgrSession ogrSession = global::Bentley.OgrSession.OgrSessionRegistry.Instance.GetSession(sourceConnection);
            if (null == ogrSession)
                return;

            Dictionary<string, string> symbologyTemplateMappings = new Dictionary<string, string>();
            Dictionary<string, Dictionary<string, uint>> symbologySettingsDict = new Dictionary<string, Dictionary<string, uint>>();

            string MS_LINECOLOR_PROP = "color";
            string MS_LINEWEIGHT_PROP = "weight";
            string MS_LINESTYLE_PROP = "style";
            foreach (IECClass ecClass in classList)
            {
                // Level symbology - enforce the symbology template if specified
                if (null != symbologyTemplate)
                {
                    symbologyTemplateMappings.Add(ecClass.Name, symbologyTemplate);
                }

                Dictionary<string, uint> symbologySettings = new Dictionary<string, uint>();
                uint colorNumber = 0xffffffff;
                uint lineWeight = 0xffffffff;
                uint lineStyle = 0x7fffffff;
                symbologySettings.Add(MS_LINECOLOR_PROP, colorNumber);
                symbologySettings.Add(MS_LINEWEIGHT_PROP, lineWeight);
                symbologySettings.Add(MS_LINESTYLE_PROP, lineStyle);

                uint levelID = 0;
                // Taking the address of the local levelID is why the method is unsafe. CreateLevel
                // writes the new level's id through that pointer.
                bool result = Bentley.ManagedDgnFileIO.ManagedDgnFileIO.CreateLevel(&levelID, populateCacheContext, symbologyTemplate, ecClass.Name);
                if (result)
                {
                    symbologySettings.Add("levelId", levelID);
                }
                symbologySettingsDict.Add(ecClass.Name, symbologySettings);
            }

            ogrSession.SymbolizationTemplateNames = symbologyTemplateMappings;
            if (symbologySettingsDict.Count > 0)
                ogrSession.SymbologySettings = symbologySettingsDict;
        }

        /// <summary>
        /// Chooses the target in a fixed order: a work DGN file name first, then the cache pointer,
        /// then the model pointer. If none is given, the info is null and the DGN-plugin flag is
        /// false. For a pointer target, the location text and the extended parameter share one
        /// name, and the parameter carries the raw pointer.
        /// </summary>
        private void GetTargetParametersForExchange(out RepositoryConnectionInfo targetReposConnInfo, out RepositoryConnection targetConn, out bool targetIsDgnECPlugin, IntPtr dgnModel, IntPtr dgnCache, string workDgnFileName)
        {
            targetConn = null;
            targetIsDgnECPlugin = true;
            IExtendedParameters targetExtendedParameters = null;

            if (workDgnFileName != null)
                targetReposConnInfo = BuildRepositoryConnectionInfo("Bentley.DGNECPlugin", workDgnFileName + ":: ", "WorkDgn as Target", "<WorkDgnName>::DEFAULT_MODEL to be populated", null, true);
            else if (dgnCache != IntPtr.Zero)
            {
                targetReposConnInfo = BuildRepositoryConnectionInfo("Bentley.DGNECPlugin", "DgnCacheP_as_IntPtr", "DgnCache as Target", "DgnCache to be populated", null, true);
                const string paramName = "DgnCacheP_as_IntPtr";
                targetExtendedParameters = ExtendedParameters.Create(paramName, dgnCache);
            }
            else if (dgnModel != IntPtr.Zero)
            {
                targetReposConnInfo = BuildRepositoryConnectionInfo("Bentley.DGNECPlugin", "DgnModelRefP_as_IntPtr", "DgnModel as Target", "DgnModel to be populated", null, true);
                const string paramName = "DgnModelRefP_as_IntPtr";
                targetExtendedParameters = ExtendedParameters.Create(paramName, dgnModel);
            }
            else
            {
                targetReposConnInfo = null;
                targetIsDgnECPlugin = false;
            }

            // Connected as a non-source, so the public connection service is used even for private
            // instances.
            if (null != targetReposConnInfo)
                targetConn = ConnectToRepository(UstnECSession, targetReposConnInfo, targetExtendedParameters, false);
        }

        /// <summary>
        /// Selects every property of every domain class of the kept schema in one query. Returns
        /// null instead of throwing when there is no schema or no domain class.
        /// </summary>
        private ECQuery ConstructECQueryForSourceRepository()
        {
            if (null == m_schema)
                return null;

            IECClass[] domainClasses = m_schema.GetDomainClasses();
            if (null == domainClasses || 0 == domainClasses.Length)
                return null;

            ECQuery query = new ECQuery(domainClasses);
            query.SelectClause.SelectAllProperties = true;

            return query;
        }

        //-----------------------------------------------------------------------------------
        // Private Method and properties
        //-----------------------------------------------------------------------------------
        private void RunECExchange(Definition definition, RepositoryConnection sourceConnection, RepositoryConnection targetConnection)
        {
            // Builds and runs the engine for each root query of the definition. Each cursor is
            // opened with INSTANCE_PROCESSING_CHUNK_SIZE and executed until it reports no more
            // batches, then closed to log the committed count.
            Engine exchange = null;
            IExtendedParameters extendedParameters = null;

            // Get the source schema context so that ECQuery can be deserialized
            extendedParameters = ExtendedParameters.Create();
            NamedValueAccessor<QueryDeserializationSchemaContext, object>.SetIn(extendedParameters, PersistService.GetSchemaContext(sourceConnection));

            // Set up an appropriate ECExchange engine depending on whether it is a copy or an import
            if (sourceConnection != null && targetConnection != null)
            {
                // PopulateCache can pass a null target, and then the engine is built from the
                // definition alone.
                exchange = new Engine(sourceConnection, targetConnection, definition);
            }
            else
            {
                exchange = new Engine(definition);
            }

            // Computed before the handler is attached and the counter is reset, so the first
            // progress event already has a total to divide by.
            m_totalInstanceBlocksToBeProcessed = GetTotalInstancesToBeProcessed(definition, sourceConnection);

            exchange.ExchangeProgress += exchange_ExchangeProgress;
            m_numberOfInstanceBlocksProcessed = 0;

            s_logger.trace("Invoking ECExchange engine");
            // The engine would otherwise use its own services for the source, which could not
            // reach a plugin found only in the private services.
            if (IsPrivate)
            {
                exchange.SourcePersistenceService = PersistService;
                exchange.SourceRepositoryConnectionService = RepConnService;
            }

            exchange.Initialize();
            foreach (var rootQuery in definition.Queries.GetRootQueries())
            {
                // A false return means the query has no first batch, so that root query is skipped
                // without closing a cursor.
                bool more = exchange.OpenCursor(rootQuery.GetECQuery(extendedParameters), INSTANCE_PROCESSING_CHUNK_SIZE);
                if (!more)
                    continue;

                uint totalCommittedInstances = 0;
                do
                {
                    // The following call executes the query and saves/exports the instances to the target in batches of size ChunkSize
                    // The ExecuteCursor function will return 'false' on the last batch of instances
                    // Engine.ExchangeProgress will be invoked for each batch, use it to track the progress.
                    more = exchange.ExecuteCursor();
                } while (more);

                // This call will close the current cursor and will return an estimate of the total instance committed.
                totalCommittedInstances = exchange.CloseCursor();

                s_logger.info("Total committed instances: " + totalCommittedInstances.ToString(CultureInfo.InvariantCulture));
            }
            exchange.Uninitialize();

            s_logger.trace("ECExchange engine has completed and returned control");
        }

        private static void TimerReporter(string reportString)
        {
            s_logger.debug(reportString);
        }

        /// <summary>
        /// Estimates progress blocks from the OGR query engine's row count. Returns 0 when the
        /// source has no OGR session, which disables progress reporting. For example, 250 rows with
        /// a chunk size of 100 give 2 blocks, plus 1 for the remainder of 50, so 3, doubled to 6.
        /// </summary>
        private int GetTotalInstancesToBeProcessed(Definition definition, RepositoryConnection sourceConnection)
        {
            global::Bentley.OgrSession.OgrSession ogrSession = global::Bentley.OgrSession.OgrSessionRegistry.Instance.GetSession(sourceConnection);
            if (null == ogrSession)
                return 0;

            int totalInstanceBlocks = 0;
            foreach (Query xQuery in definition.Queries)
            {
                ECQuery ecQuery = xQuery.GetECQuery(sourceConnection);
                global::Bentley.OgrSession.QueryEngine queryEngine = new global::Bentley.OgrSession.QueryEngine(ecQuery, ogrSession, false);

                totalInstanceBlocks = queryEngine.Count / INSTANCE_PROCESSING_CHUNK_SIZE;
                if (queryEngine.Count % INSTANCE_PROCESSING_CHUNK_SIZE > 0)
                    totalInstanceBlocks++;

                if (INSTANCE_PROCESSING_CHUNK_SIZE > 1)
                    totalInstanceBlocks *= 2;   // We have to process all instances twice so that we can properly attribute elements to relationships
            }
            return totalInstanceBlocks;
        }

        /// <summary>
        /// Counts only "Committing data" events and reports the count over the estimated total.
        /// With a total of 6, the third event reports 0.5. The count can go above the estimate,
        /// which then gives values above 1.
        /// </summary>
        void exchange_ExchangeProgress(Engine sender, ExchangeProgressEventArgs args)
        {
            if (args.Operation != "Committing data")
                return;

            if (m_totalInstanceBlocksToBeProcessed == 0)
                return;

            ++m_numberOfInstanceBlocksProcessed;
            if (null == m_updateProgress)
                return;

            m_updateProgress(((double)m_numberOfInstanceBlocksProcessed) / m_totalInstanceBlocksToBeProcessed);
        }

        /// <summary>
        /// Throws when providerId or location is null. A creatable info is marked to be created
        /// during the exchange and carries the location as a property, and the target builder
        /// relies on this.
        /// </summary>
        private RepositoryConnectionInfo BuildRepositoryConnectionInfo(string providerId, string location, string displayLabel, string description, string imageMoniker, bool isCreatable)
        {
            if (providerId == null || location == null)
                throw ThrowingPolicy.Apply(new Exception(LocalizedStrings.ProviderIdAndLocationRequiredForExchange));

            RepositoryIdentifier repositoryIdentifier = new RepositoryIdentifier(providerId, location, displayLabel, description, imageMoniker);

            ConnectionInfo connectionInfo = GetConnectionInfoForRepository(repositoryIdentifier);

            if (isCreatable)
            {
                RepositoryCreationInfo creationInfo = new RepositoryCreationInfo();
                creationInfo.CreateOnExchange = true;
                creationInfo.Properties.Add("Location", location);    // Base Creatable InstanceReader implementation looks for a "Location" property

                return new CreatableRepositoryConnectionInfo(repositoryIdentifier, connectionInfo, creationInfo);
            }
            else
                return new RepositoryConnectionInfo(repositoryIdentifier, connectionInfo);
        }

        /// <summary>
        /// The repository identifier is not read, and the returned info always has an empty field
        /// array.
        /// </summary>
        private ConnectionInfo GetConnectionInfoForRepository(RepositoryIdentifier repositoryIdentifier)
        {
            //If we ever want more sophisticated Connection Information here is the place to work on.
            List<ConnectionFieldInfo> fieldInfos = new List<ConnectionFieldInfo>();

            ConnectionInfo connectionInfo = new ConnectionInfo();
            connectionInfo.Fields = fieldInfos.ToArray();
            return connectionInfo;
        }

        /// <summary>
        /// Adds an ExtensionsFilter parameter naming the DGN ECX attributes extension. When the
        /// caller passes parameters, that object is modified in place. Sources open through
        /// RepConnService (private or public), and targets always open through the public factory
        /// service.
        /// </summary>
        private RepositoryConnection ConnectToRepository(ECSession ecSession, RepositoryConnectionInfo reposConnInfo, IExtendedParameters extendedParameters, bool isSource)
        {
            String pluginID = reposConnInfo.RepositoryIdentifier.ECPluginID;
            String location = reposConnInfo.RepositoryIdentifier.Location;
            ConnectionInfo connectInfo = reposConnInfo.ConnectionInfo;

            string[] extensionsToFilter = new string[] { "Bentley.DGNECPlugin.ECXAttributesExtension" };
            if (null == extendedParameters)
                extendedParameters = ExtendedParameters.Create("ExtensionsFilter", extensionsToFilter);
            else
                extendedParameters.Add("ExtensionsFilter", extensionsToFilter);

            if (isSource)
                return RepConnService.Open(ecSession, pluginID, location, connectInfo, extendedParameters);

            return RepositoryConnectionServiceFactory.GetService().Open(ecSession, pluginID, location, connectInfo, extendedParameters);
        }
    }
}

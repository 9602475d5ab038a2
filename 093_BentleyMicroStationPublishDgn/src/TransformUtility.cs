using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Bentley.Internal.MicroStation.Interop;
using global::PublishDgn.Interfaces.Transformation;
using MicroStationDGN = Bentley.Interop.MicroStationDGN;

using Bentley.MicroStation;
using Bentley.EC.Persistence;
using Session = Bentley.Internal.MicroStation.Session;
using Bentley.MicroStation.InteropServices;
using Bentley.Ustn;

using Bentley.ECObjects;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Standards;
using Bentley.ECObjects.XML;
using Bentley.ECSystem;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Session;
using Bentley.EC.Controls;
using Bentley.DGNECPlugin;

using Bentley.Collections;


namespace Bentley.MicroStation.PublishDgn
    {
    /// <summary>
    /// A collection of helper methods to facilitate xml transformations
    /// </summary>
    public partial class TransformUtility
    {
        /// <summary>
        /// Cached connection shared by every caller; it is reused until
        /// CloseRepositoryConnectionAndSession closes it and resets it to null, or replaced
        /// whenever a merge-schema transform is active.
        /// </summary>
        public static RepositoryConnection s_currentECConnection = null;

        /// <summary>
        /// Gets the schemas that are handled by registered Persistence Strategies.
        /// Only gets schemas that do not have the 'MergedSchemaInfo' attribute.
        /// </summary>
        /// <param name="settingsManager">SettingsManager that contains the settings for current transformation.</param>
        /// <returns>A list of schemas that are handled by registered Persistence Strategies.</returns>
        public unsafe static List<IECSchema> GetSchemasHandledByRegisteredStrategies(SettingsManager settingsManager)
            {
            var handledSchemas = new List<IECSchema>();
            // Raw native model pointer; it is only passed on to the connection helper and never
            // dereferenced here.
            var currentDgnModelRefP = Session.Instance.GetActiveDgnModelRef();

    		// If the current EC Connection isn't valid, get a new connection.
            if (null == s_currentECConnection || (settingsManager.CurrentTransformSettings.UsingMergeSchemaTransform == true))
                {
                IExtendedParameters extendedParameters = null;
                s_currentECConnection = TransformUtility.GetRepositoryConnection(currentDgnModelRefP, ref extendedParameters);
                // A null connection ends the method early with an empty list; in that case the
                // merged schema is not added either, even when merging is on.
                if (null == s_currentECConnection) // This will typically happen with DGN v8 files
                    {
                    return handledSchemas;
                    }
                }

            // Get the persistence Strategies.
            ICollection<PersistenceStrategy>  persistenceStrategies = TransformUtility.GetAllPersistenceStrategies(s_currentECConnection);

            if (null != persistenceStrategies)
                {
                foreach (PersistenceStrategy persistenceStrategy in persistenceStrategies)
                    {
                    // Get the schemas from each persistence strategy.
    				if (null != persistenceStrategy)
    					{
    					// One schema can be handled by more than one strategy, so this list may
    					// hold duplicates; GetAllHandledAndReferencedSchemas later collapses them
    					// by full name.
    					foreach (var schema in persistenceStrategy.SchemasBeingHandled)
    						{
    						if (settingsManager.CurrentTransformSettings.UsingMergeSchemaTransform == false)  // if we are not schema merging then add the standard list
    							{
    							handledSchemas.Add(schema);
    							}
    						else // we are Schema Merging, so skip schemas that were already merged
    							{
    							// While merging, schemas carrying complete MergedSchemaInfo are
    							// skipped because their content is already inside the merged
    							// schema added below.
    							if(TransformUtility.ContainsMergedSchemaInfoAttribute(schema) == false) // we only want the non-merged EC information
    								{
    								handledSchemas.Add(schema);
    								}
    							}
						 	}
        				}
                    }
                }
            // add the merged schema to to list
            if(settingsManager.CurrentTransformSettings.UsingMergeSchemaTransform == true)
                {
                // Appended last, after the filtered strategy schemas; if MergedSchema is null, a
                // null entry ends up in the list.
                handledSchemas.Add(settingsManager.CurrentTransformSettings.MergedSchema);
                }

            return handledSchemas;
            }

        /// <summary>
        /// Gets a RepositoryConnection based on the the dgnModelRefP and connection options that are passed in.
        /// </summary>
        /// <param name="dgnModelRefP">DgnModefRef for the dgn file that you are connectting to.</param>
        /// <param name="connectionOptions">Connection options that will be used to connect to the file.</param>
        /// <param name="extendedParameters">Extended parameters that will be updated to mirror the extended parameters that were used to create the connection.</param>
        /// <returns>A repository connection with the specified extended parameters.</returns>
        public unsafe static RepositoryConnection GetRepositoryConnection(Bentley.Ustn.DgnModelRef* dgnModelRefP, DgnECConnectionOptions connectionOptions, ref IExtendedParameters extendedParameters)
            {
            // The connection info object is read from the options, so a null options object is
            // rejected before any session is created.
            if(null == connectionOptions)
                throw new System.ArgumentNullException();

            ECSession session = SessionManager.CreateSession();
            RepositoryConnectionService connectionService = RepositoryConnectionServiceFactory.GetService();

            // Add the DgnModelRef to the extended parameters passed in if it is not already present.
            if(null == extendedParameters)
                extendedParameters = ExtendedParameters.Create();

            string dgnModelRefParameterKey = DgnECPersistence.ConnectionExtendedParameterKey_DgnModelRefP_as_IntPtr;
            System.IntPtr pConnectionLocation = (System.IntPtr)dgnModelRefP;

            // An existing model pointer entry is kept as is, so a caller-supplied pointer wins
            // over dgnModelRefP.
            if (extendedParameters.ContainsKey(dgnModelRefParameterKey) == false)
                extendedParameters.Add(dgnModelRefParameterKey, pConnectionLocation);

            // The file type is read through the native pointer, so dgnModelRefP must point to a
            // live model with a loaded file.
            if(dgnModelRefP->ei.dgnFile->GetFileBuffer()->FileType == MSFileType.DgnFileType_ECDb)
                {
                // This hack ensures that the embedded ecxattributes extension will not load on an ECDb file.
                // This is necessary because we don't update the string used for filename in extended parameters
                // when we change the main dgn model.
                String[] extensionsFilter = new String[1];
                extensionsFilter[0] = "Bentley.DGNECPlugin.ECXAttributesExtension";

                // Add, not indexer assignment, so passing in parameters that already hold
                // "ExtensionsFilter" for an ECDb file may throw.
                extendedParameters.Add("ExtensionsFilter", extensionsFilter);
                }

            string connectionLocation = DgnECPersistence.ConnectionLocation_DgnModelRefP_as_IntPtr;

            RepositoryConnection connection = connectionService.Open(session, DgnECPersistence.PluginID, connectionLocation, connectionOptions.ConnectionInfoObject, extendedParameters);
            return connection;
            }

        /// <summary>
        /// Gets a RepositoryConnection based on the the dgnModelRefP that is passed in.
        /// </summary>
        /// <param name="dgnModelRefP">DgnModefRef for the dgn file that you are connectting to.</param>
        /// <param name="currentExtendedParameters">Extended parameters that will be updated to mirror the extended parameters that were used to create the connection.</param>
        /// <returns>A repository connection with the default connection options.</returns>
        unsafe private static RepositoryConnection GetRepositoryConnection(Bentley.Ustn.DgnModelRef* dgnModelRefP, ref IExtendedParameters currentExtendedParameters)
            {
            // Default options give a read-only connection scoped to the single model, with no
            // reference models included.
            DgnECConnectionOptions connectionOptions = new DgnECConnectionOptions();
            connectionOptions.ReferenceModelScope = ReferenceModelScopeOptions.None;
            connectionOptions.AllowEditing = false;

            RepositoryConnection connection = GetRepositoryConnection(dgnModelRefP, connectionOptions, ref currentExtendedParameters);
    
            return connection;
            }

        /// <summary>
        /// Gets the minimum 'cache until' date that can be set based on the current time.
        /// </summary>
        /// <returns>The earliest DateTime that can be used as the 'cache until' date.</returns>
        public static DateTime GetMinExpiryTime()
            {
            // Midnight at the start of tomorrow in local time; for example, any time on the 5th
            // gives 00:00 on the 6th.
            return (DateTime.Now.Date).AddDays(1.0);
            }
    
        /// <summary>
        /// Determines whether or not a schema contains the 'MergedSchemaInfo' attribute applied to it.
        /// </summary>
        /// <param name="ecSchema">IECSchema to check for the 'MergedSchemaInfo' attribute.</param>
        /// <returns>Returns true if the attribute is present, false otherwise.</returns>
        public static bool ContainsMergedSchemaInfoAttribute(IECSchema ecSchema)
            {
            bool retVal = false;
            // Schemas without the attribute return false straight away.
            IECInstance MergedSchemaInfo = ecSchema.GetCustomAttributes("MergedSchemaInfo");
            
            if (null != MergedSchemaInfo)
                {
                // Hack to fix the Revit schema that will be in the published file, 
                // regardless of whether adjust schema extraction was used
                if (ecSchema.FullName != "Bentley_Revit_Schema.01.00")
                    {
                    String MergedSchemaName = MergedSchemaInfo.GetPropertyValue("MergedSchemaName").StringValue;
                    Int32 MergedSchemaMajorVersion = MergedSchemaInfo.GetPropertyValue("MergedSchemaMajorVersion").IntValue;
                    Int32 MergedSchemaMinorVersion = MergedSchemaInfo.GetPropertyValue("MergedSchemaMinorVersion").IntValue;
                    String MergedSchemaNamespacePrefix = MergedSchemaInfo.GetPropertyValue("MergedSchemaNamespacePrefix").StringValue;

                    // All four values must be set: a non-empty name, both versions other than -1,
                    // and a non-null prefix. A partly filled attribute counts as not merged.
                    if ((false == String.IsNullOrEmpty(MergedSchemaName)) &&
                        (-1 != MergedSchemaMajorVersion) &&
                        (-1 != MergedSchemaMinorVersion) &&
                        (null != MergedSchemaNamespacePrefix))
                        {
                        retVal = true;
                        }
                    }
                }

            return retVal;
            }

        /// <summary>
        /// Gets all of the persistence strategies registered on the given repository connection.
        /// </summary>
        /// <returns>Persisitence strategies registered on the repository connection.</returns>
        public static ICollection<PersistenceStrategy> GetAllPersistenceStrategies(RepositoryConnection repositoryConnection)
            {
            ICollection<PersistenceStrategy> strategies = new List<PersistenceStrategy>();
            // Assumes the connection is a DGN repository connection; null entries are dropped so
            // callers can iterate without null checks.
            ICollection<PersistenceStrategy> registeredStrategies = Bentley.DGNECPlugin.Utils.GetDgnRepositoryConnection(repositoryConnection).RegisteredStrategies;
            if (null != registeredStrategies)
                {
                foreach (PersistenceStrategy registeredStrategy in registeredStrategies)
                    {
                    if (null != registeredStrategy)
                        {
                        strategies.Add(registeredStrategy);
                        }
                    }
                }

            return strategies;
            }

        /// <summary>
        /// Name of the configuration variable that names the workflow helper: an assembly-qualified type name.
        /// </summary>
        public const string WorkflowHelperConfigVar = "PUBLISHDGN_WORKFLOWHELPER";

        /// <summary>
        /// Creates the workflow helper the configuration names; null (transformations are not available) when none
        /// is named or it cannot be loaded.
        /// </summary>
        public static IWorkFlowHelperInterface CreateWorkflowHelperInstance()
            {
            string typeName = MdlConfigVar.GetExpandedConfigVar(WorkflowHelperConfigVar);
            if (string.IsNullOrEmpty(typeName))
                return null;
            Type helperType = Type.GetType(typeName, false);
            if (null == helperType || !typeof(IWorkFlowHelperInterface).IsAssignableFrom(helperType))
                return null;
            return (IWorkFlowHelperInterface)Activator.CreateInstance(helperType);
            }

        /// <summary>
        /// The folder publish settings and schemas are kept in (created when missing).
        /// </summary>
        public static string GetPublishSettingsPath()
            {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PublishDgn");
            Directory.CreateDirectory(path);
            return path;
            }

        public static void CloseRepositoryConnectionAndSession()
            {
            if (null != s_currentECConnection)
                {
                // The session is captured first because the connection is closed and cleared
                // before the session is closed.
                ECSession session = s_currentECConnection.Session;
                RepositoryConnectionServiceFactory.GetService().Close(s_currentECConnection, null);
                // An empty using block simply disposes the connection if it implements
                // IDisposable.
                using (s_currentECConnection as IDisposable)
                    {
                    }
                s_currentECConnection = null;
                SessionManager.CloseSession(session);
                }
            }

        /// <summary>
        /// Returns the handled and referenced schemas.
        /// </summary>
        public static List<IECSchema> GetAllHandledAndReferencedSchemas(List<IECSchema> handledSchemas)
            {
            // Use a Dictionary for the handled and referenced schemas so that it automatically removes schemas with duplicate full names
            Dictionary<string, IECSchema> allSchemas = new Dictionary<string, IECSchema>();
            // Duplicates in the input are skipped by full name; the first schema seen with a given
            // name is kept.
            foreach (var schema in handledSchemas)
                {
                // Consider the possiblity that this schema is not already contained in the list, but is referenced by a contained schema
                // In this case, we should recursively add all references for the schema as well
                if (!allSchemas.ContainsKey(schema.FullName))
                    AddSchemaAndReferences(schema, allSchemas); // Add this schema and it's references to allSchemas
                }

            // Now find any supplemental sources for schemas that already exist in allSchemas
            List<IECSchema> handledAndReferencedSchemas = new List<IECSchema>();
            foreach (var schema in allSchemas.Values)
                handledAndReferencedSchemas.Add(schema);
            
            // Only schemas already collected are scanned for supplementals; any supplemental
            // schema reached from them is added to the dictionary but is not scanned in turn.
            AddSupplementalSchemasAndReferences(handledAndReferencedSchemas, allSchemas);
            
            // Copy all collected schemas into the returned list
            List<IECSchema> newHandledReferencedSchemaList = new List<IECSchema>();
            // The order follows dictionary enumeration, which is not a guaranteed order, so
            // callers should not rely on it.
            foreach (IECSchema ecSchema in allSchemas.Values)
                newHandledReferencedSchemaList.Add(ecSchema);

            return newHandledReferencedSchemaList;
            }

        /// <summary>
        /// recursive method to add any referenced schemas to a dictionary of schemas
        /// </summary>
        static private void AddSchemaAndReferences(IECSchema schema, Dictionary<string, IECSchema> _allSchemas)
            {
            // Don't add standard schemas (bsca, dwg, dgngp) here.
            // There can be unintended consequences (e.g. "PresentationRule" class hierarchies) and this should be called in conjunction 
            // with other schemas that are not schema-specific, and therefore will not have supplemental information to rectify the issue.
            if (StandardSchemas.IsStandardSchema(schema.Name))
                return;

            // References are added before the schema itself, so a dependency is placed ahead of
            // its dependents when enumeration follows insertion order.
            IECSchema[] referenceSchemas = schema.GetReferencedSchemas();
            // A schema with a null reference array is never added at all, not even itself; only a
            // non-null (possibly empty) array lets it through.
            if (null != referenceSchemas)
                {
                // No visited check runs before recursing, so a cycle in references would recurse
                // without end. Shared references are walked again, but the ContainsKey check keeps
                // them unique.
                for (int i = 0; i < referenceSchemas.Length; i++)
                    {
                    IECSchema refSchema = referenceSchemas[i];
                    // Don't add standard schemas (bsca, dwg, dgngp) here.
                    // There can be unintended consequences (e.g. "PresentationRule" class hierarchies) and this should be called in conjunction 
                    // with other schemas that are not schema-specific, and therefore will not have supplemental information to rectify the issue.
                    if (!StandardSchemas.IsStandardSchema(refSchema.Name))
                        AddSchemaAndReferences(refSchema, _allSchemas);
                    }

                // Now add the schema - regardless of whether or not there are any references
                if (!_allSchemas.ContainsKey(schema.FullName))
                    {
                    _allSchemas.Add(schema.FullName, schema);
                    }
                }
            }

        private static void AddSupplementalSchemasAndReferences(List<IECSchema> sourceSchemasList, Dictionary<string, IECSchema> _allSchemas)
            {
            // Now find any supplemental sources for schemas that already exist in allSchemas
            foreach (IECSchema thisSchema in sourceSchemasList)
                {
                SupplementalSchemaInfo supplementalInfo = thisSchema.SupplementalInformation;

                if (null != supplementalInfo)
                    {
                    string[] supplementalSchemaNames = supplementalInfo.SupplementalSchemaNames;

                    // Assumes SupplementalSchemaNames is non-null whenever supplemental info
                    // exists.
                    for (int i = 0; i < supplementalSchemaNames.Length; i++)
                        {
                        string fullName = supplementalSchemaNames[i];
                        if (!_allSchemas.ContainsKey(fullName))
                            {
                            // Exact match on full name; a schema that cannot be located is
                            // silently left out.
                            IECSchema supplementalSchema = Bentley.ECObjects.ECObjects.LocateSchema(fullName, SchemaMatchType.Exact, null, null);
                            if (null != supplementalSchema)
                                AddSchemaAndReferences(supplementalSchema, _allSchemas);
                            }
                        }
                    }
                }
            }

        }
    }

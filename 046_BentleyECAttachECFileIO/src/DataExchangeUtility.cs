using System;
using System.Collections.Generic;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Operations;
using Bentley.ECExchange;
using Bentley.ECObjects.Schema;
using Bentley.ECSystem;
using Bentley.Exceptions;
using Bentley.ECObjects.Standards;
using Bentley.Collections;
using Bentley.ManagedDgnFileIO;
using Bentley.ECSystem.Repository;
using Bentley.ECAttach.Common;
using Bentley.ECSystem.Session;
using Bentley.ECSystem.Extensibility;


namespace Bentley.ECAttach.ECFileIO
    {
    /// <summary>
    /// File format specific utitlity class for data exchange.
    /// </summary>
    public class DataExchangeUtility
        {

        private const char PROVIDER_CLASSNAME_BEGIN_DELIMETER = '[';
        private const char PROVIDER_CLASSNAME_END_DELIMETER = ']';

        /// <summary>
        /// Gets PersistenceService.
        /// </summary>
        private static PersistenceService PersistService
            {
            get
                {
                return PersistenceServiceFactory.GetService();
                }
            }

        /// <summary>
        /// Gets RepositoryConnectionService.
        /// </summary>
        private static RepositoryConnectionService RepConnService
            {
            get
                {
                return RepositoryConnectionServiceFactory.GetService();
                }
            }

        /// <summary>
        /// Copies the source's schemas that the target lacks. Primary schemas are imported first,
        /// then their units or custom supplemental schemas if the target policy allows. A failure
        /// partway leaves the earlier imports in place.
        /// </summary>
        public static void ImportSchemas(PersistenceService sourcePersistenceService, PersistenceService targetPersistenceService, Bentley.ECSystem.Repository.RepositoryConnection sourceRepositoryConnection, Bentley.ECSystem.Repository.RepositoryConnection targetRepositoryConnection)
            {
            IList<IECSchema> schemasToCopy = sourcePersistenceService.GetConnectionSchemas(sourceRepositoryConnection, false);

            // An empty source is an error rather than a no-op.
            if (schemasToCopy.Count < 1)
                {
                throw ThrowingPolicy.Apply(new Bentley.EC.Persistence.Operations.SchemaNotSupportedException(LocalizedStrings.SourceDoesntContainAnySchemas));
                }

            PersistenceServicePolicy targetPolicy = targetPersistenceService.GetRepositoryConnectionPolicy(targetRepositoryConnection, null);
            // Checked before any import, so an unsupported target fails without any schema being
            // written.
            if (!targetPolicy.SchemaImport.Supported)
                {
                throw ThrowingPolicy.Apply(new Bentley.EC.Persistence.Operations.SchemaNotSupportedException(LocalizedStrings.TargetDoesntSupportSchemaImport));
                }

            // Preload existing target schemas. 
            Dictionary<string, IECSchema> existingTargetSchemas = new Dictionary<string, IECSchema>();
            // Loaded with the flag set to true, unlike the source list; this map drives the
            // name-collision check below.
            foreach (IECSchema targetSchema in targetPersistenceService.GetConnectionSchemas(targetRepositoryConnection, true))
                {
                existingTargetSchemas.Add(targetSchema.Name, targetSchema);
                }

            // Find schemas that don't already exist and place them in the master file.
            Dictionary<string, IECSchema> masterFileReadySchemas = new Dictionary<string, IECSchema>();
            foreach (IECSchema schema in schemasToCopy)
                {
                // Don't import standard schemas, or schemas that we don't need to worry about (e.g. schemas associated with other file types)
                SupplementalSchemaMetaData primarySchemaInfo;
                // Supplemental schemas are skipped in this pass and handled in the second pass
                // below, once their primary schema is known to have been imported.
                if (StandardSchemas.IsStandardSchema(schema.Name) || SupplementalSchemaMetaData.TryGetFromSchema(schema, out primarySchemaInfo))
                    continue;

                // See if the target already supports this schema; if it does not, it needs to be imported.
                string supportsSchemaEcPluginId = targetPersistenceService.SupportsSchema(targetRepositoryConnection, targetRepositoryConnection.RepositoryIdentifier.ECPluginID, schema.Name, schema.VersionMajor, schema.VersionMinor, SchemaMatchType.Latest);
                // An empty plug-in id means no schema with this name and a compatible version is
                // available in the target, so it must be imported.
                if (string.IsNullOrEmpty(supportsSchemaEcPluginId))
                    {
                    // the target of the import does not have this schema.

                    // Check to see if we already have a schema by this name... but does NOT have the same attributes as the one being imported.
                    // That case shouldn't really be practical in the first place, but we shouldn't try to import a schema with the same name in 
                    // that case... because it will almost certainly fail.
                    IECSchema alreadyExistingSchema;
                    // Reaching here with a same-named target schema means its version did not
                    // match; importing over it would collide, so this is reported as a mismatch
                    // instead.
                    if (existingTargetSchemas.TryGetValue(schema.Name, out alreadyExistingSchema))
                        {
                        throw ThrowingPolicy.Apply(new RepositorySchemaMismatchException(string.Format(System.Globalization.CultureInfo.InvariantCulture, LocalizedStrings.TargetContainsSchema0WhichIsNotCompatibleWithSourceSchema1, alreadyExistingSchema.FullName, schema.FullName)));
                        }

                    // In those cases where we have multiple schemas that are in the same master file... use the file schema that is already in the
                    // master file. 
                    IECSchema schemaToImport = schema;
                    // A copy already held in the master design file takes precedence over the
                    // source copy, so schemas sharing one master file stay consistent.
                    IECSchema fileSchema = ManagedDgnFileIO.ManagedDgnFileIO.GetExistingSchemaFromMasterFile(schema);
                    if (fileSchema != null)
                        {
                        schemaToImport = fileSchema;
                        }


                    targetPersistenceService.ImportSchema(targetRepositoryConnection, targetRepositoryConnection.RepositoryIdentifier.ECPluginID, schemaToImport, null);
                    // Keyed by the imported schema's name; a second schema with the same name
                    // would throw here, after the first import has already happened.
                    masterFileReadySchemas.Add(schemaToImport.Name, schemaToImport);
                    }
                }

            // Check to see if the persistence provider supports supplemental schemas.
            if (targetPolicy.SupportsSupplementedSchemas.Supported)
                {
                // Possibility exists that we've got units schemas (and possibly other supplemental data schemas) to update.
                foreach (IECSchema schema in schemasToCopy)
                    {
                    SupplementalSchemaMetaData suppInfo;
                    // Only supplementals whose primary schema was imported in the first pass are
                    // considered; supplementals of primaries the target already had are left
                    // alone.
                    if (SupplementalSchemaMetaData.TryGetFromSchema(schema, out suppInfo) && masterFileReadySchemas.ContainsKey(suppInfo.PrimarySchemaName))
                        {
                        // Only import the schema if it's a supplemental schema purpose that needs to be imported.
                        if (suppInfo.SupplementalSchemaPurpose == SupplementalSchemaMetaData.StandardPurpose.Units)
                            {
                            if (!targetPolicy.SupportsSupplementedSchemas.ImportsSupplementalSchemasForUnits)
                                continue;
                            }
                        else
                            {
                            if (!targetPolicy.SupportsSupplementedSchemas.ImportsSupplementalSchemasForCustomPurposes)
                                continue;
                            }

                        // Same master-file preference as for primary schemas.
                        IECSchema schemaToImport = schema;
                        IECSchema fileSchema = ManagedDgnFileIO.ManagedDgnFileIO.GetExistingSchemaFromMasterFile(schemaToImport);
                        if (fileSchema != null)
                            {
                            schemaToImport = fileSchema;
                            }

                        targetPersistenceService.ImportSchema(targetRepositoryConnection, targetRepositoryConnection.RepositoryIdentifier.ECPluginID, schemaToImport, null);
                        }
                    }
                }
            }



        /// <summary>
        /// Returns null when nothing matches; callers must check.
        /// </summary>
        private static ECPluginIdentifier FindECPluginIdByName(RepositoryConnectionService repService, ECSession session, string pluginName)
            {
            // A missing service yields null, the same result as no match.
            if (repService == null) { return null; }

            ICollection<ECPluginIdentifier> coll = repService.GetECPluginIdentifierCollection(session);
            foreach (ECPluginIdentifier ecPluginId in coll)
                {
                // Substring match, not equality: the first identifier containing the name wins, so
                // a short name can match an unintended plug-in. Collection order decides among
                // several matches.
                if (ecPluginId.ECPluginID.Contains(pluginName))
                    { return ecPluginId; }
                }
            return null;
            }

        /// <summary>
        /// Accepts a public ECSession and a currently supported plugin name and returns an ECPluginIdentifier.
        /// </summary>
        public static ECPluginIdentifier FindECPluginIdByNameInPublicServices(ECSession session, string pluginName)
            {
            RepositoryConnectionService service = RepositoryConnectionServiceFactory.GetService();
            return FindECPluginIdByName(service, session, pluginName);
            }

        /// <summary>
        /// Accepts a currently supported plugin name and returns an ECPluginIdentifier.
        /// </summary>
        public static ECPluginIdentifier FindECPluginIdByNameInPrivateServices(string pluginName)
            {
            RepositoryConnectionService service = ECAttachConfig.PrivateRepConnService;
            // The private service is queried without a session.
            return FindECPluginIdByName(service, null, pluginName);            
            }

        }
    }

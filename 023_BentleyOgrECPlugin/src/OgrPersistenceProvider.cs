/*
 * Exposes OGR-backed repositories to the EC persistence layer by resolving the OgrSession
 * registered for each RepositoryConnection and delegating to it. A connection without a registered
 * session gets null back from the query and schema methods rather than an exception. Queries are
 * answered by a session QueryEngine wrapped in QueryResults. Each connection's schema is built
 * once from the session's mapping and cached in a static dictionary. GetSchema reads that cache
 * only after calling GetLocalSchemaNames, which is what fills it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Bentley.Collections;

using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.Query;
using Bentley.ECObjects.Serialization;

using Bentley.ECSystem;
using Bentley.ECSystem.Repository;
using Bentley.ECSystem.Operations;
using Bentley.ECSystem.Extensibility;

using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.EC.Plugin;
using Bentley.Exceptions;

using Bentley.OgrCommon;
using Bentley.OgrUtility;
using Bentley.OgrSession;
using Bentley.OgrECMapping;

namespace Bentley.OgrECPlugin
    {
    [ECExtension]
    public class OgrPersistenceProvider : PersistenceProvider
        {
        /// <summary>
        /// Lazily created shared instance handed out by GetInstance; the public constructor still
        /// lets callers create separate instances, and all of them share the static schema cache
        /// below.
        /// </summary>
        private static OgrPersistenceProvider s_instance = null;
        /// <summary>
        /// Static cache of one built schema per connection, shared by every instance;
        /// GetLocalSchemaNames adds entries and GetSchema reads them.
        /// </summary>
        private static Dictionary<RepositoryConnection, IECSchema> m_connectionSchemaDictionary = new Dictionary<RepositoryConnection, IECSchema>();
        private ECPluginIdentifier m_ecpluginIdentifier;
        //==========================================================================================
        public OgrPersistenceProvider()
            {
            }
        //==========================================================================================
        public static OgrPersistenceProvider GetInstance()
            {
            // The instance is created on the first call only, and every later call returns that
            // same object.
            if (null == s_instance)
                {
                s_instance = new OgrPersistenceProvider();
                }
            return s_instance;
            }
        //==========================================================================================
        internal PersistenceServicePolicy BuildProviderPolicy(ICollection<string> policyAssertions)
            {
            // Starts from an enforced policy with no assertions set and turns on only the three
            // recognised names; unknown names are ignored and duplicates just set the same
            // assertion again, so {"Selectable", "Other"} yields a policy with only Selectable
            // enabled.
            PersistenceServicePolicy policy = new PersistenceServicePolicy(ECPolicyEnforcement.Enforce);

            foreach (string assertion in policyAssertions)
                {
                if (PersistenceServicePolicy.PolicyAssertionNames.Selectable == assertion)
                    {
                    policy.Selectable = new PolicyAssertion(true);
                    }
                else if (PersistenceServicePolicy.PolicyAssertionNames.SupportsMultipleSearchClasses == assertion)
                    {
                    policy.SupportsMultipleSearchClasses = new PolicyAssertion(true);
                    }
                else if (PersistenceServicePolicy.PolicyAssertionNames.DoNotAllowInsertOrUpdateOperation == assertion)
                    {
                    policy.DoNotAllowInsertOrUpdateOperation = new PolicyAssertion(true);
                    }
                }

            return policy;
            }
        //==========================================================================================
        // abstracts
        //==========================================================================================
        public override QueryResults ExecuteQuery
(
RepositoryConnection connection,
ECQuery query,
int pageSize,
LoadModifiers loadModifiers,
IExtendedParameters extendedParameters
)
            {
            // perform a task-based query and return a set of results.
            if (null == connection)
                {
                throw ThrowingPolicy.Apply(new System.ArgumentNullException("connection"));
                }
            if (null == query)
                {
                throw ThrowingPolicy.Apply(new System.ArgumentNullException("query"));
                }

            // A connection with no registered session is treated as having nothing to query, so
            // null is returned instead of an empty result set.
            OgrSession.OgrSession ogrSession = OgrRepositoryConnectionProvider.OGRSessionRegistry.GetSession(connection);
            if (null == ogrSession)
                {
                return null;
                }

            // The session's flag decides whether the engine loads every matching instance when it
            // is constructed; its Count becomes the total that QueryResults pages over in pageSize
            // steps, with the engine passed in as the source.
            OgrSession.QueryEngine engine = new OgrSession.QueryEngine(query, ogrSession, ogrSession.FetchAllInstancesUponConstructionOfQueryEngines);
            QueryResults queryResults = new QueryResults(connection, engine.Count, pageSize, engine, query);

            return queryResults;
            }
        //==========================================================================================
        public override string[] GetLocalSchemaNames(RepositoryConnection connection)
            {
            if (null == connection)
                {
                throw ThrowingPolicy.Apply(new System.ArgumentNullException("connection"));
                }

            // The session check comes before the file check, so an unregistered connection yields
            // null even when its file exists.
            OgrSession.OgrSession ogrSession = OgrRepositoryConnectionProvider.OGRSessionRegistry.GetSession(connection);
            if (null == ogrSession)
                {
                return null;
                }

            // A repository whose location is not an existing file yields null; when the connection
            // has no RepositoryIdentifier the file check is skipped and the schema is still built.
            if ((null != connection.RepositoryIdentifier) &&
                (!System.IO.File.Exists(connection.RepositoryIdentifier.Location)))
                {
                return null;
                }

            List<string> schemaNames = new List<string>();

	        IECSchema ecSchema = null;
	        // The schema is built with BuildSchema(false) only on the first request for a
	        // connection and reused afterwards; TryGetValue leaves ecSchema null on a miss, which
	        // guards the Add against a duplicate key.
	        m_connectionSchemaDictionary.TryGetValue(connection, out ecSchema);
	        if (null == ecSchema)
                {
		        ecSchema = ogrSession.OgrECMapping.BuildSchema(false);
		        m_connectionSchemaDictionary.Add(connection, ecSchema);
	            }
	        // The returned array always holds exactly one name, the cached schema's full name.
	        schemaNames.Add(ecSchema.FullName);

            String[] schemas = schemaNames.ToArray();
            return schemas;
            }
        //==========================================================================================
        public override IECSchema GetSchema(RepositoryConnection connection, string schemaFullName)
            {
            IECSchema schema = null;

            OgrSession.OgrSession ogrSession = OgrRepositoryConnectionProvider.OGRSessionRegistry.GetSession(connection);
            if (null == ogrSession)
                {
                return null;
                }

            // This call also populates the schema cache for the connection, so the dictionary
            // lookup below finds an entry whenever a name list comes back.
            string[] localSchemaNames = GetLocalSchemaNames(connection);
            if (null == localSchemaNames)
                {
                return null;
                }
            // Matching is an exact string comparison; with local names ["A.01.00"], a request for
            // "A.01.01" gives i = -1 and the method falls through to return null.
            int i = Array.IndexOf(localSchemaNames, schemaFullName);
            if (i != -1)
                {
                m_connectionSchemaDictionary.TryGetValue(connection, out schema);
                if (null != schema)
                    {
                    // Guards against a cached schema whose full name differs from the requested
                    // one; a match returns the cached object itself rather than building a new
                    // one.
                    if (schemaFullName != schema.FullName)
                        {
                        throw ThrowingPolicy.Apply(new System.Exception("Can not get the schema " + schemaFullName));
                        }
                    else
                        {
                        return schema;
                        }
                    }
                }

            return null;
            }
        //==========================================================================================
        public override void CommitChangeSet
(
RepositoryConnection connection,
ChangeSet changeSet,
string comments,
WriteModifiers writeModifiers,
IList<ECOperation> preCommitSequence,
IList<ECOperation> postCommitSequence,
BatchExecutionController<IECInstance> batchExecutionController,
IExtendedParameters extendedParameters
)
            {
            }
        //==========================================================================================
        public override void ExecuteOperations
(
RepositoryConnection connection,
PageableContainer<IECInstance> container,
string comments,
IList<ECOperation> operationSequence,
LoadModifiers loadModifiers,
WriteModifiers writeModifiers,
BatchExecutionController<IECInstance> batchExecutionController,
IExtendedParameters extendedParameters
)
            {
            }
        //==========================================================================================
        public override void ExecuteOperations
(
RepositoryConnection connection,
ECQuery query,
string comments,
IList<ECOperation> operationSequence,
LoadModifiers loadModifiers,
WriteModifiers writeModifiers,
BatchExecutionController<IECInstance> batchExecutionController,
IExtendedParameters extendedParameters
)
            {
            }
        //==========================================================================================
        public override ECPluginIdentifier GetECPluginIdentifier(Bentley.ECSystem.Session.ECSession session)
            {
            // A new identifier is created on every call, and the session argument plays no part in
            // it.
            return new ECPluginIdentifier("Bentley.OgrECPlugin", "OGR ECPlugin");
            }
        //==========================================================================================
        public override void GetProviderPolicy(PersistenceServicePolicy policy, ICollection<string> policyAssertions, IExtendedParameters extendedParameters)
            {
            // The requested assertion names are first turned into this provider's own policy, and
            // only the assertions it recognises are set there.
            PersistenceServicePolicy providerPolicy = BuildProviderPolicy(policyAssertions);
            // The caller's policy object is updated in place with the provider's opt-in
            // assertions; nothing is returned.
            policy.AcquireOptInPolicyAssertions(providerPolicy);
            }
        }
    }

namespace Bentley.DGNECPlugin
    {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using Bentley.EC.Persistence;
    using Bentley.EC.Persistence.Query;
    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.Schema;
    using Bentley.ECObjects.XML;
    using Bentley.ECPlugin.Common;
    using Bentley.ECSystem.Extensibility;
    using Bentley.ECSystem.Repository;
    using Bentley.Internal.MicroStation;
    using Bentley.Internal.MicroStation.Elements;

    /// <summary>
    /// Serves the DGN repositories (plug-in DgnECPersistence.PluginID): opens a model of the open
    /// design file and answers queries with the instances its models and their elements hold.
    /// </summary>
    [ECExtension]
    public class DgnECPersistenceProvider : PersistenceProvider
        {
        public override string ECPluginId
            {
            get { return DgnECPersistence.PluginID; }
            }

        /// <summary>
        /// The location is "file::model" (an empty file: the open one; an empty model: the active
        /// one), the active model, or ConnectionLocation_DgnModelRefP_as_IntPtr with the model
        /// reference in the extended parameters.
        /// </summary>
        public override void OpenConnection (RepositoryConnection connection)
            {
            string location = connection.RepositoryIdentifier.Location ?? string.Empty;
            ModelReference model;
            if (location == DgnECPersistence.ConnectionLocation_DgnModelRefP_as_IntPtr || location == DgnECPersistence.ConnectionLocation_DgnCacheP_as_IntPtr)
                {
                // A cache pointer names its model by the model's handle, as a model reference does.
                string key = location == DgnECPersistence.ConnectionLocation_DgnCacheP_as_IntPtr ? DgnECPersistence.ConnectionExtendedParameterKey_DgnCacheP_as_IntPtr : DgnECPersistence.ConnectionExtendedParameterKey_DgnModelRefP_as_IntPtr;
                object modelRefP = null;
                if (null != connection.ExtendedParameters && connection.ExtendedParameters.ContainsKey (key))
                    modelRefP = connection.ExtendedParameters[key];
                model = modelRefP is IntPtr ? ModelReference.FromHandle ((IntPtr) modelRefP) : null;
                if (null == model)
                    throw new ArgumentException ("No model reference in the extended parameter " + key);
                }
            else
                {
                string filePath, modelName;
                ECRepositoryConnectionHelper.ParseLocation (location, out filePath, out modelName);
                string openFile = Session.Instance.GetMasterFileName ();
                if (!string.IsNullOrEmpty (filePath) && !string.Equals (Path.GetFullPath (filePath), string.IsNullOrEmpty (openFile) ? null : Path.GetFullPath (openFile), StringComparison.OrdinalIgnoreCase))
                    throw new ArgumentException ("The design file is not open: " + filePath);
                model = string.IsNullOrEmpty (modelName) ? ModelReference.Active : FindModel (ModelReference.Active, modelName);
                if (null == model)
                    throw new ArgumentException ("No model " + modelName + " in the design file");
                }
            // The label names what the connection opened, as the location does: "file::model".
            connection.DisplayLabel = Path.GetFileName (Session.Instance.GetMasterFileName () ?? string.Empty) + "::" + model.Name;
            new DgnRepositoryConnection (connection, model);
            }

        private static ModelReference FindModel (ModelReference model, string name)
            {
            if (model.Name == name)
                return model;
            foreach (ModelReference reference in model.References)
                {
                ModelReference found = FindModel (reference, name);
                if (null != found)
                    return found;
                }
            return null;
            }

        public override void CloseConnection (RepositoryConnection connection)
            {
            DgnRepositoryConnection dgnConnection = Utils.GetDgnRepositoryConnection (connection);
            if (null != dgnConnection)
                dgnConnection.Close ();
            }

        public override IList<IECSchema> GetSchemas (RepositoryConnection connection)
            {
            return OpenConnectionOf (connection).GetSchemas ();
            }

        /// <summary>
        /// The instances of the query's classes that meet its criteria, at most MaxResults of them; with
        /// paging on they are loaded again by id as they are handed out.
        /// </summary>
        public override QueryResults ExecuteQuery (RepositoryConnection connection, ECQuery query, int pageSize, LoadModifiers loadModifiers, IExtendedParameters extendedParameters)
            {
            DgnRepositoryConnection dgnConnection = OpenConnectionOf (connection);
            CheckCriteria (query.WhereClause);
            Dictionary<string, IECInstance> found = new Dictionary<string, IECInstance> ();
            foreach (IECInstance instance in dgnConnection.GetInstances (new SearchClassFilter (query), loadModifiers))
                {
                if (query.MaxResults >= 0 && found.Count >= query.MaxResults)
                    break;
                if (!MeetsCriteria (query.WhereClause, instance))
                    continue;
                string key = string.IsNullOrEmpty (instance.InstanceId) ? "#" + found.Count : instance.InstanceId;
                if (!found.ContainsKey (key))
                    found.Add (key, instance);
                }
            QueryResultsDataSupplier supplier = new QueryResultsDataSupplier (connection, found, LoadSelectedRelatedInstances, LoadInstances, dgnConnection, loadModifiers, query.SelectClause, pageSize, extendedParameters);
            return new QueryResults (connection, supplier, query);
            }

        /// <summary>
        /// Refuses the criteria the repository does not evaluate: it takes those its callers send, a
        /// property's value greater than a value and instance ids in a set, joined by AND.
        /// </summary>
        private static void CheckCriteria (WhereCriteria criteria)
            {
            for (int i = 0; i < criteria.Count; i++)
                {
                PropertyExpression comparison = criteria[i] as PropertyExpression;
                ECInstanceIdExpression ids = criteria[i] as ECInstanceIdExpression;
                if ((i > 0 && LogicalOperator._AND_ != criteria.GetLogicalOperatorBefore (i))
                    || !((null != comparison && RelationalOperator.GT == comparison.Operator) || (null != ids && RelationalOperator.IN == ids.Operator)))
                    throw new NotSupportedException ("The DGN repository does not evaluate the query criterion " + criteria[i].GetType ().Name);
                }
            }

        /// <summary>
        /// Whether the instance meets every criterion; a null value meets no comparison.
        /// </summary>
        private static bool MeetsCriteria (WhereCriteria criteria, IECInstance instance)
            {
            for (int i = 0; i < criteria.Count; i++)
                {
                PropertyExpression comparison = criteria[i] as PropertyExpression;
                IECPropertyValue value = null == comparison ? null : instance.GetPropertyValue (comparison.LeftSideProperty.Name);
                if (null == comparison ? Array.IndexOf (((ECInstanceIdExpression) criteria[i]).InstanceIdSet, instance.InstanceId) < 0
                    : null == value || value.IsNull || ((IComparable) value.NativeValue).CompareTo (Convert.ChangeType (comparison.RightSide, value.NativeValue.GetType (), CultureInfo.InvariantCulture)) <= 0)
                    return false;
                }
            return true;
            }

        /// <summary>
        /// The repository takes schemas (kept in the design file) and their unit supplements.
        /// </summary>
        public override void GetProviderPolicy (PersistenceServicePolicy policy, ICollection<string> policyAssertions, IExtendedParameters extendedParameters)
            {
            if (null == policyAssertions || policyAssertions.Contains (PersistenceServicePolicy.PolicyAssertionNames.SchemaImport))
                policy.SchemaImport = new SchemaImportPolicyAssertion (true);
            if (null == policyAssertions || policyAssertions.Contains (PersistenceServicePolicy.PolicyAssertionNames.SupportsSupplementedSchemas))
                policy.SupportsSupplementedSchemas = new SupportsSupplementedSchemasPolicyAssertion (true, true, false);
            }

        /// <summary>
        /// Keeps the schema in the design file of the connection's model.
        /// </summary>
        public override void ImportSchema (RepositoryConnection connection, IECSchema schema, IExtendedParameters extendedParameters)
            {
            Bentley.ECXAttributes.ECXAttributes.ImportSchema (OpenConnectionOf (connection).Model.Handle, schema, false);
            }

        /// <summary>
        /// Stores each new instance as an element of the connection's model: its geometry from the
        /// instance's well-known-text value, on the level named after its class, the instance kept
        /// on the element; an instance of an element's id is written on that element. Other changed
        /// or deleted instances are refused.
        /// </summary>
        public override void CommitChangeSet (RepositoryConnection connection, ChangeSet changeSet, string comments, WriteModifiers writeModifiers, IList<Bentley.ECSystem.Operations.ECOperation> preCommitSequence, IList<Bentley.ECSystem.Operations.ECOperation> postCommitSequence, Bentley.ECSystem.BatchExecutionController<IECInstance> batchExecutionController, IExtendedParameters extendedParameters)
            {
            ModelReference model = OpenConnectionOf (connection).Model;
            foreach (IECInstance instance in changeSet)
                {
                // An instance whose id names an element of the connection (an element's partial id) is kept on
                // that element, new or changed.
                IntPtr modelRefP;
                ulong elementId;
                string localKey;
                if (ChangeSetElementState.Deleted != changeSet.GetState (instance) && ChangeSetElementState.Unchanged != changeSet.GetState (instance)
                    && DgnECPersistence.TryGetElementInfo (connection, instance.InstanceId, out modelRefP, out elementId, out localKey))
                    {
                    Bentley.ECXAttributes.ECXAttributes.WriteInstance (Element.FromElementId ((long) elementId), instance);
                    continue;
                    }
                if (ChangeSetElementState.New != changeSet.GetState (instance))
                    throw new NotSupportedException ("Only new instances are stored as elements");
                Element element = ElementGeometry.CreateElement (model, instance);
                Level level = model.FindLevel (instance.ClassDefinition.Name);
                if (null != level)
                    element.LevelID = level.Number;
                Bentley.ECXAttributes.ECXAttributes.WriteInstance (element, instance);
                }
            }

        private static DgnRepositoryConnection OpenConnectionOf (RepositoryConnection connection)
            {
            DgnRepositoryConnection dgnConnection = Utils.GetDgnRepositoryConnection (connection);
            if (null == dgnConnection)
                throw new InvalidOperationException ("The connection is not open");
            return dgnConnection;
            }

        /// <summary>
        /// Loads the instances of the ids again: from their element, else from the models.
        /// </summary>
        private static void LoadInstances (object evaluator, string[] instanceIds, IList<IECInstance> results)
            {
            DgnRepositoryConnection dgnConnection = (DgnRepositoryConnection) evaluator;
            foreach (string instanceId in instanceIds)
                {
                IntPtr modelRefP;
                ulong elementId;
                string localKey;
                IEnumerable<IECInstance> candidates;
                if (DgnECPersistence.TryGetElementInfo (dgnConnection.ECConnection, instanceId, out modelRefP, out elementId, out localKey))
                    candidates = dgnConnection.GetElementInstances (Element.FromElementId ((long) elementId), null, LoadModifiers.None);
                else
                    candidates = dgnConnection.GetInstances (null, LoadModifiers.None);
                foreach (IECInstance candidate in candidates)
                    if (candidate.InstanceId == instanceId)
                        {
                        results.Add (candidate);
                        break;
                        }
                }
            }

        /// <summary>
        /// Adds the related instances the select clause asks for to the instance's relationships and
        /// to the results' instances.
        /// </summary>
        private static void LoadSelectedRelatedInstances (RepositoryConnection connection, IECInstance instance, SelectCriteria selectClause, LoadModifiers loadModifiers, Dictionary<string, IECInstance> instancesDictionary, object evaluator, IExtendedParameters extendedParameters)
            {
            Element element = instance.ReferenceObject as Element;
            if (null == selectClause || null == element)
                return;
            DgnRepositoryConnection dgnConnection = (DgnRepositoryConnection) evaluator;
            foreach (RelatedInstanceSelectCriteria related in selectClause.SelectedRelatedInstances)
                {
                QueryRelatedClassSpecifier specifier = related.RelatedClassSpecifier;
                dgnConnection.TraverseRelationships (element, new DirectedRelationship (specifier.RelationshipClass, specifier.RelatedDirection), specifier.IsRelationshipPolyMorphic,
                    delegate (InstanceArgs relatedArgs, IECRelationshipInstance relationship, object userArgs)
                        {
                        if (null == relatedArgs.Instance || (null != specifier.RelatedClass && !SearchClassFilter.IsOrDerives (relatedArgs.Instance.ClassDefinition, specifier.RelatedClass, specifier.IsRelatedPolyMorphic)))
                            return false;
                        if (!instance.GetRelationshipInstances ().Contains (relationship))
                            instance.GetRelationshipInstances ().Add (relationship);
                        if (!string.IsNullOrEmpty (relatedArgs.Instance.InstanceId))
                            instancesDictionary[relatedArgs.Instance.InstanceId] = relatedArgs.Instance;
                        return true;
                        }, instance);
                }
            }

        /// <summary>
        /// Accepts the classes a query searches (and their subclasses where it searches
        /// polymorphically).
        /// </summary>
        private class SearchClassFilter : IECDeserializationFilter
            {
            private readonly ECQuery m_query;

            public SearchClassFilter (ECQuery query)
                {
                m_query = query;
                }

            public bool AcceptableSchema (IECSchema schema)
                {
                foreach (IECSchema searched in SearchedSchemas ())
                    if (null == searched || SameSchema (searched, schema))
                        return true;
                return false;
                }

            public bool AcceptableClass (IECSchema schema, string className)
                {
                IECClass ecClass = null == schema ? null : schema.GetClass (className);
                if (null == ecClass)
                    return false;
                foreach (SearchClass searchClass in m_query.SearchClasses)
                    if (IsOrDerives (ecClass, searchClass.Class, searchClass.IsPolymorphic))
                        return true;
                return false;
                }

            /// <summary>
            /// The schemas of the searched classes and, for polymorphic searches, any schema: a
            /// subclass may live in another one.
            /// </summary>
            private IEnumerable<IECSchema> SearchedSchemas ()
                {
                foreach (SearchClass searchClass in m_query.SearchClasses)
                    yield return searchClass.IsPolymorphic ? null : searchClass.Class.Schema;
                }

            internal static bool IsOrDerives (IECClass ecClass, IECClass searched, bool polymorphic)
                {
                for (IECClass current = ecClass; null != current; current = polymorphic ? current.BaseClass : null)
                    if (current == searched || (current.Name == searched.Name && SameSchema (current.Schema, searched.Schema)))
                        return true;
                return false;
                }

            private static bool SameSchema (IECSchema a, IECSchema b)
                {
                return a == b || (null != a && null != b && a.Name == b.Name);
                }
            }
        }
    }

/*
 * Runs an ECQuery against SQL storage entirely in the constructor. Root instances of the first
 * search class are read through InstanceReaderManager, converted to IECInstances and capped by
 * MaxResults. Related instances are then fetched level by level, and each level's relationship
 * instances are attached to source instances already loaded. Lists of HierarchyLevelDescriptor
 * carry one level's instances forward: m_previousLevelDescriptors holds the sources, and
 * m_currentLevelDescriptors collects children that have further nested selections. After
 * construction the object is its own enumerator over the root instances only, so every enumeration
 * shares one position until Reset is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.EC.SQLAdapter;
using Bentley.EC.Persistence.Query;

namespace Bentley.SQLECPlugin
{
    /// <summary>
    /// Processes an ECQuery
    /// </summary>
    [CLSCompliant(false)]
    public class QueryEngine : ECSystem.IPageableContainerDataSupplier<IECInstance>, IInstanceCounter
    {
        /// <summary>
        /// Kept after construction so GetWhereCriteria can search its WhereClause and the root loop
        /// can read MaxResults.
        /// </summary>
        readonly ECQuery m_ecQuery;
        /// <summary>
        /// Filled once in the constructor; Count and MoveNext read only this list, never the
        /// related instances.
        /// </summary>
        readonly List<IECInstance> m_rootInstances = new List<IECInstance>();
        /// <summary>
        /// Set by MoveNext and null until its first successful call.
        /// </summary>
        IECInstance m_currentRootInstance;
        /// <summary>
        /// Index of the next root instance MoveNext returns; Reset sets it back to 0 so the list is
        /// replayed without querying again.
        /// </summary>
        int m_retrievedInstancesCount;
        readonly InstanceReaderManager m_instanceReaderManager;
        readonly ISQLInstanceConverter m_sqlInstanceConverter;
        /// <summary>
        /// Called once for each source, relationship and target link, before the link is added to
        /// the source.
        /// </summary>
        readonly CardinalityManager m_cardinalityManager = new CardinalityManager();
        /// <summary>
        /// Descriptors of the level whose instances act as sources; entry i pairs with the i-th
        /// criteria list passed to SelectNextHierarchyLevel.
        /// </summary>
        List<HierarchyLevelDescriptor> m_previousLevelDescriptors;
        /// <summary>
        /// Collects child descriptors that have nested selections, in the same order as the
        /// criteria lists queued for the next level.
        /// </summary>
        List<HierarchyLevelDescriptor> m_currentLevelDescriptors = new List<HierarchyLevelDescriptor>();


        /// <summary>
        /// Instantiates a query engine.
        /// </summary>
        /// <param name="query"></param>
        /// <param name="sqlSession"></param>
        public QueryEngine(ECQuery query, SQLSession sqlSession)
        {
            // Both arguments are checked before any reader is created, so a failed construction
            // never touches the session.
            if (null == query)
                throw new ArgumentNullException("query", LocalizedStrings.QueryEngineExpectsSomeECQueryToProcess);

            if (null == sqlSession)
                throw new ArgumentNullException("sqlSession", LocalizedStrings.QueryEngineNeedsAnInstanceOfSQLSession);

            m_ecQuery = query;

            this.m_instanceReaderManager = new InstanceReaderManager(sqlSession, m_ecQuery);
            this.m_sqlInstanceConverter = sqlSession.InstanceConverter;


            // The root descriptor records each root instance under its ComparableID so the first
            // related level can look sources up by class and ID.
            HierarchyLevelDescriptor descriptor = new HierarchyLevelDescriptor();
            m_currentLevelDescriptors.Add(descriptor);

            // First query root level
            ICollection<IECProperty> selectedProperties = null;

            // Property narrowing is passed on only when the select clause names at least one
            // property; otherwise null is passed, for example when SelectAllProperties is true or
            // the list is empty.
            SelectCriteria selectCriteria = query.SelectClause;
            if (null != selectCriteria &&
                !selectCriteria.SelectAllProperties &&
                null != selectCriteria.SelectedProperties &&
                0 < selectCriteria.SelectedProperties.Count)
            {
                selectedProperties = selectCriteria.SelectedProperties;
            }

            // Only SearchClasses[0] is queried here, with the whole where clause applied to it.
            List<IInstanceReader> rootReaders = m_instanceReaderManager.GetInstances(
                    m_ecQuery.SearchClasses[0].Class,
                    m_ecQuery.SearchClasses[0].IsPolymorphic,
                    m_ecQuery.WhereClause,
                    selectedProperties);


            #region For tracing queries
            TextWriter tw;
            // When the query's ExtendedData holds a TextWriter under this key, the statement
            // preview of each reader that is an InstanceReader is written before any rows are
            // read; other reader types are skipped.
            if (query.ExtendedData.TryGetValueAs<TextWriter>("SQLDBECPlugin.StatementWriter", out tw))
            {
                foreach (IInstanceReader reader in rootReaders)
                {
                    InstanceReader instanceReader = reader as InstanceReader;
                    if (instanceReader != null)
                    {
                        tw.Write(instanceReader.GetStatementPreview());
                    }
                }
            }
            #endregion

            foreach (IInstanceReader reader in rootReaders)
            {
                // Each row is converted and stored twice: in the enumerable root list and in the
                // root descriptor used for related lookups.
                foreach (SQLInstance sqlInstanceData in reader)
                {
                    IECInstance ecInstance = m_sqlInstanceConverter.FromSQLInstance(sqlInstanceData);
                    m_rootInstances.Add(ecInstance);
                    descriptor.AddInstanceDescriptor(ecInstance, sqlInstanceData.ComparableID);

                    // MaxResults of -1 means no limit. With MaxResults 10, reading stops after the
                    // tenth instance even if it came from a later reader.
                    if (m_rootInstances.Count >= m_ecQuery.MaxResults && m_ecQuery.MaxResults != -1)
                    {
                        break;
                    }
                }

                // The inner break leaves only the current reader, so this repeated check is needed
                // to stop the remaining readers from being read.
                if (m_rootInstances.Count >= m_ecQuery.MaxResults && m_ecQuery.MaxResults != -1)
                {
                    break;
                }
            }


            // Then its children
            m_previousLevelDescriptors = m_currentLevelDescriptors;
            // The root level becomes the previous level, and a fresh list starts collecting
            // descriptors for the next level.
            m_currentLevelDescriptors = new List<HierarchyLevelDescriptor>();
            // A single criteria list is passed here, pairing with the single root descriptor at
            // index 0.
            SelectNextHierarchyLevel(m_ecQuery.SelectClause.SelectedRelatedInstances);
        }


        #region ECSystem.IPageableContainerDataSupplier<IECInstance> Members

        /// <summary>
        /// Gets the total number of items in the collection.
        /// </summary>
        public int Count
        {
            // Counts root instances only; related instances reached through relationships are not
            // included.
            get { return m_rootInstances.Count; }
        }
        #endregion

        #region ECSystem.IPageContainerValueSupplier<IECInstance> Members

        /// <summary>
        /// Gets the <see cref="IECInstance"/> currently being enumerated.
        /// </summary>
        public IECInstance Current
        {
            get { return m_currentRootInstance; }
        }
        #endregion

        #region IEnumerator Members

        /// <summary>
        /// Resets this IEnumerator.
        /// </summary>
        public void Reset()
        {
            // Leaves Current as it was; only the position is rewound.
            m_retrievedInstancesCount = 0;
        }

        /// <summary>
        /// Moves to the next IECInstance.
        /// </summary>
        /// <returns></returns>
        public bool MoveNext()
        {
            // Once past the end this keeps returning false until Reset is called.
            if (m_retrievedInstancesCount >= m_rootInstances.Count)
            {
                return false;
            }
            m_currentRootInstance = m_rootInstances[m_retrievedInstancesCount];
            ++m_retrievedInstancesCount;

            return true;
        }

        #endregion

        #region Selection methods
        /// <summary>
        /// Loads one hierarchy level per call and recurses. For each criterion, a new child
        /// descriptor is filled by querying related instances for every source class in the paired
        /// parent descriptor. Recursion stops when no criterion at this level has nested
        /// selections.
        /// </summary>
        void SelectNextHierarchyLevel(params List<RelatedInstanceSelectCriteria>[] selectedRelatedInstancesArray)
        {
            List<List<RelatedInstanceSelectCriteria>> nextLevelSelections = new List<List<RelatedInstanceSelectCriteria>>();

            for (int i = 0; i < selectedRelatedInstancesArray.Length; i++)
            {
                List<RelatedInstanceSelectCriteria> selectedRelatedInstances = selectedRelatedInstancesArray[i];
                HierarchyLevelDescriptor currentDescriptor = m_previousLevelDescriptors[i];

                foreach (RelatedInstanceSelectCriteria riSelectCriteria in selectedRelatedInstances)
                {
                    HierarchyLevelDescriptor childDescriptor = new HierarchyLevelDescriptor();

                    // Source IDs are grouped per class, so each criterion issues one relationship
                    // query per source class rather than one per instance.
                    foreach (IECClass sourceClassLookup in currentDescriptor.Classes)
                    {
                        object[] sourceInstanceIDs = currentDescriptor.GetInstanceIDs(sourceClassLookup);

                        SelectRelatedInstances(sourceClassLookup, sourceInstanceIDs, riSelectCriteria, currentDescriptor, childDescriptor);
                    }

                    List<RelatedInstanceSelectCriteria> criteria = riSelectCriteria.SelectedRelatedInstances;

                    // For example, with criterion A nesting B and criterion C nesting nothing,
                    // only A's descriptor and the list [B] go forward; C's targets are still
                    // linked to their sources but never become sources themselves.
                    if (null != criteria && 0 != criteria.Count)
                    {
                        nextLevelSelections.Add(criteria);
                        m_currentLevelDescriptors.Add(childDescriptor);

                    }
                }
            }

            if (0 == nextLevelSelections.Count)
                return;

            // The children just collected become the sources, and the list is emptied before
            // recursing so the pairing by index starts fresh.
            m_previousLevelDescriptors = m_currentLevelDescriptors;
            m_currentLevelDescriptors = new List<HierarchyLevelDescriptor>();

            SelectNextHierarchyLevel(nextLevelSelections.ToArray());
        }

        /// <summary>
        /// Handles one source class and one criterion. It first reads the relationship rows
        /// touching the given source IDs, grouped by target class and far-end ID. It then reads the
        /// target instances by those IDs and passes both to SetRelationshipsFromSourcesToTargets.
        /// </summary>
        void SelectRelatedInstances(IECClass sourceClass, object[] sourceInstanceIDs, RelatedInstanceSelectCriteria riSelectCriteria, HierarchyLevelDescriptor previousLevelDescriptor, HierarchyLevelDescriptor currentLevelDescriptor)
        {
            WhereCriteria relationshipWhereCriteria, targetClassWhereCriteria;
            // Either output may be null when the query has no RelatedCriterion for this specifier.
            GetWhereCriteria(riSelectCriteria.RelatedClassSpecifier, out relationshipWhereCriteria, out targetClassWhereCriteria);

            List<KeyValuePair<IECClass, IInstanceReader>> targetClassRelationshipReaders = this.m_instanceReaderManager.GetRelationshipInstances(
                                sourceClass,
                                riSelectCriteria,
                                relationshipWhereCriteria,
                                sourceInstanceIDs);

            // Direction decides which end of a relationship row is the instance being fetched: the
            // Target end for Forward, the Source end otherwise.
            bool isForward = riSelectCriteria.RelatedClassSpecifier.RelatedDirection == RelatedInstanceDirection.Forward;
            SQLRelationshipContainer relationshipContainer = new SQLRelationshipContainer();

            foreach (var targetClassRelationshipReader in targetClassRelationshipReaders)
            {
                IECClass targetClass = targetClassRelationshipReader.Key;
                IInstanceReader relationshipReader = targetClassRelationshipReader.Value;

                foreach (SQLRelationshipInstance sqlRelationshipInstanceData in relationshipReader)
                {
                    object targetInstanceID = isForward ? sqlRelationshipInstanceData.Target.ComparableID : sqlRelationshipInstanceData.Source.ComparableID;
                    relationshipContainer.Add(targetClass, targetInstanceID, sqlRelationshipInstanceData);
                }
            }

            // With no relationship rows there are no targets to read, so no target query is
            // issued.
            if (relationshipContainer.IsEmpty)
                return;

            // Same rule as for the root level: null means all properties are read.
            ICollection<IECProperty> selectedProperties = null;

            if (null != riSelectCriteria &&
                !riSelectCriteria.SelectAllProperties &&
                null != riSelectCriteria.SelectedProperties &&
                0 < riSelectCriteria.SelectedProperties.Count)
            {
                selectedProperties = riSelectCriteria.SelectedProperties;
            }

            foreach (IECClass targetClass in relationshipContainer.TargetClasses)
            {
                object[] targetInstanceIDs = relationshipContainer.GetTargetInstanceIDs(targetClass);
                // Target reads are non-polymorphic, limited to IDs found in relationship rows, and
                // filtered by the related where criteria; MaxResults is not applied at this level.
                List<IInstanceReader> targetInstanceReaders = this.m_instanceReaderManager.GetInstances(
                    targetClass,
                    false,
                    targetClassWhereCriteria,
                    selectedProperties,
                    targetInstanceIDs);

                // Maps each target ID to every relationship row that reaches it, so one target can
                // be linked to several sources.
                Dictionary<object, List<SQLRelationshipInstance>> relEndInstanceData = relationshipContainer.GetRelationshipsToTarget(targetClass);

                SetRelationshipsFromSourcesToTargets(
                    sourceClass,
                    relEndInstanceData,
                    targetInstanceReaders,
                    riSelectCriteria,
                    isForward,
                    previousLevelDescriptor,
                    currentLevelDescriptor);
            }
        }



        /// <summary>
        /// For each target row read, builds the target instance once and links it to the source
        /// through every relationship row pointing at its ID. A target row whose ID has no
        /// relationship rows raises QueryEngineException.
        /// </summary>
        void SetRelationshipsFromSourcesToTargets(
            IECClass sourceClass,
            Dictionary<object, List<SQLRelationshipInstance>> relationshipInstances,
            List<IInstanceReader> targetInstanceReaders,
            RelatedInstanceSelectCriteria riSelectCriteria,
            bool isForward,
            HierarchyLevelDescriptor previousLevelDescriptor,
            HierarchyLevelDescriptor currentLevelDescriptor)
        {
            foreach (IInstanceReader targetInstanceReader in targetInstanceReaders)
            {
                foreach (SQLInstance sqlInstanceData in targetInstanceReader)
                {
                    IECInstance targetInstance = m_sqlInstanceConverter.FromSQLInstance(sqlInstanceData);

                    List<SQLRelationshipInstance> allRelatedProperties;
                    if (!relationshipInstances.TryGetValue(sqlInstanceData.ComparableID, out allRelatedProperties))
                    {
                        throw new QueryEngineException(LocalizedStrings.CanTFindRelationshipInstanceForGivenTargetInstance);
                    }

                    foreach (SQLRelationshipInstance relationshipInstanceData in allRelatedProperties)
                    {
                        IECRelationshipInstance relationshipInstance =
                            (IECRelationshipInstance)this.m_sqlInstanceConverter.FromSQLRelationshipInstance(relationshipInstanceData);

                        // The opposite end to the one used when the container was filled: Source
                        // for Forward, Target otherwise.
                        object sourceInstanceID = isForward ? relationshipInstanceData.Source.ComparableID : relationshipInstanceData.Target.ComparableID;
                        // Sources come from the previous level's descriptor, looked up by the
                        // class the relationship query was run for.
                        IECInstance sourceInstance = previousLevelDescriptor.GetInstance(sourceClass, sourceInstanceID);
                        m_cardinalityManager.CheckCardinality(sourceInstance, relationshipInstance, targetInstance, isForward);
                        SetUpReferencesInRootAndRelationship(sourceInstance, relationshipInstance, targetInstance, isForward);
                    }

                    // The target is recorded only after all its links are made, so a target
                    // related to several sources is one shared instance in the next level.
                    currentLevelDescriptor.AddInstanceDescriptor(targetInstance, sqlInstanceData.ComparableID);
                }
            }
        }

        /// <summary>
        /// Finds the first RelatedCriterion whose specifier is the very same object as the one in
        /// the select criteria, using reference equality rather than value equality. Both outputs
        /// stay null when there is no where clause or no match.
        /// </summary>
        void GetWhereCriteria(QueryRelatedClassSpecifier relatedClassSpecifier, out WhereCriteria relationshipWhereCriteria, out WhereCriteria targetClassWhereCriteria)
        {
            relationshipWhereCriteria = null;
            targetClassWhereCriteria = null;

            if (null == m_ecQuery || null == m_ecQuery.WhereClause) return;

            for (int i = 0; i < m_ecQuery.WhereClause.Count; i++)
            {
                RelatedCriterion criterion = m_ecQuery.WhereClause[i] as RelatedCriterion;
                if (null != criterion &&
                    object.ReferenceEquals(criterion.RelatedClassSpecifier, relatedClassSpecifier))
                {
                    relationshipWhereCriteria = criterion.RelationshipWhereCriteria;
                    targetClassWhereCriteria = criterion.RelatedWhereCriteria;
                    break;
                }
            }
            return;
        }

        /// <summary>
        /// Sets the relationship ends by direction and always adds the relationship to root's list,
        /// where root is the already-loaded source. For a backward relationship, the entry in
        /// root's list therefore has root as its Target and child as its Source.
        /// </summary>
        static void SetUpReferencesInRootAndRelationship(IECInstance root, IECRelationshipInstance relationship, IECInstance child, bool isForward)
        {
            if (isForward)
            {
                relationship.Source = root;
                relationship.Target = child;
            }
            else
            {
                relationship.Source = child;
                relationship.Target = root;
            }

            IECRelationshipInstanceList relList = root.GetRelationshipInstances();
            relList.Add(relationship);
        }

        #endregion

        #region IEnumerable<IECInstance> Members

        /// <summary>
        /// IEnumerable GetEnumerator.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<IECInstance> GetEnumerator()
        {
            // Returns this rather than a new enumerator, so a second foreach continues from the
            // shared position unless Reset is called first.
            return this;
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// Gets the enumerator.
        /// </summary>
        /// <returns></returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Shares the same single position as the generic enumerator.
            return this;
        }

        #endregion

        #region IEnumerator Members

        /// <summary>
        /// Gets the current IECInstance.
        /// </summary>
        object IEnumerator.Current
        {
            get { return this.Current; }
        }

        /// <summary>
        /// A strongly typed IEnumerable of IECInstances.
        /// </summary>
        public IEnumerable<IECInstance> Items
        {
            // Also returns this, so enumerating Items moves the same position that Current and
            // MoveNext use.
            get { return this; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// IDisposable Dispose.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion
    }

    /// <summary>
    /// Exception class for QueryEngine
    /// </summary>
    [Serializable]
    public class QueryEngineException : Exception
    {
        /// <summary>
        /// Basic constructor with a message
        /// </summary>
        /// <param name="message"></param>
        public QueryEngineException(string message)
            : base(message)
        { }
        /// <summary>
        /// Basic constructor.
        /// </summary>
        public QueryEngineException() : base () {}

        /// <summary>
        /// Basic constructor with a message and inner exception.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public QueryEngineException(string message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="serializationInfo"></param>
        /// <param name="streamingContext"></param>
        protected QueryEngineException(SerializationInfo serializationInfo, StreamingContext streamingContext)
            : base(serializationInfo, streamingContext)
        { }
    }
}
